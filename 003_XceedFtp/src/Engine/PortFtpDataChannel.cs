/*
 * Accepts an FTP data connection that the server opens to this client. The constructor binds and
 * listens at the local address, and LocalAddress reports the endpoint the listener actually
 * received. BeginConnect starts an asynchronous accept. Its callback, Accepted, wraps the accepted
 * socket in an FtpDataChannelStream, adds SSL when data channel protocols are enabled, applies the
 * data format and completes the FtpAsyncResult. EndConnect waits up to the engine's default
 * timeout and then closes the listener whatever the outcome, so each instance accepts one
 * connection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Authentication;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
  internal class PortFtpDataChannel : FtpDataChannel
  {
    /// <summary>
    /// Binding happens here, so a failure in Bind or Listen throws from the constructor.
    /// </summary>
    public PortFtpDataChannel( FtpCommandChannel commandChannel, IPEndPoint localAddress )
      : base( commandChannel, localAddress )
    {
      m_listenerSocket = this.CreateListener( localAddress );
    }

    public override IPEndPoint LocalAddress
    {
      get
      {
        return m_listenerSocket.LocalEndPoint as IPEndPoint;
      }
    }

    /// <summary>
    /// The stream, the accepted socket and the listener close in turn, each in its own try block so
    /// that one failure does not skip the rest. Nulled fields make repeated calls do nothing.
    /// </summary>
    public override void Disconnect()
    {
      try
      {
        if( m_socketStream != null )
        {
          m_socketStream.Close();
          m_socketStream = null;
        }
      }
      catch( Exception )
      {
      }

      try
      {
        if( m_socket != null )
        {
          m_socket.Close();
          m_socket = null;
        }
      }
      catch( Exception )
      {
      }

      try
      {
        if( m_listenerSocket != null )
        {
          m_listenerSocket.Close();
          m_listenerSocket = null;
        }
      }
      catch( Exception )
      {
      }
    }

    public override IAsyncResult BeginConnect( AsyncCallback callback, object state )
    {
      // EndConnect and Disconnect null the listener, so a second BeginConnect on the same instance
      // fails here.
      if( m_listenerSocket == null )
        throw new FtpInternalException( "There is no active listener." );

      // The listener is the result's user state. EndConnect, CancelConnection and Accepted compare
      // it by reference with m_listenerSocket to reject a result from another listener.
      FtpAsyncResult asyncResult = new FtpAsyncResult( m_listenerSocket, callback, state );

      bool hasAsserted = false;
      if( Thread.CurrentThread.IsThreadPoolThread )
      {
        // Asserted only on thread-pool threads, using LocalAddress, which already carries the
        // actual bound port.
        new SocketPermission( NetworkAccess.Accept, TransportType.Tcp,
          this.LocalAddress.Address.ToString(), this.LocalAddress.Port ).Assert();
        hasAsserted = true;
      }

      try
      {
        m_listenerSocket.BeginAccept( new AsyncCallback( this.Accepted ), asyncResult );
        return asyncResult;
      }
      catch( Exception ex )
      {
        // If BeginAccept throws, the result is disposed, everything is closed and the error is
        // wrapped in FtpIOException; RevertAssert still runs in finally.
        asyncResult.Dispose();
        this.Disconnect();
        throw new FtpIOException(
          "An error occurred while accepting the FTP server's data connection.", ex );
      }
      finally
      {
        if( hasAsserted )
          CodeAccessPermission.RevertAssert();
      }
    }

    public override Stream EndConnect( IAsyncResult asyncResult )
    {
      FtpAsyncResult ftpAsyncResult = asyncResult as FtpAsyncResult;
      if( ftpAsyncResult == null )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      try
      {
        if( ftpAsyncResult.UserState != m_listenerSocket )
          throw new ArgumentException( "An invalid IAsyncResult object was provided." );

        // Clamped because TotalMilliseconds can exceed the int range. For example, 30 seconds
        // gives 30000, and any value over int.MaxValue milliseconds gives int.MaxValue.
        int millisecondsTimeout = ( this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds
          <= int.MaxValue ) ? (int)this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds
          : int.MaxValue;

        // Wait for the connection to be completed or for a timeout.
        if( !ftpAsyncResult.AsyncWaitHandle.WaitOne( millisecondsTimeout, false ) )
          throw new FtpTimeoutException(
            "Connection to the FTP server's data channel timed-out." );

        // If there was an error, propagate the error.
        if( ftpAsyncResult.Error != null )
          throw ftpAsyncResult.Error;

        return ftpAsyncResult.ReturnValue as Stream;
      }
      finally
      {
        // Runs on success, timeout and error alike: the result is disposed and the listener is
        // closed.
        ftpAsyncResult.Dispose();

        try
        {
          if( m_listenerSocket != null )
          {
            m_listenerSocket.Close();
            m_listenerSocket = null;
          }
        }
        catch( Exception )
        {
        }
      }
    }

    /// <summary>
    /// Only completes the result with an FtpIOException that wraps innerException. Unlike the
    /// passive channel, it closes no sockets; that is left to EndConnect or Disconnect.
    /// </summary>
    public override void CancelConnection( IAsyncResult asyncResult, Exception innerException )
    {
      if( asyncResult == null )
        throw new ArgumentNullException( "asyncResult" );

      FtpAsyncResult ftpAsyncResult = asyncResult as FtpAsyncResult;

      if( !( asyncResult is FtpAsyncResult ) )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      if( ftpAsyncResult.UserState != m_listenerSocket )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      ftpAsyncResult.Complete(
        new FtpIOException( "The data connection was cancelled.", innerException ) );
    }
    #region Private Methods

    /// <summary>
    /// Creates an IPv4 TCP listener with a backlog of one. SocketPermission is asserted on
    /// thread-pool threads, with port 0 mapped to -1, the all-ports value. The socket is closed if
    /// Bind or Listen throws.
    /// </summary>
    private Socket CreateListener( IPEndPoint localAddress )
    {
      Socket listenerSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream,
        ProtocolType.Tcp );

      try
      {
        bool hasAsserted = false;
        if( Thread.CurrentThread.IsThreadPoolThread )
        {
          new SocketPermission( NetworkAccess.Accept, TransportType.Tcp,
            localAddress.Address.ToString(),
            ( localAddress.Port == 0 ) ? -1 : localAddress.Port ).Assert();

          hasAsserted = true;
        }

        try
        {
          listenerSocket.Bind( localAddress );
          listenerSocket.Listen( 1 );
        }
        finally
        {
          if( hasAsserted )
            CodeAccessPermission.RevertAssert();
        }

        return listenerSocket;
      }
      catch
      {
        listenerSocket.Close();
        throw;
      }
    }

    /// <summary>
    /// Accept callback: it builds the stream stack on the accepted socket and completes the result
    /// with it, or with the error from the outer catch.
    /// </summary>
    private void Accepted( IAsyncResult asyncResult )
    {
      FtpAsyncResult ftpAsyncResult = asyncResult.AsyncState as FtpAsyncResult;

      if( ftpAsyncResult == null )
        throw new FtpInternalException( "Invalid state object type." );

      try
      {
        // This check sits outside the inner try, so its ArgumentException goes straight to the
        // outer catch without being wrapped.
        if( ftpAsyncResult.UserState != m_listenerSocket )
          throw new ArgumentException( "An invalid IAsyncResult object was provided." );

        try
        {
          m_socket = m_listenerSocket.EndAccept( asyncResult );

          double doubleMiliseconds = this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds;
          int millisecondsTimeout = ( doubleMiliseconds <= int.MaxValue )
            ? (int)doubleMiliseconds : int.MaxValue;

          m_socket.ReceiveTimeout = millisecondsTimeout;
          m_socket.SendTimeout = millisecondsTimeout;

          // RemoteEndPoint may be null, and in that case the trace prints an empty string.
          EndPoint endPoint = m_socket.RemoteEndPoint;
          this.CommandChannel.Engine.Tracing.WriteLine(
            "Data connection established with {0} on {1} @ {2}",
            endPoint == null ? String.Empty : endPoint.ToString(),
            DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString() );

          // Here the NetworkStream owns the socket, unlike the passive channel, where the socket
          // is closed separately.
          NetworkStream networkStream = new NetworkStream( m_socket, true );
          Stream stream = new FtpDataChannelStream( this.CommandChannel.Engine, this,
            networkStream, m_socket );

          if( ( CommandChannel.EnabledDataChannelSecurityProtocols != SslProtocols.None ) )
          {
            System.Net.Security.SslStream sslStream = new System.Net.Security.SslStream( stream, false,
                       new System.Net.Security.RemoteCertificateValidationCallback( this.OnServerCertificateValidationCallback ),
                       new System.Net.Security.LocalCertificateSelectionCallback( this.OnLocalCertificateSelectionCallback ) );

            // The accepted peer's IP address becomes the SSL target host. A certificate saved by
            // an earlier validation is offered as the client certificate collection, and
            // revocation checking is off.
            IPEndPoint remoteAddress = m_socket.RemoteEndPoint as IPEndPoint;

            X509CertificateCollection cc = null;
            if( m_serverCertificate != null )
              cc = new X509CertificateCollection( new X509Certificate[] { m_serverCertificate } );

            sslStream.AuthenticateAsClient( remoteAddress.Address.ToString(), cc,
              CommandChannel.EnabledDataChannelSecurityProtocols, false );

            stream = sslStream;
          }

          // m_socketStream holds the formatted stream at the top of the stack, and that is what
          // Disconnect closes.
          m_socketStream = CommandChannel.DataFormat.GetStream( stream );

          ftpAsyncResult.Complete( null, m_socketStream );
        }
        catch( SocketException ex )
        {
          throw new FtpIOException(
            "An I/O error occurred while accepting the FTP server's data connection.", ex );
        }
        catch( ObjectDisposedException ex )
        {
          throw new FtpIOException(
            "An I/O error occurred while accepting the FTP server's data connection.", ex );
        }
        catch( Exception ex )
        {
          throw new FtpInternalException(
            "An unexpected error occurred while accepting the FTP server's data connection.", ex );
        }
      }
      catch( Exception ex )
      {
        // The error is stored in the result for EndConnect to rethrow instead of escaping the
        // callback.
        ftpAsyncResult.Complete( ex );
      }
    }

    /// <summary>
    /// Same rule as the passive channel: a certificate is accepted only if it equals the command
    /// channel's server certificate. The chain and policy errors are not consulted.
    /// </summary>
    private bool OnServerCertificateValidationCallback( object sender, X509Certificate certificate,
      X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors )
    {
      bool acceptCertificate = false;

      if( CommandChannel.ServerCertificate != null )
      {
        Certificate ftpCertificate = new Certificate( certificate );

        if( CommandChannel.ServerCertificate.Equals( ftpCertificate ) )
        {
          // Save the certificate so that it can be sent for re-use purposes, if required.
          m_serverCertificate = ftpCertificate;
          acceptCertificate = true;
        }
        else
        {
          this.CommandChannel.Engine.Tracing.WriteLine( "The certificate received for the data channel does not match the certificate received for the command channel." );
        }
      }
      else
      {
        this.CommandChannel.Engine.Tracing.Write( "An attempt was made to accept a certificate for the data channel while the command channel's certificate is null." );
      }

      return acceptCertificate;
    }

    /// <summary>
    /// Always returns the command channel's client certificate.
    /// </summary>
    private X509Certificate OnLocalCertificateSelectionCallback( object sender,
      string targetHost, X509CertificateCollection localCertificates,
      X509Certificate remoteCertificate, string[] acceptableIssuers )
    {
      return CommandChannel.ClientCertificate;
    }
    #endregion

    #region Private Members

    /// <summary>
    /// Listening socket, nulled once EndConnect or Disconnect closes it.
    /// </summary>
    private Socket m_listenerSocket = null;
    private Socket m_socket = null;
    private Stream m_socketStream = null;
    private X509Certificate m_serverCertificate = null;

    #endregion
  }
}
