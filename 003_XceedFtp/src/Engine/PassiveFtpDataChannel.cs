/*
 * Opens the client side of an FTP data connection by connecting out to the server or a proxy.
 * BeginConnect creates an IPv4 TCP socket, binds it when a local address is set, and starts an
 * asynchronous connect. ConnectCompleted then wraps the socket in an FtpDataChannelStream, runs
 * the proxy handshake when the command channel has a proxy, adds SSL when data channel protocols
 * are enabled, applies the data format and completes the FtpAsyncResult. EndConnect waits on that
 * result for at most the engine's default timeout and returns the stream. Failure paths call
 * Disconnect, which closes the stored stream and socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
  internal class PassiveFtpDataChannel : FtpDataChannel
  {
    /// <summary>
    /// The local endpoint may be null, and in that case BeginConnect does not bind.
    /// </summary>
    public PassiveFtpDataChannel( FtpCommandChannel commandChannel, IPEndPoint localAddress,
      IPEndPoint remoteAddress )
      : base( commandChannel, localAddress )
    {
      if( remoteAddress == null )
        throw new ArgumentNullException( "remoteAddress" );

      m_remoteAddress = remoteAddress;
    }

    /// <summary>
    /// The stream and the socket close in separate try blocks, so a failure on one still closes the
    /// other. Nulling the fields makes repeated calls, such as the second call on
    /// ConnectCompleted's error path, do nothing.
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
      { }

      try
      {
        if( m_socket != null )
        {
          m_socket.Close();
          m_socket = null;
        }
      }
      catch( Exception )
      { }
    }

    public override IAsyncResult BeginConnect( AsyncCallback callback, object state )
    {
      Socket socket = null;
      FtpAsyncResult asyncResult = null;

      try
      {
        // The socket is carried as the async result's user state, where the callback, EndConnect
        // and CancelConnection read it back.
        socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
        asyncResult = new FtpAsyncResult( socket, callback, state );

        // If a local address has been specified, bind to it.
        if( this.LocalAddress != null )
        {
          bool hasAsserted = false;
          // The permission is asserted only on thread-pool threads and is reverted in finally.
          // Port 0 becomes -1, SocketPermission's all-ports value, because the OS picks the port.
          if( Thread.CurrentThread.IsThreadPoolThread )
          {
            new SocketPermission( NetworkAccess.Accept, TransportType.Tcp,
              this.LocalAddress.Address.ToString(),
              ( this.LocalAddress.Port == 0 ) ? -1 : this.LocalAddress.Port ).Assert();
            hasAsserted = true;
          }

          try
          {
            socket.Bind( this.LocalAddress );
          }
          finally
          {
            if( hasAsserted )
              CodeAccessPermission.RevertAssert();
          }
        }

        IPEndPoint remoteAddress = this.GetRemoteAddress();

        bool hasAssertedConnect = false;
        if( Thread.CurrentThread.IsThreadPoolThread )
        {
          new SocketPermission( NetworkAccess.Connect, TransportType.Tcp,
            remoteAddress.Address.ToString(), remoteAddress.Port ).Assert();
          hasAssertedConnect = true;
        }

        try
        {
          // ConnectCompleted receives the same async result that is returned to the caller.
          socket.BeginConnect( remoteAddress, new AsyncCallback( this.ConnectCompleted ),
            asyncResult );
        }
        finally
        {
          if( hasAssertedConnect )
            CodeAccessPermission.RevertAssert();
        }


        return asyncResult;
      }
      catch( Exception ex )
      {
        // A setup error closes the stored connection, disposes the result and is rethrown wrapped
        // in FtpIOException.
        this.Disconnect();
        if( asyncResult != null )
          asyncResult.Dispose();

        throw new FtpIOException(
          "An error occurred while connecting to the FTP server's data connection.", ex );
      }
    }

    public override Stream EndConnect( IAsyncResult asyncResult )
    {
      FtpAsyncResult ftpAsyncResult = asyncResult as FtpAsyncResult;
      if( ftpAsyncResult == null )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      using( ftpAsyncResult )
      {
        Socket socket = ftpAsyncResult.UserState as Socket;

        if( socket == null )
          throw new FtpInternalException( "The user state should have been a Socket." );

        try
        {
          // TotalMilliseconds is a double and can exceed the int range, so it is clamped. A
          // one-minute timeout gives 60000, while TimeSpan.MaxValue gives int.MaxValue, about 24.8
          // days.
          int millisecondsTimeout = ( this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds
            <= int.MaxValue ) ? (int)this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds
            : int.MaxValue;

          // Wait for the connection to be completed or for a timeout.
          if( !ftpAsyncResult.AsyncWaitHandle.WaitOne( millisecondsTimeout, false ) )
            throw new FtpTimeoutException(
              "The connection to the FTP server's data channel timed-out." );

          // If there was an error, propagate the error.
          if( ftpAsyncResult.Error != null )
            throw ftpAsyncResult.Error;
        }
        catch
        {
          // A timeout or a reported error closes the stored connection and the socket before the
          // exception is rethrown.
          this.Disconnect();
          socket.Close();
          throw;
        }

        return ftpAsyncResult.ReturnValue as Stream;
      }
    }

    /// <summary>
    /// Completes the result with an FtpIOException that wraps innerException, then closes the
    /// stored connection and the socket.
    /// </summary>
    public override void CancelConnection( IAsyncResult asyncResult, Exception innerException )
    {
      if( asyncResult == null )
        throw new ArgumentNullException( "asyncResult" );

      FtpAsyncResult ftpAsyncResult = asyncResult as FtpAsyncResult;

      if( !( asyncResult is FtpAsyncResult ) )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      Socket socket = ftpAsyncResult.UserState as Socket;

      if( socket == null )
        throw new ArgumentException( "An invalid IAsyncResult object was provided." );

      ftpAsyncResult.Complete(
        new FtpIOException( "The data connection was canceled.", innerException ) );

      this.Disconnect();
      socket.Close();
    }
    #region Private Methods

    /// <summary>
    /// Accepts the data channel certificate only when the command channel holds a server
    /// certificate equal to this one wrapped as Certificate. The chain and sslPolicyErrors are not
    /// consulted. A mismatch or a missing command channel certificate is traced and rejected, which
    /// makes AuthenticateAsClient fail.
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
    /// Always returns the command channel's client certificate and ignores the offered candidates
    /// and issuers.
    /// </summary>
    private X509Certificate OnLocalCertificateSelectionCallback( object sender,
      string targetHost, X509CertificateCollection localCertificates,
      X509Certificate remoteCertificate, string[] acceptableIssuers )
    {
      return CommandChannel.ClientCertificate;
    }

    private IPEndPoint GetRemoteAddress()
    {
      IPEndPoint remoteAddress = null;

      if( CommandChannel.Proxy == null )
      {
        if( CommandChannel.Engine.UseRemoteAddress == false )
          remoteAddress = m_remoteAddress;
        else
          remoteAddress = new IPEndPoint(
            CommandChannel.CachedServerAddress.Address, m_remoteAddress.Port );
      }
      else
      {
        remoteAddress = CommandChannel.Proxy.Address;
      }

      return remoteAddress;
    }

    /// <summary>
    /// Socket callback that finishes the connect and builds the stream stack. Every failure reaches
    /// the async result through the outer catch, except a state of the wrong type, which has no
    /// result to report to.
    /// </summary>
    private void ConnectCompleted( IAsyncResult asyncResult )
    {
      FtpAsyncResult ftpAsyncResult = asyncResult.AsyncState as FtpAsyncResult;
      if( ftpAsyncResult == null )
        throw new FtpInternalException( "Invalid state object type." );

      try
      {
        // Stored before EndConnect so that Disconnect can close the socket if any later step
        // fails.
        m_socket = ftpAsyncResult.UserState as Socket;
        if( m_socket == null )
          throw new FtpInternalException( "The user state should have been a Socket." );

        try
        {
          m_socket.EndConnect( asyncResult );

          double doubleMiliseconds = this.CommandChannel.Engine.DefaultTimeout.TotalMilliseconds;
          int millisecondsTimeout = ( doubleMiliseconds <= int.MaxValue )
            ? (int)doubleMiliseconds : int.MaxValue;

          m_socket.ReceiveTimeout = millisecondsTimeout;
          m_socket.SendTimeout = millisecondsTimeout;

          // m_socketStream is owned by m_socket and should not own m_socket, it should be closed
          // while calling Disconnect.
          NetworkStream networkStream = new NetworkStream( m_socket, false );
          // m_socketStream starts as this wrapper and is replaced as the SSL or proxy layers are
          // added.
          m_socketStream = new FtpDataChannelStream( this.CommandChannel.Engine, this,
            networkStream, m_socket );

          // RemoteEndPoint may be null, so the address used for tracing and as the SSL target host
          // falls back to GetRemoteAddress.
          IPEndPoint remoteAddress = m_socket.RemoteEndPoint as IPEndPoint;
          if( remoteAddress == null )
            remoteAddress = GetRemoteAddress();

          ProxyClient proxyClient = this.CommandChannel.Proxy;
          if( proxyClient == null )
          {
            // Establishing a direct data channel.
            this.CommandChannel.Engine.Tracing.WriteLine(
              "Data connection established with {0} on {1} @ {2}",
              remoteAddress.ToString(), DateTime.Now.ToShortDateString(),
              DateTime.Now.ToLongTimeString() );

            // If using SSL, create and register an SslStream.
            if( ( this.CommandChannel.EnabledDataChannelSecurityProtocols != SslProtocols.None ) )
            {
              // leaveInnerStreamOpen is false, so closing the SslStream also closes the wrapper
              // beneath it.
              System.Net.Security.SslStream sslStream = new System.Net.Security.SslStream( m_socketStream, false,
                         new System.Net.Security.RemoteCertificateValidationCallback( this.OnServerCertificateValidationCallback ),
                         new System.Net.Security.LocalCertificateSelectionCallback( this.OnLocalCertificateSelectionCallback ) );

              // A certificate saved by an earlier successful validation on this instance goes in
              // the client certificate collection; otherwise the collection is null.
              X509CertificateCollection cc = null;
              if( m_serverCertificate != null )
                cc = new X509CertificateCollection( new X509Certificate[] { m_serverCertificate } );

              // The target host is the remote IP address as text, and revocation checking is off.
              sslStream.AuthenticateAsClient( remoteAddress.Address.ToString(), cc,
                CommandChannel.EnabledDataChannelSecurityProtocols, false );

              m_socketStream = sslStream;
            }

            // The formatted stream goes only to the async result. m_socketStream keeps the SSL or
            // raw stream beneath it, and that is what Disconnect closes.
            Stream finalStream = CommandChannel.DataFormat.GetStream( m_socketStream );

            ftpAsyncResult.Complete( null, finalStream );
          }
          else
          {
            // Establishing a proxy connection.
            this.CommandChannel.Engine.Tracing.WriteLine(
              "Data connection established with proxy {0} for server {1} on {2} @ {3}",
              remoteAddress.ToString(), m_remoteAddress.ToString(),
              DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString() );

            // The proxy is asked to reach the constructor's endpoint, not the proxy address the
            // socket is connected to. The bytes it returns are passed to DataFormat.GetStream
            // below.
            byte[] proxyResult = proxyClient.Handshake( CommandChannel, m_socketStream,
              m_remoteAddress.Address.ToString(), m_remoteAddress.Port );

            if( m_socketStream == null )
              throw new FtpInternalException( "An error occurred while connecting to the proxy server." );

            if( ( CommandChannel.EnabledDataChannelSecurityProtocols != SslProtocols.None ) )
            {
              System.Net.Security.SslStream sslStream = new System.Net.Security.SslStream( m_socketStream, false,
                new System.Net.Security.RemoteCertificateValidationCallback( this.OnServerCertificateValidationCallback ),
                new System.Net.Security.LocalCertificateSelectionCallback( this.OnLocalCertificateSelectionCallback ) );

              // With a proxy, GetRemoteAddress returns the proxy address, which therefore becomes
              // the SSL target host, and no client certificate collection is passed.
              sslStream.AuthenticateAsClient( this.GetRemoteAddress().Address.ToString(), null,
                CommandChannel.EnabledDataChannelSecurityProtocols, false );

              m_socketStream = sslStream;
            }

            // Unlike the direct branch, this branch replaces m_socketStream with the formatted
            // stream.
            m_socketStream = CommandChannel.DataFormat.GetStream( m_socketStream, proxyResult );

            ftpAsyncResult.Complete( null, m_socketStream );
          }
        }
        catch( SocketException ex )
        {
          // Socket errors become FtpIOException and all other errors become FtpInternalException,
          // after the connection is closed.
          this.Disconnect();
          throw new FtpIOException(
            "An I/O error occurred while accepting the FTP server's data connection.", ex );
        }
        catch( Exception ex )
        {
          this.Disconnect();
          throw new FtpInternalException(
            "An unexpected error occurred while accepting the FTP server's data connection.", ex );
        }
      }
      catch( Exception exception )
      {
        // The error is stored in the result for EndConnect to rethrow. The repeated Disconnect
        // does nothing more, because the fields are already null.
        ftpAsyncResult.Complete( exception );
        this.Disconnect();
      }
    }
    #endregion

    #region Private Members

    /// <summary>
    /// The endpoint given to the constructor; it is also the target that is sent through a proxy.
    /// </summary>
    private IPEndPoint m_remoteAddress = null;
    private Socket m_socket = null;
    private Stream m_socketStream = null;
    /// <summary>
    /// Certificate saved by the validation callback and offered on later authentications.
    /// </summary>
    private Certificate m_serverCertificate = null;
    #endregion
  }
}
