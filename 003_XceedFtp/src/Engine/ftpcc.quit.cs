using System;
using System.Net.Sockets;

namespace Xceed.Ftp.Engine
{
  /// <summary>
  /// Ends the session: failures are swallowed, pending commands aborted and the channel
  /// disconnected after any reply.
  /// </summary>
  internal class QuitFtpCommand : FtpCommand
  {
    public QuitFtpCommand( bool sendTelnetInterruptSignal )
    {
      m_sendTelnetInterruptSignal = sendTelnetInterruptSignal;
    }

    protected QuitFtpCommand( QuitFtpCommand template )
      : base( template )
    {
      m_sendTelnetInterruptSignal = template.SendTelnetInterruptSignal;
    }

    /// <summary>
    /// Left empty so an abort cannot interrupt the QUIT itself.
    /// </summary>
    public override void Abort( )
    {
    }

    public override FtpReply Execute( FtpCommandChannel commandChannel )
    {
      FtpReply reply = null;

      try
      {
        // Errors are swallowed; a failed QUIT yields a null reply.
        reply = base.Execute( commandChannel );
      }
      catch( Exception )
      {
      }

      return reply;
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new QuitFtpCommand( this );
    }

    /// <summary>
    /// Converts the 'QUIT' FTP command to a string.
    /// </summary>
    /// <returns>The string representation of the command.</returns>
    public override string ToString( )
    {
      return "QUIT";
    }

    public bool SendTelnetInterruptSignal
    {
      get
      {
        return m_sendTelnetInterruptSignal;
      }
      set
      {
        m_sendTelnetInterruptSignal = value;
      }
    }

    protected override void SendCommand( FtpCommandChannel commandChannel )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      try
      {
        // Telnet IAC IP and data mark precede QUIT to interrupt a transfer still in progress on
        // the server.
        if( m_sendTelnetInterruptSignal )
        {
          // send interrupt process (IP) command
          commandChannel.SendBytes( new byte[] { 0xFF, 0xF4 } );

          // send data mark - we could use an 'urgent notification' to send this,
          // but a bug in some older iis server versions is causing the connection 
          // to be closed when receiving urgent data...
          commandChannel.SendBytes( new byte[] { 0xFF, 0xF2 } );
        }

        base.SendCommand( commandChannel );
      }
      finally
      {
        // Runs even if sending fails, so no queued command waits on a closing connection.
        commandChannel.AbortFtpCommands( );
      }
    }

    protected override bool ProcessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      try
      {
        return base.ProcessReply( commandChannel, reply );
      }
      finally
      {
        // Disconnects whatever the reply was, since the session ends here.
        commandChannel.Disconnect( );
      }
    }

    private bool m_sendTelnetInterruptSignal;
  }
}
