/*
 * Sends SSCN, either as a bare query or with ON or OFF, and reads from the success reply whether
 * the server reports the client or the server role.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class SecuredClientNegotiationCommand : FtpCommand
  {
    #region Constructors

    public SecuredClientNegotiationCommand( bool? setAsClient )
    {
      m_setAsClient = setAsClient;
    }
    protected SecuredClientNegotiationCommand( SecuredClientNegotiationCommand template )
      : base( template )
    {
      m_setAsClient = template.m_setAsClient;
    }

    #endregion

    #region Properties

    public bool? IsSSLClient
    {
      get
      {
        return m_isSSLClient;
      }
    }

    #endregion

    #region Generic Methods

    public override BaseFtpCommand GetCopy()
    {
      return ( new SecuredClientNegotiationCommand( this ) );
    }

    protected override void ProcessSuccessReply(
      FtpCommandChannel commandChannel,
      FtpReply reply
    )
    {
      // "SERVER" is tested before "CLIENT", so a first line containing both gives false; a line
      // with neither leaves the value null and throws below.
      string replyLine = reply.Lines[ 0 ].ToUpper();
      if( replyLine.IndexOf( "SERVER" ) >= 0 )
        m_isSSLClient = false;
      else if( replyLine.IndexOf( "CLIENT" ) >= 0 )
        m_isSSLClient = true;

      if( !m_isSSLClient.HasValue )
        throw new FtpInternalException( "Unexpected response format from the SSCN command" );
    }

    public override string ToString()
    {
      // Null sends the bare query, true sends "SSCN ON" and false sends "SSCN OFF".
      if( !m_setAsClient.HasValue )
        return ( "SSCN" );

      return ( string.Format( "SSCN {0}", m_setAsClient.Value ? "ON" : "OFF" ) );
    }

    #endregion

    private bool? m_setAsClient;
    /// <summary>
    /// Null until a success reply has been parsed.
    /// </summary>
    private bool? m_isSSLClient;
  }
}
