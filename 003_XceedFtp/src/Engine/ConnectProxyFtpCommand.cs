/*
 * Connects through a proxy: the constructors check the target as the base does and also require a
 * ProxyClient. GetRemoteAddress returns the proxy's endpoint, so the base Execute opens the socket
 * to the proxy rather than the server. StartConversation then runs the proxy handshake naming the
 * real target host and port, stores the proxy on the channel, and passes the buffer the handshake
 * returns to the base conversation, which reads the FTP server's first reply.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Xceed.Ftp.Engine
{
  internal class ConnectProxyFtpCommand : ConnectFtpCommand
  {
    public ConnectProxyFtpCommand( System.Net.IPEndPoint localAddress, string hostName, int port, ProxyClient proxy )
      : base( localAddress, hostName, port )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }

    public ConnectProxyFtpCommand( System.Net.IPEndPoint localAddress, string hostName, ProxyClient proxy )
      : base( localAddress, hostName )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }

    public ConnectProxyFtpCommand( System.Net.IPEndPoint localAddress, System.Net.IPEndPoint serverAddress, ProxyClient proxy )
      : base( localAddress, serverAddress )
    {
      if( proxy == null )
        throw new ArgumentNullException( "proxy" );

      m_proxy = proxy;
    }
    protected ConnectProxyFtpCommand( ConnectProxyFtpCommand template )
      : base( template )
    {
      m_proxy = template.m_proxy;
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new ConnectProxyFtpCommand( this ) );
    }

    /// <summary>
    /// m_serverAddress is never set on this path, so HostName and Port keep describing the FTP
    /// server given to the constructor, which the handshake below needs.
    /// </summary>
    protected override IPEndPoint GetRemoteAddress()
    {
      // Refreshed on each execution before Address is read.
      m_proxy.UpdateProxyAddress();

      return ( m_proxy.Address );
    }

    protected override void StartConversation( byte[] remainingBuffer )
    {
      // Retrieve the asynchronous result associated with this command.
      FtpCommandAsyncResult ftpAsyncResult = this.AsyncResult;

      try
      {
        FtpCommandChannel commandChannel = this.CommandChannel;

        commandChannel.Engine.Tracing.WriteLine( "Processing proxy handshake ...", new object[ 0 ] { } );

        // The returned buffer is carried into the base conversation so bytes read during the
        // handshake reach the FTP reply reader.
        remainingBuffer = m_proxy.Handshake( commandChannel, commandChannel.CommandChannelStream, this.HostName, this.Port );
        commandChannel.Proxy = m_proxy;

        base.StartConversation( remainingBuffer );
      }
      catch( FtpException ex )
      {
        // Each handler marks the command as not completed and stores a wrapped error in the
        // result, then rethrows the original exception so the base Execute's handlers also see it.
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( ex, null );

        throw;
      }
      catch( SocketException ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpIOException( "An I/O error occurred while connecting to remote FTP server.", ex ), null );

        throw;
      }
      catch( Exception ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpInternalException( "An unexpected error occurred while connecting to remote FTP server.", ex ), null );

        throw;
      }
    }

    private ProxyClient m_proxy;
  }
}
