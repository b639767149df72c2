/*
 * Sends PASV, or CPSV when the SSL-client flag is set, and keeps the text between the last '(' and
 * the last ')' of the reply as ServerEndpointString. The text is not parsed, so "227 Entering
 * Passive Mode (10,0,0,5,19,137)" yields "10,0,0,5,19,137", which is the form FxpPortFtpCommand
 * writes after PORT.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class FxpPassiveFtpCommand : FtpCommand
  {
    public FxpPassiveFtpCommand( bool setAsSSLClient )
    {
      m_setAsSSLClient = setAsSSLClient;
    }

    protected FxpPassiveFtpCommand( FxpPassiveFtpCommand template )
      : base( template )
    {
      m_setAsSSLClient = template.m_setAsSSLClient;
      // The endpoint from an earlier reply is copied as well, so a copy reports the same value
      // until it gets a reply of its own.
      m_serverEndpointString = template.m_serverEndpointString;
    }

    public string ServerEndpointString
    {
      get
      {
        return m_serverEndpointString;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new FxpPassiveFtpCommand( this );
    }

    public override string ToString( )
    {
      if( !m_setAsSSLClient )
        return "PASV";
      else
        return "CPSV";
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      base.ProcessSuccessReply( commandChannel, reply );

      string replyMessage = reply.Message;

      int firstIndex = replyMessage.LastIndexOf( '(' );
      int lastIndex = replyMessage.LastIndexOf( ')' );

      // Missing parentheses, or a ')' that comes before the last '(', mean no endpoint can be cut
      // out, and the reply is rejected.
      if( ( firstIndex == -1 ) || ( lastIndex == -1 ) || ( lastIndex <= firstIndex ) )
        throw new FtpReplyException( reply, "Invalid reply format to PASV command" );

      m_serverEndpointString = replyMessage.Substring( firstIndex + 1, lastIndex - firstIndex - 1 );
    }

    private bool m_setAsSSLClient;
    private string m_serverEndpointString;
  }
}
