/*
 * Runs one FTP command over a command channel: it starts listening for the reply, sends the
 * command text, interprets the reply by its type and records the outcome in the inherited async
 * result. A thread-pool wait watches that result's handle and completes it with
 * FtpTimeoutException if it is not signaled within the engine's DefaultTimeout. Derived commands
 * customise the text through ToString, the reply arbiter and the per-reply hooks. Execute and
 * EndExecute both unregister the timer and detach from the channel when they leave.
 */
using System;
using System.Threading;

namespace Xceed.Ftp.Engine
{
  internal abstract class FtpCommand : BaseFtpCommand
  {
    protected FtpCommand()
      : base()
    {
    }

    protected FtpCommand( FtpCommand template )
      : base()
    {
    }

    /// <summary>
    /// Attach without a callback creates a plain result to collect the outcome. The receive is
    /// begun before SendCommand, so a fast server reply always has a listener. When
    /// CheckReceiveReplyError returns true, the reply is ended before the command goes out;
    /// otherwise it is ended after sending.
    /// </summary>
    public override FtpReply Execute( FtpCommandChannel commandChannel )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      this.Attach( commandChannel, null, null );

      IAsyncResult ar = null;

      try
      {
        ar = this.BeginReceiveReply();

        FtpCommandAsyncResult commandAR = this.AsyncResult;
        FtpReply reply = null;

        if( this.CommandChannel.CheckReceiveReplyError( ar ) )
          reply = this.EndReceiveReply( ar );

        this.SendCommand( commandChannel );

        if( reply == null )
          reply = this.EndReceiveReply( ar );

        // ProcessReply returns true for any non-null reply and throws for error replies, so
        // reaching Complete here means the reply was accepted. An override that returns false
        // leaves the result open for the wait below.
        if( this.ProcessReply( commandChannel, reply ) )
        {
          this.OnCompleting( true );

          if( commandAR != null )
            commandAR.Complete( null, reply );
        }

        // Waits only if nothing has completed the result yet. A timeout here records
        // FtpTimeoutException, which the checks below throw.
        if( !commandAR.IsCompleted && !this.WaitOne( commandAR.AsyncWaitHandle, this.Timeout ) )
          commandAR.Complete( new FtpTimeoutException( "The FTP command execution timed-out." ), null );

        // Abort takes precedence over any stored error; that error is passed to FtpAbortException.
        if( this.Aborted )
          throw new FtpAbortException( commandAR.Error );

        if( commandAR.Error != null )
          throw commandAR.Error;

        return commandAR.ReturnValue as FtpReply;
      }
      catch
      {
        this.Detach();
        throw;
      }
      finally
      {
        UnregisterCommandTimeout();
        this.Detach();
      }
    }

    /// <summary>
    /// Accepts only the result this command created. Unlike Execute, a stored error is wrapped in
    /// FtpException instead of being rethrown as is.
    /// </summary>
    public override FtpReply EndExecute( IAsyncResult asyncResult )
    {
      if( asyncResult == null )
        throw new ArgumentNullException( "asyncResult" );

      FtpCommandAsyncResult commandAR = asyncResult as FtpCommandAsyncResult;
      if( commandAR == null )
      {
        throw new ArgumentException( "An invalid IAsyncResult object was provided.", "asyncResult" );
      }

      if( commandAR != this.AsyncResult || commandAR.Command != this )
      {
        throw new ArgumentException( "An invalid IAsyncResult object was provided.", "asyncResult" );
      }

      try
      {
        if( !this.WaitOne( commandAR.AsyncWaitHandle, this.Timeout ) )
          commandAR.Complete( new FtpTimeoutException( "The FTP command execution timed-out." ), null );

        if( this.Aborted )
          throw new FtpAbortException( commandAR.Error );

        if( commandAR.Error != null )
          throw new FtpException( "An error occurred during the execution of a command. See the InnerException property for details.", commandAR.Error );

        return commandAR.ReturnValue as FtpReply;
      }
      finally
      {
        this.Detach();
        UnregisterCommandTimeout();
      }
    }

