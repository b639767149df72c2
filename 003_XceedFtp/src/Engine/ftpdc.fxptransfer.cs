/*
 * Base for server-to-server transfer commands that check the remote file name and wait for the
 * final reply without a time limit. During that wait, a keep-alive goes out on the command channel
 * each time the engine's keep-alive interval passes before the command completes.
 */
using System;
using System.Threading;
using Xceed.Compression;

namespace Xceed.Ftp.Engine
{
  internal abstract class FxpTransferFileFtpCommandBase : FtpCommand
  {
    public FxpTransferFileFtpCommandBase( string remoteFilename )
    {
      if( remoteFilename == null )
        throw new ArgumentNullException( "remoteFilename" );
      if( remoteFilename.Length == 0 )
        throw new ArgumentException( "The remote filename cannot be empty.", "remoteFilename" );

       m_remoteFilename = remoteFilename;
    }

    protected FxpTransferFileFtpCommandBase( FxpTransferFileFtpCommandBase template )
      : base( template )
    {
      m_remoteFilename = template.m_remoteFilename;
    }

    protected override TimeSpan Timeout
    {
      get
      {
        // Minus one millisecond is the infinite wait value for .NET waits, since the transfer's
        // length cannot be predicted.
        return TimeSpan.FromMilliseconds( -1d );
      }
    }

    public string RemoteFilename
    {
      get
      {
        return m_remoteFilename;
      }
    }

    protected override FtpReply ProcessPreliminaryCompletionReply( FtpCommandChannel commandChannel )
    {
      IAsyncResult result = this.BeginReceiveReply();

      UnregisterCommandTimeout();

      // Sets the keep-alive interval to look for to recognize
      // when connection is idle.
      TimeSpan keepAliveInterval = this.CommandChannel.Engine.KeepAliveInterval;
      // The registration is repeating, so with a 30-second interval the callback fires every 30
      // seconds until it is unregistered below.
      if( keepAliveInterval != TimeSpan.Zero )
        m_keepAliveHandle = ThreadPool.RegisterWaitForSingleObject( this.AsyncResult.AsyncWaitHandle, new WaitOrTimerCallback( OnKeepAliveInterval ), null, keepAliveInterval, false );

      FtpReply reply = this.EndReceiveReply( result );

      if( m_keepAliveHandle != null )
      {
        m_keepAliveHandle.Unregister( null );
        m_keepAliveHandle = null;
      }

      return reply;
    }

    private void OnKeepAliveInterval( object state, bool timeout )
    {
      // timeout is true when the interval elapsed instead of the completion handle being signaled,
      // and no keep-alive is sent once the command has completed.
      if( timeout && !this.AsyncResult.IsCompleted )
        this.CommandChannel.KeepAlive();
    }

    private object m_lock = new object();

    private string m_remoteFilename = string.Empty;

    private RegisteredWaitHandle m_keepAliveHandle = null;
  }
}
