/*
 * Opens a connection that is secured with SSL/TLS from the start. The constructors validate the
 * AuthenticationMethod flags and convert them to SslProtocols. Execute first gives the command
 * channel the protocols, verification flags and certificate through ChangeSecurityOptions, then
 * runs the base connect and reply reading. The proxy subclass overrides ChangeSecurityOptions so
 * the security change happens after the proxy handshake instead.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;

namespace Xceed.Ftp.Engine
{
  internal class ConnectSslFtpCommand : ConnectFtpCommand
  {
    public ConnectSslFtpCommand( System.Net.IPEndPoint localAddress, string hostName, int port, AuthenticationMethod method, VerificationFlags flags, Certificate certificate )
      : base( localAddress, hostName, port )
    {
      // The SSL feature license is checked before any argument is validated.
      Licenser.VerifyLicense( FeatureID.SSL );

      // The mask rejects any bit outside the listed members, so an undefined value fails before
      // the other checks.
      if( ( method & ~( AuthenticationMethod.None | AuthenticationMethod.SslAuto | AuthenticationMethod.SslV2 | AuthenticationMethod.SslV3 | AuthenticationMethod.Tls | AuthenticationMethod.Tls10 | AuthenticationMethod.Tls11 | AuthenticationMethod.Tls12 ) ) != 0 )
        throw new ArgumentException( "Invalid enumeration value.", "method" );

      // Combining SslAuto with Tls is rejected, as are combinations that include both bits.
      if( ( method & AuthenticationMethod.SslAuto ) != 0 && ( method & AuthenticationMethod.Tls ) != 0 )
        throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "method" );

      // Defending against None
      if( ( method == AuthenticationMethod.None ) )
        throw new ArgumentException( "Invalid authentication method.  Can't use None.", "method" );

      // Only the converted SslProtocols value is kept; the original method is not stored.
      m_enabledSslProtocols = method.ToSslProtocols();
      m_flags = flags;
      m_certificate = certificate;
    }

    public ConnectSslFtpCommand( System.Net.IPEndPoint localAddress, string hostName, AuthenticationMethod method, VerificationFlags flags, Certificate certificate )
      : base( localAddress, hostName )
    {
      if( ( method & ~( AuthenticationMethod.None | AuthenticationMethod.SslAuto | AuthenticationMethod.SslV2 | AuthenticationMethod.SslV3 | AuthenticationMethod.Tls | AuthenticationMethod.Tls10 | AuthenticationMethod.Tls11 | AuthenticationMethod.Tls12 ) ) != 0 )
        throw new ArgumentException( "Invalid enumeration value.", "method" );

      if( ( method & AuthenticationMethod.SslAuto ) != 0 && ( method & AuthenticationMethod.Tls ) != 0 )
        throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "method" );

      // Defending against None
      if( ( method == AuthenticationMethod.None ) )
        throw new ArgumentException( "Invalid authentication method.  Can't use None.", "method" );

      m_enabledSslProtocols = method.ToSslProtocols();
      m_flags = flags;
      m_certificate = certificate;
    }

    public ConnectSslFtpCommand( System.Net.IPEndPoint localAddress, System.Net.IPEndPoint serverAddress, AuthenticationMethod method, VerificationFlags flags, Certificate certificate )
      : base( localAddress, serverAddress )
    {
      if( ( method & ~( AuthenticationMethod.None | AuthenticationMethod.SslAuto | AuthenticationMethod.SslV2 | AuthenticationMethod.SslV3 | AuthenticationMethod.Tls | AuthenticationMethod.Tls10 | AuthenticationMethod.Tls11 | AuthenticationMethod.Tls12 ) ) != 0 )
        throw new ArgumentException( "Invalid enumeration value.", "method" );

      if( ( method & AuthenticationMethod.SslAuto ) != 0 && ( method & AuthenticationMethod.Tls ) != 0 )
        throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "method" );

      // Defending against None
      if( ( method == AuthenticationMethod.None ) )
        throw new ArgumentException( "Invalid authentication method.  Can't use None.", "method" );

      m_enabledSslProtocols = method.ToSslProtocols();
      m_flags = flags;
      m_certificate = certificate;
    }
    protected ConnectSslFtpCommand( ConnectSslFtpCommand template )
      : base( template )
    {
      m_certificate = template.m_certificate;
      m_flags = template.m_flags;
      m_enabledSslProtocols = template.m_enabledSslProtocols;
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new ConnectSslFtpCommand( this ) );
    }

    // A reset from the server might occur during the SSL/TLS handshake, resetting the SecurityManager which
    // was enabled during the connection process.  Hence, the whole sequence CONNECT->CHANGESECURITY->HANDSHAKE
    // has to happen synchronously in the same method.
    public override FtpReply Execute( FtpCommandChannel commandChannel )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      // Security is set before any socket is opened; a failure here becomes FtpSslException and
      // the base Execute never runs.
      try
      {
        this.ChangeSecurityOptions( commandChannel );
      }
      catch( Exception ex )
      {
        throw new FtpSslException( "Could not prepare socket for SSL connection.", ex );
      }

      return base.Execute( commandChannel );
    }

    /// <summary>
    /// For the name constructors HostName is still the name as given at this point, since the
    /// endpoint is resolved later in Execute; for the endpoint constructor it is the address text.
    /// </summary>
    protected virtual void ChangeSecurityOptions( FtpCommandChannel commandChannel )
    {
      commandChannel.ChangeSecurityOptions( m_enabledSslProtocols, this.HostName, m_flags, m_certificate );

      // Make sure data channel security is enabled
      // to prevent the data channel for going into Clear mode
      // after connection reset.
      commandChannel.EnableDataChannelSecurity( true );
    }

    /// <summary>
    /// Each constructor assigns this, so the NoVerification default applies only to an instance
    /// that none of them has set up.
    /// </summary>
    private VerificationFlags m_flags = VerificationFlags.NoVerification;
    private Certificate m_certificate;
    private SslProtocols m_enabledSslProtocols;
  }
}