    protected virtual void SendCommand( FtpCommandChannel commandChannel )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      commandChannel.SendString( this.ToString() );
    }

    /// <summary>
    /// The timer watches the command's own async result rather than the receive, so it fires when
    /// the command has not completed within DefaultTimeout. If anything fails while starting, the
    /// timer is unregistered before the exception is rethrown.
    /// </summary>
    protected virtual IAsyncResult BeginReceiveReply()
    {
      try
      {
        FtpCommandChannel.IReceiveReplyArbiter arbiter = this.GetReceiveReplyArbiter();

        IAsyncResult ret = this.CommandChannel.BeginReceiveReply( arbiter );

        IAsyncResult ar = this.AsyncResult;
        RegisterCommandTimeout( ar.AsyncWaitHandle, ar );

        return ret;
      }
      catch( Exception )
      {
        UnregisterCommandTimeout();
        throw;
      }
    }

    /// <summary>
    /// Ending the receive always unregisters the timer, so the timeout covers the wait for the
    /// reply but not the processing that follows.
    /// </summary>
    protected virtual FtpReply EndReceiveReply( IAsyncResult asyncResult )
    {
      try
      {
        FtpReply reply = this.CommandChannel.EndReceiveReply( asyncResult );

        return reply;
      }
      catch( Exception )
      {
        throw;
      }
      finally
      {
        UnregisterCommandTimeout();
      }
    }

    /// <summary>
    /// A PositivePreliminary reply goes to ProcessPreliminaryReply and is replaced by the next
    /// reply read from the channel. The resulting reply goes to ProcessSuccessReply for
    /// PositiveCompletion or PositiveIntermediate, and to ProcessErrorReply for any other type. A
    /// null reply yields false.
    /// </summary>
    protected virtual bool ProcessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      if( reply == null )
        return false;

      if( reply.Type == FtpReplyType.PositivePreliminary )
      {
        ProcessPreliminaryReply( commandChannel, reply );

        reply = ProcessPreliminaryCompletionReply( commandChannel );
      }

      if( ( reply.Type == FtpReplyType.PositiveCompletion )
         || ( reply.Type == FtpReplyType.PositiveIntermediate ) )
      {
        ProcessSuccessReply( commandChannel, reply );
      }
      else
      {
        ProcessErrorReply( commandChannel, reply );
      }

      return true;
    }

    protected virtual void ProcessPreliminaryReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      // Derived commands will implement specific behavior.
    }

    /// <summary>
    /// Begins a new receive, which registers the timeout again, and blocks for the following reply.
    /// </summary>
    protected virtual FtpReply ProcessPreliminaryCompletionReply( FtpCommandChannel commandChannel )
    {
      IAsyncResult ar = this.BeginReceiveReply();

      FtpReply reply = this.EndReceiveReply( ar );

      return reply;
    }

    /// <summary>
    /// By default only PositiveCompletion passes. A PositiveIntermediate reply reaches here but
    /// still throws FtpReplyException unless an override accepts it.
    /// </summary>
    protected virtual void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( reply.Type != FtpReplyType.PositiveCompletion )
        throw new FtpReplyException( reply );
    }

    /// <summary>
    /// Always throws; an Invalid reply gets its own message.
    /// </summary>
    protected virtual void ProcessErrorReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( reply.Type == FtpReplyType.Invalid )
        throw new FtpReplyException( reply, "Invalid reply message received from FTP server." );

      throw new FtpReplyException( reply );
    }

    protected virtual void OnCompleting( bool success )
    {
    }

    /// <summary>
    /// executeOnlyOnce is true, so the callback fires once, either when the handle is signaled or
    /// when DefaultTimeout elapses. Any existing registration is removed first, so at most one
    /// stays live. An attached channel is required, because the timeout is read from its engine.
    /// </summary>
    protected void RegisterCommandTimeout( WaitHandle asyncWaitHandle, object state )
    {
      lock( m_lock )
      {
        if( m_commandReplyTimeoutWaitHandle != null )
          UnregisterCommandTimeout();

        m_commandReplyTimeoutWaitHandle = ThreadPool.RegisterWaitForSingleObject( asyncWaitHandle,
          new WaitOrTimerCallback( this.OnCommandTimeout ), state, this.CommandChannel.Engine.DefaultTimeout, true );
      }
    }

    /// <summary>
    /// Returns false when nothing is registered; otherwise it returns the result of Unregister.
    /// </summary>
    protected bool UnregisterCommandTimeout()
    {
      lock( m_lock )
      {
        bool retVal = false;
        if( m_commandReplyTimeoutWaitHandle == null )
          return retVal;

        retVal = m_commandReplyTimeoutWaitHandle.Unregister( null );
        m_commandReplyTimeoutWaitHandle = null;

        return retVal;
      }
    }

    /// <summary>
    /// Runs on a thread-pool thread and does nothing when the handle was signaled. On a timeout it
    /// completes the result with FtpTimeoutException, which Execute or EndExecute then throw; if
    /// the command has already completed, Complete ignores it.
    /// </summary>
    protected virtual void OnCommandTimeout( object state, bool timedOut )
    {
      if( timedOut )
      {
        if( !(state is FtpAsyncResult) )
          throw new FtpInternalException( "Invalid IAsyncResult." );

        if( this.AsyncResult != null )
          this.AsyncResult.Complete( new FtpTimeoutException( "The FTP command execution timed-out." ), null );
      }
    }

    protected virtual FtpCommandChannel.IReceiveReplyArbiter GetReceiveReplyArbiter()
    {
      return null;
    }

    /// <summary>
    /// Keeps its own m_disposed, separate from the base class. Errors while unregistering are
    /// swallowed so that base.Dispose always runs.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        try
        {
          if( disposing )
          {
            try
            {
              UnregisterCommandTimeout();
            }
            catch( Exception )
            {
            }
          }

          m_disposed = true;
        }
        finally
        {
          base.Dispose( disposing );
        }
      }
    }

    private bool m_disposed = false;

    private RegisteredWaitHandle m_commandReplyTimeoutWaitHandle = null;
    private object m_lock = new object();
  }
}
