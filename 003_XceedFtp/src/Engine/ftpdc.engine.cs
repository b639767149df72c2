/*
 * Runs a command whose result travels over a separate data connection. SetDataChannel must be
 * called first. SendCommand sends the command and starts connecting the data channel. The
 * preliminary (1xx) reply finishes that connection, starts ProcessData on a pool thread and
 * signals m_dataStreamAvailable. AcquireDataStream waits for that signal and hands the stream to
 * the caller, and ReleaseDataStream or TransferEnd then signals m_transferComplete, which a
 * successful completion waits on. m_lock guards the stream fields and the pending connect result,
 * which the reply handlers and the stream users share across threads.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Xceed.Utils.Streams;

namespace Xceed.Ftp.Engine
{
  internal abstract class FtpDataConsumerCommand : FtpCommand
  {
    protected FtpDataConsumerCommand( )
    {
    }

    protected FtpDataConsumerCommand( FtpDataConsumerCommand template )
      : base( template )
    {
    }

    /// <summary>
    /// Returns the connected data stream wrapped so that each read or write resets the idle timer.
    /// It returns null if the data stream available signal does not arrive within timeout seconds
    /// of inactivity.
    /// </summary>
    public System.IO.Stream AcquireDataStream( int timeout )
    {
      lock( m_lock )
      {
        if( m_acquiredDataStream != null )
          throw new FtpInternalException( "AcquireDataStream cannot be called more than once." );
      }

      // The wait is idle-based, so stream activity reported through UpdateIdle keeps it from
      // expiring.
      // On a timeout the command timeout stays registered and null is returned; the caller's
      // EndExecute then reports the error.
      if( !this.WaitOne( m_dataStreamAvailable, new TimeSpan( 0, 0, timeout ) ) )
        return null;

      lock( m_lock )
      {
        // An error that was recorded while the caller waited, for example after an error reply set
        // the event, is rethrown here instead of handing out a stream.
        if( this.AsyncResult != null && this.AsyncResult.Error != null )
          throw this.AsyncResult.Error;

        // From here on the caller drives the transfer, so the command timeout no longer applies.
        this.UnregisterCommandTimeout();
        m_acquiredDataStream = m_dataStream;

        // m_dataStream is null when the event was set by an error path, and then null is returned.
        if( m_acquiredDataStream != null )
        {
          m_acquiredDataStream = new NotifyStream( m_acquiredDataStream, this.AsyncResult );
          ( m_acquiredDataStream as NotifyStream ).ReadingFromStream += new ReadingFromStreamEventHandler( OnNotifyDataStreamAccess );
          ( m_acquiredDataStream as NotifyStream ).WritingToStream += new WritingToStreamEventHandler( OnNotifyDataStreamAccess );
        }
        // Ownership passes to the caller: clearing the field keeps Dispose from disposing a stream
        // that is still in use.
        m_dataStream = null;

        return m_acquiredDataStream;
      }
    }

    /// <summary>
    /// The argument must be the exact wrapper object that AcquireDataStream returned. The handlers
    /// are detached before the identity check, and TransferEnd runs even when the check throws, so
    /// the transfer always ends.
    /// </summary>
    public void ReleaseDataStream( System.IO.Stream dataStream )
    {
      try
      {
        lock( m_lock )
        {
          if( m_acquiredDataStream is NotifyStream )
          {
            ( m_acquiredDataStream as NotifyStream ).ReadingFromStream -= new ReadingFromStreamEventHandler( OnNotifyDataStreamAccess );
            ( m_acquiredDataStream as NotifyStream ).WritingToStream -= new WritingToStreamEventHandler( OnNotifyDataStreamAccess );
          }

          if( ( object )m_acquiredDataStream != ( object )dataStream )
            throw new FtpInternalException( "ReleaseDataStream was called with a different data stream.", new ArgumentException( "Invalid data stream", "dataStream" ) );

          m_acquiredDataStream = null;
        }
      }
      finally
      {
        //In all cases, make sure the transfer is terminated.
        this.TransferEnd();
      }
    }

    /// <summary>
    /// Allowed once per command and required before sending, since SendCommand calls
    /// CheckDataChannel.
    /// </summary>
    public virtual void SetDataChannel( FtpDataChannel dataChannel )
    {
      if( dataChannel == null )
        throw new ArgumentNullException( "dataChannel" );
      if( m_dataChannel != null )
        throw new FtpInvalidStateException( "A command's data channel cannot be set more than once." );

      m_dataChannel = dataChannel;
    }

    public event ProgressionEventHandler Progression;

    protected void OnProgression( ProgressionEventArgs e )
    {
      // Reading the delegate into a local keeps a handler removed on another thread from leaving a
      // null to invoke.
      ProgressionEventHandler handler = this.Progression;
      if( handler != null )
        handler( this, e );
    }

    protected void ConnectDataChannel( )
    {
      lock( m_lock )
      {
        // The connect runs without a callback; its result is kept for EndConnect in
        // ProcessPreliminaryReply or for cancellation in ProcessErrorReply.
        m_socketResult = m_dataChannel.BeginConnect( null, null );
      }
    }

    /// <summary>
    /// The data channel is checked first, so a missing channel throws before anything reaches the
    /// server; the connect starts only after the command has been sent.
    /// </summary>
    protected override void SendCommand( FtpCommandChannel commandChannel )
    {
      this.CheckDataChannel();

      base.SendCommand( commandChannel );

      this.ConnectDataChannel();
    }

    /// <summary>
    /// Finishes the data connection unless a stream is already present, then starts ProcessData on
    /// it. The finally always sets m_dataStreamAvailable, so a thread blocked in AcquireDataStream
    /// wakes even when the connect fails.
    /// </summary>
    protected override void ProcessPreliminaryReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      try
      {
        if( commandChannel == null )
          throw new FtpInternalException( "The command channel is null." );

        System.IO.Stream dataStream = null;
        lock( m_lock )
        {
          dataStream = m_dataStream;
        }

        if( dataStream == null )
        {
          m_dataStream = m_dataChannel.EndConnect( m_socketResult );

          lock( m_lock )
          {
            dataStream = m_dataStream;
          }
        }

        if( dataStream == null )
          throw new FtpInternalException( "No data stream was acquired." );

        // Kept so that ProcessPreliminaryCompletionReply can wait for ProcessData to finish.
        m_processDataOperation = this.BeginProcessData( dataStream, null, null );
      }
      catch( Exception )
      {
        throw;
      }
      finally
      {
        try
        {
          m_dataStreamAvailable.Set();
        }
        catch
        {
        }
      }
    }

    protected override FtpReply ProcessPreliminaryCompletionReply( FtpCommandChannel commandChannel )
    {
      // The final reply is requested before waiting on the data processing, so both proceed at the
      // same time. If ProcessData threw, EndProcessData rethrows before the reply is collected and
      // CompletionReplyReceived stays unset.
      IAsyncResult result = BeginReceiveReply();

      // A transfer can outlast the command timeout, so the timeout is removed while data flows.
      this.UnregisterCommandTimeout();

      try
      {
        EndProcessData( m_processDataOperation );
      }
      catch( Exception )
      {
        throw;
      }

      FtpReply reply = EndReceiveReply( result );
      m_dataChannel.CompletionReplyReceived = true;

      return reply;
    }

    /// <summary>
    /// After base handling, which may throw, the finally cancels the pending connect with the reply
    /// as its error, closes any stream that connect still produced, and disconnects. Clearing
    /// m_socketResult and setting m_dataStreamAvailable let AcquireDataStream return instead of
    /// waiting.
    /// </summary>
    protected override void ProcessErrorReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      try
      {
        base.ProcessErrorReply( commandChannel, reply );
      }
      finally
      {
        IAsyncResult socketResult = null;
        lock( m_lock )
        {
          socketResult = m_socketResult;
          m_socketResult = null;

          try
          {
            m_dataChannel.CancelConnection( socketResult, new FtpReplyException( reply ) );

            System.IO.Stream dataStream = m_dataChannel.EndConnect( socketResult );
            if( dataStream != null )
              dataStream.Close();
          }
          catch
          {
          }
          finally
          {
            if( m_dataChannel != null )
              m_dataChannel.Disconnect();
          }
        }

        m_dataStreamAvailable.Set();
      }
    }

    /// <summary>
    /// Runs ProcessData on a thread-pool thread. Its result or exception is stored on the operation
    /// and surfaced later by EndProcessData; a failure inside OperationCompleted is swallowed.
    /// </summary>
    protected virtual IAsyncResult BeginProcessData( System.IO.Stream dataStream, AsyncCallback callback, object asyncState )
    {
      ProcessDataOperation operation = new ProcessDataOperation();
      operation.Callback = callback;
      operation.State = asyncState;

      System.Threading.ThreadPool.QueueUserWorkItem( ( state ) =>
      {
        try
        {
          operation.Result = this.ProcessData( dataStream );
        }
        catch( Exception ex )
        {
          operation.Exception = ex;
        }
        finally
        {
          try
          {
            operation.OperationCompleted();
          }
          catch
          {
          }
        }
      } );

      return operation;
    }

    private class ProcessDataOperation : Xceed.Utils.Threading.EventAsyncOperation
    {
      public Exception Exception;
      public bool Result;

      public ProcessDataOperation()
        : base( false, true )
      {
      }
    }

    /// <summary>
    /// Blocks until the operation has completed, disposes it, then returns its result or rethrows
    /// its exception. Because the operation is disposed, each result must be ended once only.
    /// </summary>
    protected virtual bool EndProcessData( IAsyncResult asyncResult )
    {
      ProcessDataOperation operation = asyncResult as ProcessDataOperation;
      if( operation == null )
        throw new ArgumentException( "Invalid IAsyncResult object provided." );

      if( !operation.IsCompleted )
        operation.AsyncWaitHandle.WaitOne();

      bool result;
      if( operation.Exception != null )
      {
        Exception exception = operation.Exception;
        operation.Dispose();
        throw exception;
      }
      else
      {
        result = operation.Result;
        operation.Dispose();
        return result;
      }
    }

    protected abstract bool ProcessData( System.IO.Stream dataStream );

    /// <summary>
    /// Copies in chunks of FtpClient.DataTransferBufferSize until the source ends or the command is
    /// aborted. Each chunk resets the idle timer and may send a keep-alive. IOException becomes
    /// FtpIOException, other non-FTP errors become FtpInternalException, and both streams are
    /// closed in all cases.
    /// </summary>
    protected void CopyStream( System.IO.Stream source, System.IO.Stream destination, ProgressionEventArgs progression )
    {
      if( source == null )
        throw new ArgumentNullException( "source" );
      if( destination == null )
        throw new ArgumentNullException( "destination" );

      try
      {
        this.UnregisterCommandTimeout();

        int bytesRead = 0;
        byte[] buffer = new byte[FtpClient.DataTransferBufferSize];

        while( !this.Aborted && ( bytesRead = source.Read( buffer, 0, buffer.Length ) ) > 0 )
        {
          // Progress is counted before the write, so after 3 chunks of 4096 bytes the handler sees
          // 4096, 8192 and 12288, each before that chunk is written.
          if( progression != null )
          {
            progression.IncrementTransferred( bytesRead );
            this.OnProgression( progression );
          }

          destination.Write( buffer, 0, bytesRead );
          this.UpdateIdle();
          this.KeepAlive();
        }

        if( progression != null )
        {
          progression.SetCompleted();
          this.OnProgression( progression );
        }
      }
      catch( FtpException )
      {
        throw;
      }
      catch( System.IO.IOException e )
      {
        throw new FtpIOException( "An error occurred while reading from or writing to the data channel.", e );
      }
      catch( Exception e )
      {
        throw new FtpInternalException( "An unexpected error occurred while processing the data.", e );
      }
      finally
      {
        try
        {
          source.Close();
        }
        catch( Exception )
        {
        }

        try
        {
          destination.Close();
        }
        catch( Exception )
        {
        }
      }
    }

    protected void CheckDataChannel( )
    {
      lock( m_lock )
      {
        if( m_dataChannel == null )
          throw new FtpInvalidStateException( "The data channel was not set prior to executing the command." );
      }
    }

    /// <summary>
    /// A successful completion blocks without a timeout until TransferEnd sets m_transferComplete,
    /// so every path that consumes the data must end the transfer.
    /// </summary>
    protected override void OnCompleting( bool success )
    {
      // Wait for the data transfer
      if( success )
        this.WaitTransfer( false );
    }

    /// <summary>
    /// Waits are measured against inactivity rather than elapsed time, so activity through
    /// UpdateIdle extends them.
    /// </summary>
    protected override bool WaitOne( System.Threading.WaitHandle waitHandle, TimeSpan timeout )
    {
      return this.WaitOneIdle( waitHandle, timeout );
    }

    /// <summary>
    /// The data channel is aborted first, under the lock, so a transfer in progress stops before
    /// the command itself is aborted.
    /// </summary>
    public override void Abort( )
    {
      lock( m_lock )
      {
        if( m_dataChannel != null )
          m_dataChannel.Abort();
      }

      base.Abort();
    }

    /// <summary>
    /// Disconnect errors are swallowed so that the completion signal in the finally is always
    /// given.
    /// </summary>
    protected void TransferEnd( )
    {
      try
      {
        lock( m_lock )
        {
          if( m_dataChannel != null )
            m_dataChannel.Disconnect();
        }
      }
      catch( Exception )
      {
      }
      finally
      {
        // Inform the completing thread that the data transfer is complete
        m_transferComplete.Set();
      }
    }

    /// <summary>
    /// With timeout set, the wait uses the engine's default timeout in milliseconds clamped to
    /// int.MaxValue; a 30-second default gives 30000. The only call in this class passes false,
    /// which waits with no limit.
    /// </summary>
    private bool WaitTransfer( bool timeout )
    {
      if( timeout )
      {
        double value = this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds;
        int totalMilliSeconds = ( ( value <= Convert.ToDouble( int.MaxValue ) ) ? ( int )value : int.MaxValue );
        return GlobalWaitOne( m_transferComplete, totalMilliSeconds );
      }

      return m_transferComplete.WaitOne();
    }

    /// <summary>
    /// Sends at most one keep-alive per engine KeepAliveInterval, and a zero interval turns it off.
    /// With a 60-second interval and a chunk every second, one keep-alive goes out about every 60
    /// seconds, the first one interval after the command was created.
    /// </summary>
    private void KeepAlive( )
    {
      FtpCommandChannel commandChannel = this.CommandChannel;
      if( commandChannel == null )
        return;

      DateTime now = DateTime.Now;
      if( commandChannel.Engine.KeepAliveInterval != TimeSpan.Zero
          && now.Subtract( m_lastKeepAlive ) >= commandChannel.Engine.KeepAliveInterval )
      {
        m_lastKeepAlive = now;
        commandChannel.KeepAlive();
      }
    }

    /// <summary>
    /// With disposing set, a stream that was never acquired is disposed and both events are closed;
    /// in either case the references are dropped, and base disposal runs even if this fails.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        try
        {
          lock( m_lock )
          {
            if( disposing )
            {
              if( m_dataStream != null )
              {
                m_dataStream.Dispose();
                m_dataStream = null;
              }

              m_dataStreamAvailable.Close();
              m_transferComplete.Close();
            }

            m_acquiredDataStream = null;
            m_dataStream = null;
            m_socketResult = null;
          }

          m_disposed = true;
        }
        finally
        {
          base.Dispose( disposing );
        }
      }
    }

    internal void OnNotifyDataStreamAccess( object sender, DataNotifyStreamArgs args )
    {
      //Make sure the data channel stays connected.
      this.UpdateIdle();
    }

    private bool m_disposed;
    private FtpDataChannel m_dataChannel;
    /// <summary>
    /// Set once the data stream is ready or an error path has run; AcquireDataStream waits on it.
    /// </summary>
    private System.Threading.ManualResetEvent m_dataStreamAvailable = new System.Threading.ManualResetEvent( false );
    private IAsyncResult m_socketResult;
    private System.IO.Stream m_dataStream;
    private System.IO.Stream m_acquiredDataStream;
    /// <summary>
    /// Set by TransferEnd; OnCompleting waits on it before a successful command completes.
    /// </summary>
    private System.Threading.ManualResetEvent m_transferComplete = new System.Threading.ManualResetEvent( false );
    private IAsyncResult m_processDataOperation;
    private object m_lock = new object();
    private DateTime m_lastKeepAlive = DateTime.Now;
  }
}
