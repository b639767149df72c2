/*
 * Runs the FTP control connection. It opens a TCP socket, either directly or on a background
 * worker, and wraps it on first use in a NetworkStream. When command-channel SSL protocols are
 * set, that stream is further wrapped in an SslStream, and commands are written to it as encoded
 * text ending in CRLF. Replies are read by one shared ReceiveReplyOperation, which turns received
 * bytes into lines and lines into FtpReply objects, then gives each reply to a waiting
 * ReceiveReplyClient according to that client's arbiter and tells connection monitors whether the
 * server closed the socket. Replies nobody claimed and a partly received reply are kept on the
 * channel between operations and passed into the next one. m_lock guards the socket, the streams,
 * the pending-command list and the reply operation's collections.
 */
namespace Xceed.Ftp.Engine
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Net.Sockets;
  using System.Net;
  using System.Net.Security;
  using System.Security.Authentication;
  using System.Security.Cryptography.X509Certificates;
  using System.Security.Cryptography;
  using System.Text;
  using System.Threading;

  using Xceed.FileSystem;
  using Xceed.Net;
  using Xceed.Utils.Diagnostics;
  using Xceed.Utils.Net.Http;
  using Xceed.Utils.Threading;

  internal class FtpCommandChannel
  {
    public FtpCommandChannel( FtpEngine engine )
    {
      if( engine == null )
        throw new ArgumentNullException( "engine" );

      m_dataFormat = new FtpDataFormat( engine );
      m_engine = engine;
      // Holds replies that arrived but that no client claimed when a receive operation ended.
      // BeginReceiveReply moves them into the next operation.
      m_queuedReplies = new Queue<FtpReply>( 2 );
    }

    public FtpEngine Engine
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_engine;
      }
    }

    public FtpDataFormat DataFormat
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_dataFormat;
      }
    }

    public IPEndPoint LocalAddress
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        // Null whenever no socket exists, for example before Connect or after Disconnect.
        IPEndPoint localAddress = null;

        lock( m_lock )
        {
          if( m_socket != null )
            localAddress = m_socket.LocalEndPoint as IPEndPoint;
        }

        return localAddress;
      }
    }

    public ProxyClient Proxy
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_proxy;
      }
      set
      {
        lock( m_lock )
        {
          m_proxy = value;
        }
      }
    }

    public IPEndPoint CachedServerAddress
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_cachedServerAddress;
      }
    }

    /// <summary>
    /// Builds the command stream on first use and caches it. The socket is first wrapped in a
    /// NetworkStream, and that is wrapped in an SslStream whenever command-channel protocols are
    /// not None and the cached stream is not already SSL. Because this check runs on every access,
    /// setting protocols through ChangeSecurityOptions makes the next access upgrade the cached
    /// plain stream in place. The fields are read under m_lock, but the stream is built and the
    /// handshake runs outside it, unless the caller already holds m_lock, as SendString does.
    /// </summary>
    public Stream CommandChannelStream
    {
      get
      {
        Socket socket = null;
        Stream stream = null;

        lock( m_lock )
        {
          socket = m_socket;
          stream = m_commandChannelStream;
        }

        // Throws here, not returning null, so callers can rely on a non-null result or an
        // exception.
        if( socket == null )
          throw new FtpInternalException( "The command channel socket is not connected." );

        if( stream == null )
        {
          // The stream does not own the socket, so disposing it leaves the socket open; Disconnect
          // closes the socket separately.
          stream = new NetworkStream( socket, false );

          double timeout = this.Engine.DefaultTimeout.TotalMilliseconds;
          // Socket timeouts are int milliseconds, so the TimeSpan is clamped. A 30-second default
          // gives 30000. Anything over int.MaxValue milliseconds, about 24.8 days, becomes
          // int.MaxValue.
          int timeoutMilliseconds = ( timeout <= int.MaxValue ) ? ( int )timeout : int.MaxValue;

          socket.ReceiveTimeout = timeoutMilliseconds;
          socket.SendTimeout = timeoutMilliseconds;

          lock( m_lock )
          {
            // The raw NetworkStream is remembered separately from the outer stream so that
            // Disconnect can dispose both the plain layer and any SSL layer on top of it.
            m_socketNetworkStream = stream as NetworkStream;
          }
        }

        if( !( stream is SslStream ) && ( m_enabledCommandChannelProtocols != SslProtocols.None ) )
        {
          SslStream sslStream;

          try
          {
            // leaveInnerStreamOpen is false, so disposing the SslStream also disposes the
            // NetworkStream beneath it. ChangeCommandChannelSecurityProtocol relies on this when
            // it drops SSL.
            sslStream = new SslStream( stream, false, this.OnServerCertificateValidationCallback, this.OnLocalCertificateSelectionCallback );
          }
          catch( Exception exception )
          {
            throw new FtpSslException( "SslStream creation failed.", exception );
          }

          try
          {
            // Stays null when no certificate was set; OnLocalCertificateSelectionCallback can
            // still supply one during the handshake.
            X509CertificateCollection clientCertificates = null;

            if( m_clientCertificate != null )
              clientCertificates = new X509CertificateCollection( new X509Certificate[] { m_clientCertificate } );

            // The target host passed for validation is OriginalHostName, the name the caller
            // connected to. Certificate revocation checking is turned on by the last argument.
            sslStream.AuthenticateAsClient( this.OriginalHostName, clientCertificates, this.EnabledCommandChannelSecurityProtocols, true );
            stream = sslStream;
          }
          catch( Exception exception )
          {
            throw new FtpSslException( "SslStream authentication failed. Possible causes: 1) The server requires a certificate in order to connect and none was provided. 2) The certificate provided was rejected by the .NET framework/Windows (usually because it doesn't contain a private key). 3) The certificate provided was rejected by the server.", exception );
          }
        }

        lock( m_lock )
        {
          // Cached so that later calls return the same stream, and so that a completed handshake
          // is not repeated on each access.
          m_commandChannelStream = stream;
        }

        return stream;
      }
    }

    public Certificate ClientCertificate
    {
      get
      {
        return m_clientCertificate;
      }
    }

    /// <summary>
    /// Set by OnServerCertificateValidationCallback during the SSL handshake, so it is null until a
    /// handshake has reached certificate validation.
    /// </summary>
    public Certificate ServerCertificate
    {
      get
      {
        return m_serverCertificate;
      }
    }

    public SslProtocols EnabledCommandChannelSecurityProtocols
    {
      get
      {
        return m_enabledCommandChannelProtocols;
      }
    }

    public SslProtocols EnabledDataChannelSecurityProtocols
    {
      get
      {
        return m_enabledDataChannelProtocols;
      }
    }

    public string OriginalHostName
    {
      get
      {
        return m_hostName;
      }
    }

    /// <summary>
    /// Creates a new IPv4 TCP socket, binds it to localAddress if one is given, and connects
    /// synchronously. It refuses to run while a socket exists or a Disconnect is tearing one down.
    /// A SocketException becomes an FtpIOException and anything else an FtpInternalException, and
    /// in both cases the socket is closed before the exception is thrown. It returns null; the
    /// async path passes this value through e.Result to EndConnect.
    /// </summary>
    public byte[] Connect( IPEndPoint localAddress, IPEndPoint remoteAddress )
    {
      if( remoteAddress == null )
        throw new ArgumentNullException( "remoteAddress" );

      Socket socket = null;

      lock( m_lock )
      {
        if( ( m_socket != null ) || m_disconnecting )
          throw new FtpInvalidStateException( "The FTP command channel is already connected." );

        // AddressFamily.InterNetwork restricts this channel to IPv4 endpoints.
        m_socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
        socket = m_socket;
      }

      Exception connectException = null;

      try
      {
        // Stored before connecting, so the trace line and Disconnect's trace can name the server.
        m_cachedServerAddress = remoteAddress;

        if( localAddress != null )
          socket.Bind( localAddress );

        socket.Connect( remoteAddress );

        this.Engine.Tracing.WriteLine( "Connected to {0} on {1} @ {2}", this.CachedServerAddress.ToString(), DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString() );
      }
      catch( SocketException exception )
      {
        connectException = new FtpIOException( "An error occurred while connecting to the FTP server.", exception );
      }
      catch( Exception exception )
      {
        connectException = new FtpInternalException( "An unexpected error occurred while connecting to the FTP server.", exception );
      }

      // The exception is held back until the socket is closed, so a failed connect does not leave
      // an open socket behind.
      if( connectException != null )
      {
        socket.Close();
        throw connectException;
      }

      return null;
    }

    /// <summary>
    /// Runs Connect on a BackgroundWorkerWrapper, with the two endpoints carried in a ConnectState.
    /// Only one pending connect is tracked: m_asyncConnectResult and the worker field hold the
    /// latest call. AsyncConnectBackgroundWorker_RunWorkerCompleted completes the returned
    /// FtpAsyncResult.
    /// </summary>
    public IAsyncResult BeginConnect( IPEndPoint localAddress, IPEndPoint remoteAddress, AsyncCallback callback, object state )
    {
      FtpAsyncResult asyncResult = new FtpAsyncResult( this, callback, state );

      lock( m_lock )
      {
        m_asyncConnectResult = asyncResult;
        m_asyncConnectBackgroundWorker = new BackgroundWorkerWrapper();
        m_asyncConnectBackgroundWorker.DoWork += this.AsyncConnectBackgroundWorker_DoWork;
        m_asyncConnectBackgroundWorker.RunWorkerCompleted += this.AsyncConnectBackgroundWorker_RunWorkerCompleted;
        m_asyncConnectBackgroundWorker.RunWorkerAsync( new ConnectState( localAddress, remoteAddress ) );
      }

      return asyncResult;
    }

    public byte[] EndConnect( IAsyncResult asyncResult )
    {
      FtpAsyncResult connectResult = asyncResult as FtpAsyncResult;

      if( connectResult == null )
        throw new ArgumentException( "Invalid IAsyncResult object provided." );

      using( connectResult )
      {
        // Waits at most DefaultTimeout. If the wait times out, this throws even though the
        // background connect may still finish later.
        if( !BaseFtpCommand.GlobalWaitOne( connectResult.AsyncWaitHandle, this.Engine.DefaultTimeout ) )
          throw new FtpTimeoutException( "Connection to the FTP server timed-out." );

        // An error captured from the worker, such as the FtpIOException built by Connect, is
        // rethrown here on the caller's thread.
        if( connectResult.Error != null )
          throw connectResult.Error;

        return connectResult.ReturnValue as byte[];
      }
    }

    /// <summary>
    /// The socket and both streams are swapped out under m_lock, so a concurrent caller finds
    /// nothing left to tear down and only one caller does the teardown. m_disconnecting stays true
    /// during teardown: Connect refuses to run and ReadOperationCompleted stops reading. The
    /// Disconnected event fires before the streams and socket are released, and any exception from
    /// the whole sequence is swallowed.
    /// </summary>
    public void Disconnect()
    {
      try
      {
        bool disconnected = false;
        Socket socket = null;
        // The existing streams are taken as they are, without creating or negotiating one.
        Stream stream = null;
        Stream commandChannelStream = null;

        lock( m_lock )
        {
          stream = m_socketNetworkStream;
          commandChannelStream = m_commandChannelStream;
          socket = m_socket;
          m_socketNetworkStream = null;
          m_commandChannelStream = null;
          m_socket = null;
        }

        if( socket != null )
        {
          lock( m_lock )
          {
            m_disconnecting = true;
          }

          disconnected = true;
        }

        if( disconnected )
        {
          try
          {
            IPEndPoint serverAddress = this.CachedServerAddress;
            string serverName = ( serverAddress == null ) ? string.Empty : serverAddress.ToString();

            this.Engine.Tracing.WriteLine( "Disconnected from {0} on {1} @ {2}", serverName, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString() );
            this.OnDisconnected();
          }
          finally
          {
            // The inner NetworkStream is disposed first, then the outer stream; when SSL is
            // active, the SslStream disposes the same inner stream again.
            if( stream != null )
            {
              stream.Dispose();
              stream = null;
            }

            if( commandChannelStream != null )
            {
              commandChannelStream.Dispose();
              commandChannelStream = null;
            }

            // Needed because the NetworkStream was created with ownsSocket false.
            if( socket != null )
              socket.Close();

            lock( m_lock )
            {
              m_disconnecting = false;
            }
          }
        }
      }
      catch
      {
      }
    }

    public void ProcessStartingBuffer( byte[] startingBuffer )
    {
      if( startingBuffer != null )
      {
        AsyncReceiveState receiveState = new AsyncReceiveState();

        receiveState.AddStartingBuffer( startingBuffer, startingBuffer.Length, this.Engine.Encoding );
      }
    }

    /// <summary>
    /// Traces the command, writes it as Engine.Encoding bytes followed by CRLF, and returns the
    /// number of bytes written. For example, "NOOP" in a single-byte encoding is 6 bytes. m_lock is
    /// held across the write so concurrent commands cannot interleave on the wire. Only commands
    /// starting with exactly "PASS " are masked in the trace. CommandSent is raised after the lock
    /// is released.
    /// </summary>
    public int SendString( string command )
    {
      try
      {
        int sent = 0;

        lock( m_lock )
        {
          if( command.StartsWith( "PASS " ) )
          {
            this.Engine.Tracing.WriteLine( "> PASS *****" );
          }
          else
          {
            this.Engine.Tracing.WriteLine( "> " + command );
          }

          // Opening the stream here may perform the SSL handshake while m_lock is held.
          Stream stream = this.CommandChannelStream;

          if( stream == null )
            throw new FtpInvalidStateException( "The FtpCommandChannel is not connected." );

          byte[] buffer = this.Engine.Encoding.GetBytes( command + "\r\n" );

          stream.Write( buffer, 0, buffer.Length );
          sent = buffer.Length;
        }

        // Raised only after every byte has been written, outside the lock, so handlers may send
        // further commands.
        this.OnCommandSent( command );

        return sent;
      }
      catch( FtpException exception )
      {
        this.Engine.Tracing.WriteLine( "Error sending command: " + exception.Message );
        throw;
      }
      catch( SocketException exception )
      {
        this.Engine.Tracing.WriteLine( "Error sending command: " + exception.Message );
        throw new FtpIOException( "An I/O error occurred while sending a command.", exception );
      }
      catch( CryptographicException exception )
      {
        this.Engine.Tracing.WriteLine( "Error sending command: " + exception.Message );
        throw new FtpSslException( "An SSL error occurred while sending a command.", exception );
      }
      catch( AuthenticationException exception )
      {
        this.Engine.Tracing.WriteLine( "Error sending command: " + exception.Message );
        throw new FtpSslException( "An SSL error occurred while sending a command: unable to authenticate with the server.", exception );
      }
      catch( Exception exception )
      {
        this.Engine.Tracing.WriteLine( "Error sending command: " + exception.Message );
        throw new FtpInternalException( "An unexpected error occurred while sending a command.", exception );
      }
    }

    /// <summary>
    /// Writes raw bytes to the command stream under m_lock and maps errors the same way as
    /// SendString, but it neither traces the data nor raises CommandSent.
    /// </summary>
    public int SendBytes( byte[] buffer )
    {
      try
      {
        lock( m_lock )
        {
          Stream stream = this.CommandChannelStream;

          if( stream == null )
            throw new FtpInvalidStateException( "The FtpCommandChannel is not connected." );

          stream.Write( buffer, 0, buffer.Length );

          return buffer.Length;
        }
      }
      catch( FtpException )
      {
        throw;
      }
      catch( SocketException exception )
      {
        throw new FtpIOException( "An I/O error occurred while sending a command.", exception );
      }
      catch( Exception exception )
      {
        throw new FtpInternalException( "An unexpected error occurred while sending a command.", exception );
      }
    }

    /// <summary>
    /// Registers a ConnectionMonitorClient on the shared receive operation, so the next completed
    /// read reports whether the server closed the connection. No IAsyncResult is returned: the
    /// client variable stays null in monitor mode.
    /// </summary>
    public void MonitorConnectionState()
    {
      this.BeginReceiveReply( null, true );
    }

    public IAsyncResult BeginReceiveReply()
    {
      return this.BeginReceiveReply( null );
    }

    public IAsyncResult BeginReceiveReply( IReceiveReplyArbiter arbiter )
    {
      return this.BeginReceiveReply( arbiter, false );
    }

    /// <summary>
    /// Joins the one shared ReceiveReplyOperation, creating it if none is running. A new operation
    /// takes over the queued replies and the partial reply, so those channel fields are cleared. A
    /// normal caller becomes a ReceiveReplyClient with an arbiter, the neutral one by default; a
    /// monitor caller becomes a ConnectionMonitorClient. ReadOperationCompleted(null) then runs
    /// synchronously. It hands out replies that were already queued, and it starts a socket read
    /// only if something is still waiting and no read is in flight.
    /// </summary>
    private IAsyncResult BeginReceiveReply( IReceiveReplyArbiter arbiter, bool monitorOnly )
    {
      ReceiveReplyOperation operation;
      ReceiveReplyClient client = null;
      ConnectionMonitorClient connectionMonitor = null;

      if( ( arbiter == null ) && !monitorOnly )
        arbiter = FtpCommandChannel.ReceiveReplyArbiterNeutral;

      lock( m_lock )
      {
        if( m_receiveReplyOperation == null )
        {
          m_receiveReplyOperation = new ReceiveReplyOperation( this, m_queuedReplies, m_incompleteReply );
          m_queuedReplies.Clear();
          m_incompleteReply = null;
        }

        operation = m_receiveReplyOperation;

        if( !monitorOnly )
        {
          client = new ReceiveReplyClient( operation, arbiter );
          operation.AddClient( client );
        }
        else
        {
          connectionMonitor = new ConnectionMonitorClient( operation );
          operation.AddMonitor( connectionMonitor );
        }
      }

      try
      {
        // When a read is already pending from an earlier caller, this call only retries the
        // hand-out with the replies already collected and does not start a second read.
        operation.ReadOperationCompleted( null );

        return client;
      }
      catch( Exception exception )
      {
        throw new FtpInternalException( "An unexpected error occurred while connecting to the FTP server.", exception );
      }
    }

    /// <summary>
    /// Blocks with no timeout until the client completes, and disposes it in both outcomes. A
    /// stored exception is wrapped in an FtpException that keeps the original as InnerException. If
    /// the operation ended without giving this client a reply, for example because a zero-byte read
    /// made ReadOperationCompleted disconnect, Reply is null and this returns null.
    /// </summary>
    public FtpReply EndReceiveReply( IAsyncResult asyncResult )
    {
      ReceiveReplyClient client = asyncResult as ReceiveReplyClient;

      if( client == null )
        throw new ArgumentException( "Invalid IAsyncResult object provided." );

      if( !client.IsCompleted )
        client.AsyncWaitHandle.WaitOne();

      if( client.Exception != null )
      {
        Exception exception = client.Exception;

        client.Dispose();

        throw new FtpException( "A " + exception.GetType().FullName + " occurred while receiving a reply. Please see and report the value of the InnerException property, which contains the actual exception and stack trace.", exception );
      }

      FtpReply reply = client.Reply;

      client.Dispose();

      return reply;
    }

    /// <summary>
    /// Does not block: a client that is still pending reports false, and only a completed client
    /// with a stored exception reports true.
    /// </summary>
    public bool CheckReceiveReplyError( IAsyncResult asyncResult )
    {
      ReceiveReplyClient client = asyncResult as ReceiveReplyClient;

      if( client == null )
        throw new ArgumentException( "Invalid IAsyncResult object provided." );

      bool hasError = client.IsCompleted;

      if( hasError )
        hasError = ( client.Exception != null );

      return hasError;
    }

    /// <summary>
    /// Collects lines into one reply, continuing m_incompleteReply if one is set, until the reply's
    /// Type is no longer Incomplete. Any lines after that are gathered into a new
    /// m_incompleteReply. A reply that is still incomplete is stored back as m_incompleteReply; it
    /// throws if leftover lines already occupy that field.
    /// </summary>
    private FtpReply ProcessReceivedState( AsyncReceiveState state )
    {
      string line = null;
      FtpReply reply = m_incompleteReply;

      m_incompleteReply = null;

      if( reply == null )
        reply = new FtpReply();

      while( ( line = state.ReadLine() ) != null )
      {
        this.Engine.Tracing.WriteLine( "< " + line );
        reply.AddLine( line );

        if( reply.Type != FtpReplyType.Incomplete )
          break;
      }

      while( ( line = state.ReadLine() ) != null )
      {
        if( m_incompleteReply == null )
          m_incompleteReply = new FtpReply();

        m_incompleteReply.AddLine( line );
      }

      if( reply.Type != FtpReplyType.Incomplete )
      {
        this.OnReplyReceived( reply );
      }
      else
      {
        if( m_incompleteReply != null )
          throw new FtpInternalException( "An unexpected exception occurred while reading the reply." );

        m_incompleteReply = reply;
      }

      return reply;
    }

    /// <summary>
    /// Drains every complete line from state into incompleteReply, creating it when needed. Each
    /// reply whose Type leaves Incomplete moves into the result list. A reply still missing lines
    /// stays in the ref parameter, so it survives to the next read. Null is returned when no reply
    /// finished, which tells ReadOperationCompleted to read again. Only lines up to the end of the
    /// first finished reply are traced, and ReplyReceived fires only for that first reply.
    /// </summary>
    private ICollection<FtpReply> ProcessReceivedState( AsyncReceiveState state, ref FtpReply incompleteReply )
    {
      string line = null;
      List<FtpReply> replies = null;

      while( ( line = state.ReadLine() ) != null )
      {
        if( replies == null )
          this.Engine.Tracing.WriteLine( "< " + line );

        if( incompleteReply == null )
          incompleteReply = new FtpReply();

        incompleteReply.AddLine( line );

        if( incompleteReply.Type != FtpReplyType.Incomplete )
        {
          if( replies == null )
            replies = new List<FtpReply>();

          replies.Add( incompleteReply );
          incompleteReply = null;
        }
      }

      if( ( replies != null ) && ( replies.Count > 0 ) )
      {
        FtpReply firstReply = replies[ 0 ];

        if( firstReply.Type != FtpReplyType.Incomplete )
          this.OnReplyReceived( firstReply );
      }

      return replies;
    }

    /// <summary>
    /// Only stores the settings; they take effect on the next access to CommandChannelStream, which
    /// negotiates SSL with hostName as the target. Passing None is rejected;
    /// ChangeCommandChannelSecurityProtocol is the path that turns command-channel SSL off.
    /// </summary>
    public void ChangeSecurityOptions( SslProtocols enabledSslProtocols, string hostName, VerificationFlags verificationFlags, Certificate clientCertificate )
    {
      if( enabledSslProtocols == SslProtocols.None )
        throw new FtpInternalException( "SSL cannot be disabled once it is enabled." );

      m_enabledCommandChannelProtocols = enabledSslProtocols;
      m_hostName = hostName;
      m_verificationFlags = verificationFlags;
      m_clientCertificate = clientCertificate;
    }

    /// <summary>
    /// Changes the command-channel protocols. When turning SSL off on an SslStream, it closes that
    /// stream, which also closes the inner NetworkStream but not the socket. It then clears both
    /// cached streams, so the next CommandChannelStream access builds a fresh plain NetworkStream
    /// over the same socket. Any other combination only updates the field, and a non-None value
    /// takes effect on the next stream access.
    /// </summary>
    public void ChangeCommandChannelSecurityProtocol( SslProtocols enabledSslProtocols )
    {
      m_enabledCommandChannelProtocols = enabledSslProtocols;

      Socket socket = null;
      Stream stream = null;

      lock( m_lock )
      {
        socket = m_socket;
        stream = m_commandChannelStream;
      }

      if( socket == null )
        throw new FtpInternalException( "An error occurred while changing the security protocol for the command channel: the inner socket is null." );

      if( ( enabledSslProtocols == SslProtocols.None ) && ( stream != null ) && ( stream is SslStream ) )
      {
        stream.Close();
        stream = null;

        lock( m_lock )
        {
          m_commandChannelStream = null;
          m_socketNetworkStream = null;
        }

        // Bytes already buffered on the socket are read and discarded. For example, with 12 bytes
        // available, one Receive of a 12-byte array drops them before plain-text traffic resumes.
        if( socket.Available > 0 )
        {
          byte[] pendingData = new byte[ socket.Available ];

          socket.Receive( pendingData );
        }
      }
    }

    /// <summary>
    /// Clear forces the data-channel protocols to None whatever was passed, and Private rejects
    /// None. Any other protection value stores enabledSslProtocols unchanged.
    /// </summary>
    public void ChangeDataChannelSecurityProtocol( DataChannelProtection dataChannelProtection, SslProtocols enabledSslProtocols )
    {
      switch( dataChannelProtection )
      {
        case DataChannelProtection.Clear:
          if( enabledSslProtocols != SslProtocols.None )
            enabledSslProtocols = SslProtocols.None;
          break;

        case DataChannelProtection.Private:
          if( enabledSslProtocols == SslProtocols.None )
            throw new FtpException( "Cannot change the data channel protection to Private and specify None as SslProtocols." );
          break;
      }

      m_enabledDataChannelProtocols = enabledSslProtocols;
    }

    public void EnableDataChannelSecurity( bool enabled )
    {
      if( enabled )
      {
        // The data channel reuses exactly the protocols currently enabled on the command channel.
        m_enabledDataChannelProtocols = m_enabledCommandChannelProtocols;
        return;
      }

      m_enabledDataChannelProtocols = SslProtocols.None;
    }

    /// <summary>
    /// Sends NOOP and ignores every failure, including failures while disposing the command, so a
    /// keep-alive never throws to its caller.
    /// </summary>
    public void KeepAlive()
    {
      NoopFtpCommand command = new NoopFtpCommand();

      try
      {
        command.Execute( this );
      }
      catch( Exception )
      {
      }
      finally
      {
        try
        {
          command.Dispose();
        }
        catch( Exception )
        {
        }
      }
    }

    public void AttachFtpCommand( BaseFtpCommand command )
    {
      lock( m_lock )
      {
        m_pendingCommands.Add( command );
      }
    }

    public void DetachFtpCommand( BaseFtpCommand command )
    {
      lock( m_lock )
      {
        m_pendingCommands.Remove( command );
      }
    }

    /// <summary>
    /// The list is copied under the lock and aborted outside it, so an Abort that calls
    /// DetachFtpCommand does not change the list being iterated.
    /// </summary>
    public void AbortFtpCommands()
    {
      List<BaseFtpCommand> commands;

      lock( m_lock )
      {
        commands = new List<BaseFtpCommand>( m_pendingCommands );
      }

      foreach( BaseFtpCommand command in commands )
      {
        command.Abort();
      }
    }

    public event EventHandler Disconnected;

    protected virtual void OnDisconnected()
    {
      // The handler is copied to a local so that an unsubscribe between the null check and the
      // call cannot cause a null invocation; the other On methods follow the same pattern.
      EventHandler handler = this.Disconnected;

      if( handler != null )
        handler( this, EventArgs.Empty );
    }

    public event CommandSentEventHandler CommandSent;

    protected virtual void OnCommandSent( string command )
    {
      CommandSentEventHandler handler = this.CommandSent;

      if( handler != null )
        handler( this, new CommandSentEventArgs( command ) );
    }

    public event ReplyReceivedEventHandler ReplyReceived;

    protected virtual void OnReplyReceived( FtpReply reply )
    {
      ReplyReceivedEventHandler handler = this.ReplyReceived;

      if( handler != null )
        handler( this, new ReplyReceivedEventArgs( reply ) );
    }

    public event CertificateReceivedEventHandler CertificateReceived;

    /// <summary>
    /// Records the server certificate, then accepts at once if the handshake reported no policy
    /// errors, without raising CertificateReceived. Otherwise it raises the event with the current
    /// verification flags and the combined status. Accept returns true, Reject returns false, and
    /// VerifyAgain stores the handler's flags and raises the event again. Any other action leaves
    /// the switch and ends in an FtpSslException.
    /// </summary>
    private bool OnServerCertificateValidationCallback( object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors )
    {
      m_serverCertificate = new Certificate( certificate );

      CertificateReceivedEventHandler handler = this.CertificateReceived;
      bool verifyAgain = false;

      do
      {
        verifyAgain = false;

        if( sslPolicyErrors == SslPolicyErrors.None )
          return true;

        X509ChainStatusFlags status = X509ChainStatusFlags.NoError;

        foreach( X509ChainStatus chainStatus in chain.ChainStatus )
        {
          // All chain elements' status bits are OR-ed into one mask. For example, one element
          // reporting UntrustedRoot and another NotTimeValid yields both bits set.
          status |= chainStatus.Status;
        }

        // A host name mismatch has no chain status bit, so it is reported as NoCNMatch.
        if( ( sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch ) != 0 )
          status |= ( X509ChainStatusFlags )VerificationStatus.NoCNMatch;

        CertificateReceivedEventArgs args = new CertificateReceivedEventArgs( m_serverCertificate, m_verificationFlags, ( VerificationStatus )status );

        if( handler != null )
          handler( this, args );

        switch( args.Action )
        {
          case VerificationAction.VerifyAgain:
            m_verificationFlags = args.Flags;
            verifyAgain = true;
            break;

          case VerificationAction.Accept:
            return true;

          case VerificationAction.Reject:
            return false;
        }
      }
      while( verifyAgain );

      throw new FtpSslException( "An error occurred while verifying the client certificate." );
    }

    /// <summary>
    /// Without a CertificateRequired handler this returns null. With one, the handler sees the
    /// current client certificate and may replace it; its choice is stored and returned for the
    /// handshake.
    /// </summary>
    private X509Certificate OnLocalCertificateSelectionCallback( object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers )
    {
      CertificateRequiredEventHandler handler = this.CertificateRequired;

      if( handler != null )
      {
        CertificateRequiredEventArgs args = new CertificateRequiredEventArgs( m_clientCertificate );

        handler( this, args );

        m_clientCertificate = args.Certificate;

        return m_clientCertificate;
      }

      return null;
    }

    public event CertificateRequiredEventHandler CertificateRequired;

    private void AsyncConnectBackgroundWorker_DoWork( object sender, DoWorkEventArgs e )
    {
      ConnectState state = e.Argument as ConnectState;

      if( state == null )
        throw new FtpInternalException( "An unexpected exception occurred while connecting to the FTP server." );

      // Runs on the worker thread and stores Connect's result in e.Result.
      e.Result = this.Connect( state.LocalAddress, state.RemoteAddress );
    }

    /// <summary>
    /// Takes the pending async result out under m_lock, then completes it with the worker's error
    /// or its result. If Complete itself throws, a second Complete call passes on that exception.
    /// The worker is disposed and cleared in every case.
    /// </summary>
    private void AsyncConnectBackgroundWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
    {
      FtpAsyncResult asyncResult;

      lock( m_lock )
      {
        asyncResult = m_asyncConnectResult;
        m_asyncConnectResult = null;
      }

      try
      {
        Exception error = e.Error;
        object result = null;

        if( error == null )
          result = e.Result;

        if( asyncResult != null )
          asyncResult.Complete( error, result );
      }
      catch( Exception exception )
      {
        if( asyncResult != null )
          asyncResult.Complete( exception, null );
      }
      finally
      {
        lock( m_lock )
        {
          if( m_asyncConnectBackgroundWorker != null )
            m_asyncConnectBackgroundWorker.Dispose();

          m_asyncConnectBackgroundWorker = null;
        }
      }
    }

    /// <summary>
    /// Lazily created shared instance. The arbiter classes hold no state, so one instance serves
    /// every client; the two properties below work the same way.
    /// </summary>
    public static IReceiveReplyArbiter ReceiveReplyArbiterNeutral
    {
      get
      {
        if( m_gNeutralReplyArbiter == null )
          m_gNeutralReplyArbiter = new NeutralReplyArbiter();

        return m_gNeutralReplyArbiter;
      }
    }

    public static IReceiveReplyArbiter ReceiveReplyArbiterFirstReply
    {
      get
      {
        if( m_gFirstReplyArbiter == null )
          m_gFirstReplyArbiter = new FirstReplyArbiter();

        return m_gFirstReplyArbiter;
      }
    }

    public static IReceiveReplyArbiter ReceiveReplyArbiterLastReply
    {
      get
      {
        if( m_gLastReplyArbiter == null )
          m_gLastReplyArbiter = new LastReplyArbiter();

        return m_gLastReplyArbiter;
      }
    }

    private FtpEngine m_engine;
    private FtpDataFormat m_dataFormat;
    private ProxyClient m_proxy;
    private Socket m_socket;
    private NetworkStream m_socketNetworkStream;
    private Stream m_commandChannelStream;
    private IPEndPoint m_cachedServerAddress;
    /// <summary>
    /// True only while Disconnect is closing the streams and socket. Connect and
    /// ReadOperationCompleted check it.
    /// </summary>
    private bool m_disconnecting;
    /// <summary>
    /// A reply whose final line has not arrived yet, handed from one receive operation to the next.
    /// </summary>
    private FtpReply m_incompleteReply;
    private BackgroundWorkerWrapper m_asyncConnectBackgroundWorker;
    private FtpAsyncResult m_asyncConnectResult;
    /// <summary>
    /// The single receive operation in progress, or null. OperationCompleted sets it back to null,
    /// so the next BeginReceiveReply starts a fresh one.
    /// </summary>
    private ReceiveReplyOperation m_receiveReplyOperation;
    private Queue<FtpReply> m_queuedReplies;
    private SslProtocols m_enabledCommandChannelProtocols;
    private SslProtocols m_enabledDataChannelProtocols;
    private VerificationFlags m_verificationFlags;
    private Certificate m_clientCertificate;
    private Certificate m_serverCertificate;
    private static NeutralReplyArbiter m_gNeutralReplyArbiter;
    private static FirstReplyArbiter m_gFirstReplyArbiter;
    private static LastReplyArbiter m_gLastReplyArbiter;
    private List<BaseFtpCommand> m_pendingCommands = new List<BaseFtpCommand>();
    private object m_lock = new object();
    private string m_hostName = string.Empty;

    /// <summary>
    /// Holds a fixed 4096-byte buffer that each socket read fills, plus a text cache. Each read's
    /// bytes are decoded and appended to the cache, and ReadLine consumes lines from its front.
    /// </summary>
    private class AsyncReceiveState
    {
      public AsyncReceiveState()
      {
      }

      public byte[] Buffer
      {
        [System.Diagnostics.DebuggerStepThrough]
        get
        {
          return m_buffer;
        }
      }

      /// <summary>
      /// Decodes the first count bytes of the shared buffer, using UTF-8 when no encoding is given.
      /// A zero count is rejected because ReadOperationCompleted treats a zero-byte read as a
      /// closed connection and never passes it here.
      /// </summary>
      public void AddBuffer( int count, Encoding encoding )
      {
        if( count == 0 )
          throw new FtpInternalException( "Cannot add empty buffer." );

        if( count > m_buffer.Length )
          throw new FtpInternalException( "Byte count out of range." );

        if( encoding == null )
          encoding = Encoding.UTF8;

        m_cache.Append( encoding.GetString( m_buffer, 0, count ) );
      }

      public void AddStartingBuffer( byte[] buffer, int length, Encoding encoding )
      {
        if( buffer == null )
          throw new ArgumentNullException( "buffer" );

        if( length > buffer.Length )
          throw new FtpInternalException( "Byte count out of range." );

        if( encoding == null )
          encoding = Encoding.UTF8;

        m_cache.Append( encoding.GetString( buffer, 0, length ) );
      }

      /// <summary>
      /// Returns text up to the first CR and removes it, together with a following LF if present,
      /// from the cache. If the cache holds no CR, it returns null and leaves partial text for the
      /// next read. For example, "220 Ready\r\n331" returns "220 Ready" and leaves "331". With "230
      /// OK\r", the line is returned, 7 characters are removed, and the LF that arrives next is
      /// trimmed from the following line.
      /// </summary>
      public string ReadLine()
      {
        string currentData = m_cache.ToString();
        int delimiterIndex = currentData.IndexOf( '\r' );

        if( delimiterIndex == -1 )
          return null;

        try
        {
          // A CR that ended the previous read leaves its LF at the start of this line.
          return currentData.Substring( 0, delimiterIndex ).TrimStart( '\n' );
        }
        finally
        {
          // The finally runs after the return value is computed, so the cache is trimmed only once
          // the line has been taken.
          if( ( currentData.Length > delimiterIndex + 1 ) && ( currentData[ delimiterIndex + 1 ] == '\n' ) )
            delimiterIndex++;

          m_cache.Remove( 0, delimiterIndex + 1 );
        }
      }

      private byte[] m_buffer = new byte[ 4096 ];
      private StringBuilder m_cache = new StringBuilder();
    }

    private class ConnectState
    {
      public ConnectState( IPEndPoint localAddress, IPEndPoint remoteAddress )
      {
        m_localAddress = localAddress;
        m_remoteAddress = remoteAddress;
      }

      public IPEndPoint LocalAddress
      {
        get
        {
          return m_localAddress;
        }
      }

      public IPEndPoint RemoteAddress
      {
        get
        {
          return m_remoteAddress;
        }
      }

      private IPEndPoint m_localAddress;
      private IPEndPoint m_remoteAddress;
    }

    /// <summary>
    /// ClaimReply returns an index into replies for the client at clientIndex among clientCount
    /// waiting clients, or a negative value to decline. ReadOperationCompleted clamps an index past
    /// the end to the last reply.
    /// </summary>
    public interface IReceiveReplyArbiter
    {
      int ClaimReply( IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel );
    }

    private class NeutralReplyArbiter : IReceiveReplyArbiter
    {
      #region IReceiveReplyArbiter Members

      public int ClaimReply( IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel )
      {
        // Always declines, so a client with this arbiter is served only in the in-order pass that
        // follows the arbiter pass.
        return -1;
      }

      #endregion
    }

    private class FirstReplyArbiter : IReceiveReplyArbiter
    {
      #region IReceiveReplyArbiter Members

      public int ClaimReply( IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel )
      {
        // Always claims the oldest pending reply.
        return 0;
      }

      #endregion
    }

    private class LastReplyArbiter : IReceiveReplyArbiter
    {
      #region IReceiveReplyArbiter Members

      public int ClaimReply( IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel )
      {
        // Claims index clientCount-1 only when there are at least as many replies as waiting
        // clients. For example, with 3 clients and 2 replies it declines; with 3 clients and 3
        // replies it takes index 2. clientCount shrinks as earlier clients claim theirs.
        int claimedReplyIndex = -1;

        if( replies.Count >= clientCount )
        {
          claimedReplyIndex = clientCount - 1;
        }

        return claimedReplyIndex;
      }

      #endregion
    }

    /// <summary>
    /// The shared read loop behind BeginReceiveReply. It owns the receive buffer, the partial
    /// reply, the replies collected so far, and the lists of waiting clients and monitors. When it
    /// finishes, it hands leftover state back to the channel. Its lists are changed under the
    /// channel's m_lock.
    /// </summary>
    private class ReceiveReplyOperation : Xceed.Utils.Threading.AsyncOperation
    {
      public ReceiveReplyOperation( FtpCommandChannel commandChannel, Queue<FtpReply> queuedReplies, FtpReply incompleteReply )
        : base( false )
      {
        if( commandChannel == null )
          throw new ArgumentNullException( "commandChannel" );

        this.CommandChannel = commandChannel;
        this.IncompleteReply = incompleteReply;
        this.ReceiveState = new AsyncReceiveState();
        this.Clients = new List<ReceiveReplyClient>( 2 );
        this.Replies = new List<FtpReply>( 2 );
        this.ConnectionMonitors = new List<ConnectionMonitorClient>( 2 );

        if( queuedReplies != null )
          this.Replies.AddRange( queuedReplies );
      }

      protected override void Dispose( bool manualDispose )
      {
        if( !m_disposed )
        {
          if( manualDispose )
          {
            // The lists are emptied only on manual dispose; every reference is then set to null in
            // both cases.
            if( this.Replies != null )
              this.Replies.Clear();

            if( this.Clients != null )
              this.Clients.Clear();

            if( this.ConnectionMonitors != null )
              this.ConnectionMonitors.Clear();
          }

          this.CommandChannel = null;
          this.Stream = null;
          this.ReadOperation = null;
          this.IncompleteReply = null;
          this.Exception = null;
          this.Clients = null;
          this.Replies = null;
          this.ReceiveState = null;
          this.ConnectionMonitors = null;
        }

        base.Dispose( manualDispose );
      }

      public int AddClient( FtpCommandChannel.ReceiveReplyClient client )
      {
        int count;

        lock( this.CommandChannel.m_lock )
        {
          if( client != null )
            this.Clients.Add( client );

          count = this.Clients.Count;
        }

        return count;
      }

      public int RemoveClient( FtpCommandChannel.ReceiveReplyClient client )
      {
        int count;

        lock( this.CommandChannel.m_lock )
        {
          if( client != null )
            this.Clients.Remove( client );

          count = this.Clients.Count;
        }

        return count;
      }

      public int AddMonitor( FtpCommandChannel.ConnectionMonitorClient client )
      {
        int count;

        lock( this.CommandChannel.m_lock )
        {
          if( client != null )
            this.ConnectionMonitors.Add( client );

          count = this.ConnectionMonitors.Count;
        }

        return count;
      }

      public int RemoveMonitor( FtpCommandChannel.ConnectionMonitorClient client )
      {
        int count;

        lock( this.CommandChannel.m_lock )
        {
          if( client != null )
            this.ConnectionMonitors.Remove( client );

          count = this.ConnectionMonitors.Count;
        }

        return count;
      }

      /// <summary>
      /// Called with null for a synchronous start or resume, and as the BeginRead callback with the
      /// read's result. It ends the read, completes monitors, turns data into replies, hands
      /// replies to clients, and either finishes the operation or issues another read. All of this
      /// runs under m_lock; the nested locks below succeed because Monitor locks are reentrant.
      /// </summary>
      public void ReadOperationCompleted( IAsyncResult asyncResult )
      {
        try
        {
          lock( this.CommandChannel.m_lock )
          {
            // A disconnect in progress completes the operation at once. Waiting clients then get
            // neither a reply nor an exception.
            if( this.CommandChannel.m_disconnecting )
            {
              this.OperationCompleted( asyncResult == null );
              return;
            }

            // Fetched once, on the first synchronous entry; this may perform the SSL handshake.
            if( ( asyncResult == null ) && ( this.Stream == null ) )
              this.Stream = this.CommandChannel.CommandChannelStream;

            int received = 0;
            int connectionMonitorCount = 0;

            if( asyncResult != null )
            {
              // EndRead returns 0 when the server has closed the connection.
              received = this.Stream.EndRead( asyncResult );

              this.ReadOperation = null;

              List<FtpCommandChannel.ConnectionMonitorClient> connectionMonitors = null;

              lock( this.CommandChannel.m_lock )
              {
                connectionMonitorCount = this.ConnectionMonitors.Count;
                if( connectionMonitorCount > 0 )
                {
                  connectionMonitors = new List<FtpCommandChannel.ConnectionMonitorClient>( this.ConnectionMonitors );
                  this.ConnectionMonitors.Clear();
                }
              }

              // Monitors are one-shot: every completed read, with or without data, completes and
              // removes all of them. Disconnected is true only when the read returned zero bytes.
              for( int monitorIndex = 0; monitorIndex < connectionMonitorCount; monitorIndex++ )
              {
                FtpCommandChannel.ConnectionMonitorClient connectionMonitor = connectionMonitors[ monitorIndex ];

                connectionMonitor.Disconnected = ( received == 0 );
                connectionMonitor.OperationCompleted();
              }//for monitorIndex

              connectionMonitors = null;
              connectionMonitorCount = 0;
            }

            if( ( received > 0 ) || ( asyncResult == null ) )
            {
              if( asyncResult != null )
              {
                this.ReceiveState.AddBuffer( received, this.CommandChannel.Engine.Encoding );
                ICollection<FtpReply> replies = this.CommandChannel.ProcessReceivedState( this.ReceiveState, ref this.IncompleteReply );

                // No reply has finished yet. A new read is started, and because ReadOperation is
                // then non-null, the hand-out below is skipped.
                if( replies == null )
                {
                  this.ReadOperation = this.Stream.BeginRead( this.ReceiveState.Buffer, 0, this.ReceiveState.Buffer.Length, this.ReadOperationCompleted, null );
                }
                else
                {
                  this.Replies.AddRange( replies );
                }
              }//if( asyncResult != null )

              // The hand-out runs on a synchronous entry, even while an earlier read is still
              // pending, or after a read produced at least one finished reply.
              if( ( asyncResult == null ) || ( this.ReadOperation == null ) )
              {
                int clientCount;
                int replyCount = this.Replies.Count;
                bool completed = false;

                //claim the most appropriate reply for each client

                List<ReceiveReplyClient> clients = null;

                lock( this.CommandChannel.m_lock )
                {
                  clientCount = this.Clients.Count;

                  // The arbiter pass runs only when more than one client is waiting; a single
                  // client goes straight to the in-order pass.
                  if( ( clientCount > 0 ) && ( replyCount > 0 ) )
                  {
                    if( clientCount > 1 )
                    {
                      clients = new List<ReceiveReplyClient>( this.Clients );
                      this.Clients.Clear();
                    }
                  }
                }

                if( clients != null )
                {
                  int clientIndex = 0;

                  // For example, take replies [A, B], client 0 using FirstReplyArbiter and client
                  // 1 the neutral one. Client 0 claims index 0 and gets A. The neutral client then
                  // sits at index 0, declines, and the loop ends. The in-order pass below gives it
                  // B.
                  while( ( replyCount > 0 ) && ( clientIndex < clientCount ) )
                  {
                    ReceiveReplyClient client = (ReceiveReplyClient)clients[ clientIndex ];
                    int replyIndex = client.Arbiter.ClaimReply( this.Replies, clientIndex, clientCount, this.CommandChannel );
                    if( replyIndex >= 0 )
                    {
                      if( replyIndex >= replyCount )
                        replyIndex = replyCount - 1;

                      clients.RemoveAt( clientIndex );
                      clientCount--;
                      client.Reply = this.Replies[ replyIndex ];
                      this.Replies.RemoveAt( replyIndex );
                      replyCount--;
                      client.OperationCompleted();
                    }
                    else
                    {
                      clientIndex++;
                    }
                  }//while

                  lock( this.CommandChannel.m_lock )
                  {
                    // Clients that declined are put back at the front, ahead of any added
                    // meanwhile, so waiting order is kept.
                    this.Clients.InsertRange( 0, clients );
                  }

                  clients = null;
                }//if( clients != null )

                //claim the remaining replies in sequential order

                lock( this.CommandChannel.m_lock )
                {
                  clientCount = this.Clients.Count;

                  // The in-order pass is all-or-nothing: it runs only when every waiting client
                  // can get a reply. With 2 clients and 1 reply, nobody is served and the reply
                  // waits for the next read.
                  if( ( clientCount > 0 ) && ( replyCount >= clientCount ) )
                  {
                    clients = new List<ReceiveReplyClient>( this.Clients );
                    this.Clients.Clear();
                  }
                }

                if( clients != null )
                {
                  int clientIndex = 0;
                  int replyIndex = 0;

                  while( clientIndex < clientCount )
                  {
                    ReceiveReplyClient client = (ReceiveReplyClient)clients[ clientIndex ];

                    client.Reply = this.Replies[ replyIndex ];
                    this.Replies.RemoveAt( replyIndex );
                    replyCount--;
                    client.OperationCompleted();
                    clientIndex++;
                  }//while

                  clients = null;
                }//if( clients != null )


                lock( this.CommandChannel.m_lock )
                {
                  clientCount = this.Clients.Count;
                  connectionMonitorCount = this.ConnectionMonitors.Count;

                  // Nothing is waiting any more, so the operation finishes. lockCommandChannel is
                  // false because m_lock is already held here.
                  if( ( clientCount <= 0 ) && ( connectionMonitorCount <= 0 ) )
                  {
                    completed = true;
                    this.OperationCompleted( asyncResult == null, false );
                  }
                }

                // if the operation has not completed, initiate a
                // new asynchronous operation in order to receive further replies

                if( !completed && ( this.ReadOperation == null ) )
                  this.ReadOperation = this.Stream.BeginRead( this.ReceiveState.Buffer, 0, this.ReceiveState.Buffer.Length, this.ReadOperationCompleted, null );
              }
            }
            else
            {
              // A zero-byte read means the server closed the connection. Disconnect takes m_lock
              // reentrantly, and the clients still waiting are then completed without a reply.
              this.CommandChannel.Disconnect();
              this.OperationCompleted( asyncResult == null );
            }
          }
        }
        catch( Exception exception )
        {
          // The exception is passed to every waiting client by OperationCompleted, and
          // EndReceiveReply rethrows it wrapped in an FtpException.
          this.Exception = exception;
          this.OperationCompleted( asyncResult == null );
        }
      }

      public void OperationCompleted( bool synchronous )
      {
        // Takes m_lock itself; callers that already hold it use the two-argument overload with
        // false.
        this.OperationCompleted( synchronous, true );
      }

      /// <summary>
      /// Allows to get out of a lock statement before marking the operation completed
      /// </summary>
      public void OperationCompleted( bool synchronous, bool lockCommandChannel )
      {
        // Unclaimed replies are queued on the channel in arrival order, and the partial reply is
        // handed back. m_receiveReplyOperation is cleared so the next BeginReceiveReply creates a
        // new operation seeded with them. Clients and monitors still registered are then completed
        // with this operation's Exception, which may be null. A synchronous finish only sets
        // CompletedSynchronously and does not call the base OperationCompleted.
        if( lockCommandChannel )
          Monitor.Enter( this.CommandChannel.m_lock );

        try
        {
          //queue unclaimed replies and reduce lock time

          int replyCount = this.Replies.Count;
          int i = -1;
          while( ++i < replyCount )
          {
            this.CommandChannel.m_queuedReplies.Enqueue( this.Replies[ i ] );
          }
          this.Replies.Clear();
          this.CommandChannel.m_incompleteReply = this.IncompleteReply;
          this.CommandChannel.m_receiveReplyOperation = null;
        }
        finally
        {
          if( lockCommandChannel )
            Monitor.Exit( this.CommandChannel.m_lock );
        }

        int clientCount = this.Clients.Count;
        int clientIndex = -1;
        while( ++clientIndex < clientCount )
        {
          ReceiveReplyClient client = this.Clients[ clientIndex ];

          client.Exception = this.Exception;
          client.OperationCompleted();
        }
        this.Clients.Clear();

        int connectionMonitorCount = this.ConnectionMonitors.Count;
        int connectionMonitorIndex = -1;
        while( ++connectionMonitorIndex < connectionMonitorCount )
        {
          ConnectionMonitorClient connectionMonitor = this.ConnectionMonitors[ connectionMonitorIndex ];

          connectionMonitor.Exception = this.Exception;
          connectionMonitor.OperationCompleted();
        }

        if( synchronous )
        {
          this.CompletedSynchronously = true;
          return;
        }

        this.OperationCompleted();
      }

      public override void OperationCompleted()
      {
        base.OperationCompleted();
      }

      public FtpCommandChannel CommandChannel;
      public Stream Stream;
      public IAsyncResult ReadOperation;
      public FtpReply IncompleteReply;
      public Exception Exception;
      protected List<ReceiveReplyClient> Clients;
      protected List<FtpReply> Replies;
      protected AsyncReceiveState ReceiveState;
      protected List<ConnectionMonitorClient> ConnectionMonitors;
    }

    /// <summary>
    /// The IAsyncResult returned by BeginReceiveReply. Reply or Exception is filled in before
    /// OperationCompleted signals it, and EndReceiveReply reads them and then disposes it.
    /// </summary>
    private class ReceiveReplyClient : EventAsyncOperation
    {
      public ReceiveReplyClient( ReceiveReplyOperation operation, FtpCommandChannel.IReceiveReplyArbiter arbiter )
        : base( false, true )
      {
        if( operation == null )
          throw new ArgumentNullException( "operation" );

        if( arbiter == null )
          throw new ArgumentNullException( "arbiter" );

        this.ReceiveReplyOperation = operation;
        this.Arbiter = arbiter;
      }

      protected override void Dispose( bool manualDispose )
      {
        if( !m_disposed )
        {
          this.ReceiveReplyOperation = null;
          this.Exception = null;
          this.Reply = null;
        }

        base.Dispose( manualDispose );
      }

      public ReceiveReplyOperation ReceiveReplyOperation;
      public FtpCommandChannel.IReceiveReplyArbiter Arbiter;
      public Exception Exception;
      public FtpReply Reply;
    }

    private class ConnectionMonitorClient : Xceed.Utils.Threading.AsyncOperation
    {
      public ConnectionMonitorClient( ReceiveReplyOperation operation )
        : base( false )
      {
        if( operation == null )
          throw new ArgumentNullException( "operation" );

        this.ReceiveReplyOperation = operation;
      }

      protected override void Dispose( bool manualDispose )
      {
        if( !m_disposed )
        {
          this.ReceiveReplyOperation = null;
          this.Exception = null;
        }

        base.Dispose( manualDispose );
      }

      public ReceiveReplyOperation ReceiveReplyOperation;
      public Exception Exception;
      /// <summary>
      /// Set to true when the read that completed this monitor returned zero bytes.
      /// </summary>
      public bool Disconnected;
    }
  }
}
