/*
 * Connects to an SSL/TLS FTP server through a proxy. The socket goes to the proxy, the proxy
 * handshake runs before any security change, and only then are the SSL options applied and the
 * base conversation started. The empty ChangeSecurityOptions override turns the step that the SSL
 * Execute runs before connecting into a no-op, while StartConversation calls the SSL base version
 * directly after the handshake. Failures are recorded in the async result and not rethrown, so
 * Execute learns of them through the result's Error after its wait.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;

namespace Xceed.Ftp.Engine
{
  internal class ConnectSslProxyFtpCommand : ConnectSslFtpCommand
  {
    public ConnectSslProxyFtpCommand( System.Net.IPEndPoint localAddress, string hostName, int port, AuthenticationMethod method, VerificationFlags flags, Certificate certificate, ProxyClient proxy )
      : base( localAddress, hostName, port, method, flags, certificate )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }

    public ConnectSslProxyFtpCommand( System.Net.IPEndPoint localAddress, string hostName, AuthenticationMethod method, VerificationFlags flags, Certificate certificate, ProxyClient proxy )
      : base( localAddress, hostName, method, flags, certificate )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }

    public ConnectSslProxyFtpCommand( System.Net.IPEndPoint localAddress, System.Net.IPEndPoint serverAddress, AuthenticationMethod method, VerificationFlags flags, Certificate certificate, ProxyClient proxy )
      : base( localAddress, serverAddress, method, flags, certificate )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }
    protected ConnectSslProxyFtpCommand( ConnectSslProxyFtpCommand template )
      : base( template )
    {
      m_proxy = template.m_proxy;
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new ConnectSslProxyFtpCommand( this ) );
    }

    // Overriden version, because we do the security change differently for the Proxy.
    protected override void ChangeSecurityOptions( FtpCommandChannel commandChannel )
    {
    }

    /// <summary>
    /// Returns the proxy endpoint, so HostName and Port still describe the FTP server for the
    /// handshake and the security options.
    /// </summary>
    protected override IPEndPoint GetRemoteAddress()
    {
      m_proxy.UpdateProxyAddress();

      return ( m_proxy.Address );
    }

    protected override void StartConversation( byte[] remainingBuffer )
    {
      FtpCommandAsyncResult ftpAsyncResult = this.AsyncResult;

      try
      {
        var commandChannelStream = this.CommandChannel.CommandChannelStream;

        // The handshake runs over the stream before any security change is applied.
        m_proxy.Handshake( this.CommandChannel, commandChannelStream, this.HostName, this.Port );
        this.CommandChannel.Proxy = m_proxy;

        // Calls ConnectSslFtpCommand's version directly, bypassing the empty override, so the
        // channel gets its protocols, flags and certificate now.
        base.ChangeSecurityOptions( this.CommandChannel );

        base.StartConversation( remainingBuffer );
      }
      catch( FtpException ex )
      {
        // None of these handlers rethrows; the error left in the result is what the base Execute
        // throws after its wait completes.
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( ex, null );
      }
      catch( SocketException ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpIOException( "An I/O error occurred while connecting to remote FTP server.", ex ), null );
      }
      catch( Exception ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpInternalException( "An unexpected error occurred while connecting to remote FTP server.", ex ), null );
      }
    }

    private ProxyClient m_proxy;
  }
}
