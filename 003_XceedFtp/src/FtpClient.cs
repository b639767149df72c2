using System;
using Xceed.Ftp.Engine;

namespace Xceed.Ftp
{
	/// <summary>
	/// Client facade over the engine. Every public operation follows one pattern: SetState to a
	/// busy state, which returns the channel to use; run one command or sequence on that channel;
	/// then ResetState back to Connected. A second operation started before the first resets is
	/// rejected by SetState.
	/// </summary>
	public class FtpClient : Xceed.Ftp.Engine.IProvideFtpCommands
	{
		#region constructors and destructors

		/// <summary>
		/// The four built-in parsers are added in this fixed order and marked as defaults, so
		/// user-added parsers can be told apart from them in ListingParsers.
		/// </summary>
		public FtpClient()
		{
			// Initialize default parsers.
			m_parsers.Add( new FtpDosListingParser() { IsDefaultParser = true } );
			m_parsers.Add( new FtpUnixListingParser() { IsDefaultParser = true } );
			m_parsers.Add( new FtpAS400ListingParser() { IsDefaultParser = true } );
			m_parsers.Add( new FtpVmsListingParser() { IsDefaultParser = true } );
		}

		#endregion constructors and destructors

		#region public static properties

		/// <summary>
		/// Gets or sets the size of the data transfer buffer.
		/// </summary>
		public static int DataTransferBufferSize
		{
			// This is static, so one value is shared by every FtpClient in the process. Changing
			// it affects all clients, not just this one.
			get { return m_dataTransferBufferSize; }
			set { m_dataTransferBufferSize = value; }
		}

		#endregion public static properties

		#region public properties

		/// <summary>
		/// Gets or sets the connection keep alive interval in seconds. Set interval to 0 to disable sending NOOP commands to keep the connection alive.
		/// </summary>
		public int KeepAliveInterval
		{
			// Reported in whole seconds. The cast truncates, so 1.9 seconds reads back as 1.
			get
			{
				return (int)( m_engine.KeepAliveInterval.TotalSeconds );
			}
			set
			{
				// Whole seconds only. For example, 90 becomes a TimeSpan of 1 minute 30 seconds. A
				// value of 0 gives TimeSpan.Zero, which KeepAlive treats as disabled.
				m_engine.KeepAliveInterval = new TimeSpan( 0, 0, value );
			}
		}

		/// <summary>
		/// Send NOOP.
		/// </summary>
		private void KeepAlive()
		{
			// Use a copy of the reference to the command channel since we don't want
			// a preemptive change in the m_currentChannel to create any problem.
			FtpCommandChannel channel = this.CommandChannel;
			// With no channel there is nothing to keep alive, so nothing is sent and the timestamp
			// is not touched.
			if( channel != null )
			{
				System.DateTime now = DateTime.Now;
				// Elapsed time since the last NOOP this client sent. m_lastKeepAlive starts at
				// construction time, so the first NOOP can go out no earlier than one interval
				// after the client was created.
				TimeSpan nowSpan = now.Subtract( m_lastKeepAlive );
				// A NOOP goes out only when enabled and at least one full interval has passed.
				// With a 30 s interval and reads every second, one NOOP is sent roughly every 30
				// reads, not on every read.
				if( ( channel.Engine.KeepAliveInterval != System.TimeSpan.Zero )
					&& ( nowSpan >= channel.Engine.KeepAliveInterval ) )
				{
					// The timestamp is updated before sending. If the send throws, the next
					// attempt still waits a full interval instead of retrying on every chunk.
					m_lastKeepAlive = now;
					channel.KeepAlive();
				}
			}
		}

		/// <summary>
		/// Gets or sets if the client uses passive connections.
		/// </summary>
		public bool PassiveTransfer
		{
			get { return m_passiveTransfer; }
			set { m_passiveTransfer = value; }
		}

		/// <summary>
		/// Only consulted by ValidateFxpPassiveServer, which the short FxpCopy overload uses. There
		/// it takes priority over PassiveTransfer on both clients.
		/// </summary>
		[System.Obsolete( "Provide the passive FXP server as parameter of the FtpClient.FxpCopy() method instead" )]
		public bool FxpPassiveTransfer
		{
			get { return m_fxpPassiveTransfer; }
			set { m_fxpPassiveTransfer = value; }
		}

		/// <summary>
		/// Gets or sets the type of data the client is transfering.
		/// </summary>
		public RepresentationType RepresentationType
		{
			get { return m_representationType; }
			set
			{
				// Enum.IsDefined rejects values cast from arbitrary integers, so only named
				// RepresentationType members are stored.
				if( !Enum.IsDefined( typeof( RepresentationType ), value ) )
					throw new ArgumentException( "RepresentationType" );

				m_representationType = value;
			}
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether or not to send an STOU command before sending files
		/// to the server. The server will use this to allocate enough space to store the file and will
		/// return an error if not enough space is available.
		/// </summary>
		public bool PreAllocateStorage
		{
			// Read when building each upload. ALLO is only added when the local size is known and
			// greater than zero.
			get { return m_preAllocateStorage; }
			set { m_preAllocateStorage = value; }
		}

		/// <summary>
		/// Gets the FtpDataListParserList.
		/// </summary>
		public FtpListingParserList ListingParsers
		{
			// The same list object is handed to listing, recursive-delete and multi-file receive
			// sequences. Changes to it apply to the next such operation.
			get { return m_parsers; }
		}

		/// <summary>
		/// Gets or sets the TraceWriter used to log the FTP operations.
		/// </summary>
		public System.IO.TextWriter TraceWriter
		{
			get { return m_engine.Tracing.Writer; }
			set { m_engine.Tracing.Writer = value; }
		}

		#endregion public properties

		#region internal properties

		/// <summary>
		/// Gets the FtpClientState.
		/// </summary>
		public FtpClientState State
		{
			get
			{
				// The lock pairs with SetState, ResetState and ForceState, so a reader never sees
				// a state that is halfway through changing.
				lock( m_lock )
				{
					return m_state;
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether or not the client is connected.
		/// </summary>
		public bool Connected
		{
			get
			{
				lock( m_lock )
				{
					// Connected and Busy are tested as bit flags, so a busy state can also carry
					// the Connected bit.
					return ( m_state & FtpClientState.Connected ) == FtpClientState.Connected;
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether or not the client is busy.
		/// </summary>
		public bool Busy
		{
			get
			{
				lock( m_lock )
				{
					return ( m_state & FtpClientState.Busy ) == FtpClientState.Busy;
				}
			}
		}

		#endregion internal properties

		#region internal methods

		/// <summary>
		/// Moves the client into a busy state and returns the channel the operation must use.
		/// Rules: newState must carry the Busy flag. From NotConnected, only Connecting is allowed,
		/// and it lazily creates the channel. From any other state, Connecting is refused, and any
		/// busy state other than Disconnecting is refused while already busy. Disconnecting is
		/// allowed to interrupt a busy operation.
		/// </summary>
		internal virtual FtpCommandChannel SetState( FtpClientState newState )
		{
			// Leaving a busy state goes through ResetState or ForceState, which also handle
			// channel release. This method only enters busy states.
			if( ( newState & FtpClientState.Busy ) != FtpClientState.Busy )
				throw new FtpInternalException( "Cannot set the state to a non-busy state. Use ResetState." );

			FtpClientState oldState = FtpClientState.NotConnected;
			FtpCommandChannel channel = null;

			lock( m_lock )
			{
				// Connecting is the only way out of NotConnected. Every other operation fails here
				// with FtpInvalidStateException before any command is built.
				if( m_state == FtpClientState.NotConnected )
				{
					if( newState != FtpClientState.Connecting )
						throw new FtpInvalidStateException( "Cannot perform the requested operation because the FTP client is not yet connected to an FTP server." );

					channel = GetSafeCommandChannel();
				}
				else
				{
					if( newState == FtpClientState.Connecting )
						throw new FtpInvalidStateException( "Cannot perform the requested operation because the FTP client is already connected to an FTP server." );

					// Busy is read under m_lock, which is already held here. Monitor locks are
					// reentrant, so this does not deadlock.
					if( ( Busy ) && ( newState != FtpClientState.Disconnecting ) )
						throw new FtpInvalidStateException( "Cannot perform the requested operation because the FTP client is already processing a command." );

					channel = m_commandChannel;
				}

				// oldState is captured inside the lock so the StateChanged event reports the exact
				// transition that happened.
				oldState = m_state;
				m_state = newState;
			}

			// The event is raised outside the lock. A handler that reads State, or one marshalled
			// to another thread, cannot deadlock on m_lock.
			OnStateChanged( oldState, newState );

			return channel;
		}

		/// <summary>
		/// Ends a busy state that SetState started. Nothing happens unless the channel is still the
		/// current one and the state is still originalState. A disconnect or ForceState in between
		/// makes this call a no-op, and then no event is raised.
		/// </summary>
		internal virtual void ResetState( FtpCommandChannel commandChannel, FtpClientState originalState )
		{
			if( commandChannel == null )
				throw new ArgumentNullException( "commandChannel" );

			FtpClientState newState = FtpClientState.NotConnected;

			lock( m_lock )
			{
				if( ( commandChannel == m_commandChannel ) &&
					( m_state == originalState ) )
				{
					// Finishing a Disconnect drops the channel and host name, so the next Connect
					// builds a fresh channel through GetSafeCommandChannel.
					if( m_state == FtpClientState.Disconnecting )
					{
						// We're disconnecting. So res-et everything to be able to reconnect later !
						m_state = FtpClientState.NotConnected;

						ReleaseCommandChannel();
						m_hostName = string.Empty;
					}
					else
					{
						// Every other busy state returns to Connected, including Connecting after
						// a successful connect.
						m_state = FtpClientState.Connected;

						// Use the command channel to monitor the connection state.
						commandChannel.MonitorConnectionState();
					}

					// Taken inside the lock so the event reports the state that was actually set.
					newState = m_state;
				}
				else
					originalState = FtpClientState.NotConnected;
			}

			// Fire the StateChanged event.
			if( originalState != FtpClientState.NotConnected )
				OnStateChanged( originalState, newState );
		}

		/// <summary>
		/// Unconditionally returns to NotConnected for the given channel. It is used when Connect
		/// fails and when the channel reports a disconnect. If the channel is no longer current,
		/// for example after a reconnect, nothing changes and no event is raised.
		/// </summary>
		internal virtual void ForceState( FtpCommandChannel commandChannel, FtpClientState newState )
		{
			if( commandChannel == null )
				throw new ArgumentNullException( "commandChannel" );

			// Only NotConnected can be forced. Any other value is treated as an internal error.
			if( newState != FtpClientState.NotConnected )
				throw new FtpInternalException( "Cannot force any other state than NotConnected." );

			FtpClientState oldState = FtpClientState.NotConnected;

			lock( m_lock )
			{
				if( commandChannel == m_commandChannel )
				{
					// oldState stays NotConnected when the channel did not match. That is what
					// suppresses the event below.
					oldState = m_state;
					m_state = newState;

					ReleaseCommandChannel();
					m_hostName = string.Empty;
				}
			}

			// Fire the StateChanged event.
			if( oldState != FtpClientState.NotConnected )
				OnStateChanged( oldState, newState );
		}

		/// <summary>
		/// Hook used by Abort, which runs without SetState. The base class has no per-call state
		/// and returns null.
		/// </summary>
		internal virtual object InitStateless()
		{
			return null;
		}

		/// <summary>
		/// Counterpart of InitStateless. Always called from Abort's finally block with the value
		/// InitStateless returned.
		/// </summary>
		internal virtual void FinishStateless( object state )
		{
		}
		#endregion internal methods

		#region public fields

		/// <summary>
		/// Gets the server ip address and port.
		/// </summary>
		public System.Net.IPEndPoint ServerAddress
		{
			get
			{
				System.Net.IPEndPoint result = null;

				lock( m_lock )
				{
					// Null while no channel exists, that is before Connect or after a disconnect
					// has released the channel.
					if( m_commandChannel != null )
						result = m_commandChannel.CachedServerAddress;
				}

				return result;
			}
		}

		public string HostName
		{
			get
			{
				return m_hostName;
			}
		}

		/// <summary>
		/// Gets or set a boolean controlling whether or not to send a TYPE command just before
		/// transfering files.
		/// </summary>
		public bool SendTypeCommand
		{
			get { return m_sendTypeCommand; }
			set { m_sendTypeCommand = value; }
		}

		/// <summary>
		/// Gets or sets the timeout, in seconds, that the client will use when waiting
		/// for a response from the server. A value of 0 indicates that the client will
		/// not timeout. A negative value will raise an exception. This is compatible with
		/// TcpClient.ReceiveTimeout and TcpClient.SendTimeout.
		/// </summary>
		public int Timeout
		{
			get
			{
				return (int)( m_engine.DefaultTimeout.TotalSeconds );
			}
			set
			{
				if( value < 0 )
					Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "Timeout", value, "The timeout value cannot be less than zero." );

				m_engine.DefaultTimeout = new TimeSpan( 0, 0, value );
			}
		}

		/// <summary>
		/// Gets or sets the local ip address used by the client to connect to the server.
		/// Used in cases where the client has more than one network interface. This is only
		/// used if the client is not currently connected.
		/// </summary>
		public System.Net.IPEndPoint LocalAddress
		{
			get
			{
				System.Net.IPEndPoint localAddress = null;

				lock( m_lock )
				{
					if( m_commandChannel != null )
						localAddress = m_commandChannel.LocalAddress;
				}

				// Falls back to the configured engine address when there is no channel, or when
				// the channel reports none.
				return ( localAddress != null ? localAddress : m_engine.LocalAddress );
			}
			set
			{
				// Stored on the engine. Only a channel created afterwards uses it, which matches
				// the "not currently connected" note above.
				m_engine.LocalAddress = value;
			}
		}

		/// <summary>
		/// Gets or sets the local ip address used by the client to when opening a data channel with the server.
		/// Used in cases where the client has more than one network interface. This is only
		/// used if the client is not currently connected.
		/// </summary>
		public System.Net.IPEndPoint LocalDataAddress
		{
			get { return m_engine.LocalDataAddress; }
			set { m_engine.LocalDataAddress = value; }
		}

		/// <summary>
		/// Gets or sets the character that separate file/folders in FTP network path.
		/// Specify zero to disable folder separator replacement.
		/// Default value is '/' since most FTP servers are using this character as folder separator.
		/// Only standard ASCII chars are permitted.
		/// </summary>
		public char ServerFolderSeparator
		{
			get { return m_serverFolderSeparator; }
			set
			{
				// Accepts zero or printable ASCII from space (32) through 127. For example, a tab
				// (9) or 'é' (233) throws.
				if( ( value != 0 )
					&& ( ( value < ' ' ) || ( value > (char)127 ) ) )
					throw new ArgumentException( "Only standard ASCII chars are permitted, or zero to disable folder separator replacement.", "ServerFolderSeparator" );

				m_serverFolderSeparator = value;
			}
		}

		/// <summary>
		/// Converts server-style separators to the local one for paths returned to the caller. With
		/// the default '/' on Windows, "pub/docs" becomes "pub\docs".
		/// </summary>
		internal string ServerToLocal( string path )
		{
			// Zero means replacement is disabled, and the path is returned unchanged.
			if( m_serverFolderSeparator == (char)0 )
				return path;
			return path.Replace( m_serverFolderSeparator, System.IO.Path.DirectorySeparatorChar );
		}

		/// <summary>
		/// Converts local separators to the server separator before a path is sent. On Windows with
		/// '/', "pub\docs\a.txt" becomes "pub/docs/a.txt". Bare file names pass through unchanged.
		/// </summary>
		internal string LocalToServer( string path )
		{
			if( m_serverFolderSeparator == (char)0 )
				return path;
			return path.Replace( System.IO.Path.DirectorySeparatorChar, m_serverFolderSeparator );
		}


		/// <summary>
		/// Gets or sets the encoding used for commands and for data transfer.
		/// </summary>
		public System.Text.Encoding Encoding
		{
			get
			{
				return m_engine.Encoding;
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException( "Encoding" );

				m_engine.Encoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the proxy client to use.
		/// </summary>
		public ProxyClient Proxy
		{
			get
			{
				return m_proxy;
			}
			set
			{
				// Checked and assigned under one lock, so a concurrent Connect cannot start
				// between the check and the assignment. Connect reads m_proxy after SetState.
				lock( m_lock )
				{
					if( State != FtpClientState.NotConnected )
						throw new FtpInvalidStateException( "The active proxy can only be changed when the FtpClient is not connected." );

					m_proxy = value;
				}
			}
		}

		/// <summary>
		/// Gets the kind of transfer the client is currently doing.
		/// </summary>
		public TransferMode TransferMode
		{
			get
			{
				return m_transferMode;
			}
		}

		/// <summary>
		/// Gets or sets the object used to marshal the event handler calls issued as
		/// a result of an FTP operation. For example, a Window Form will use this to
		/// make sure the events are handled on its client thread, avoiding cross-thread
		/// operations and having to use Invokes.
		/// </summary>
		public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
		{
			get
			{
				return m_synchronizingObject;
			}
			set
			{
				m_synchronizingObject = value;
			}
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether or not to send the IP/TCP telnet synch signal
		/// when aborting a transfer. This should be set to false is some firewalls do not allow
		/// this INET control command.
		/// </summary>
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

		public bool UseRemoteAddress
		{
			get
			{
				if( m_engine == null )
					throw new FtpInternalException( "Ftp engine is null." );

				return m_engine.UseRemoteAddress;
			}
			set
			{
				m_engine.UseRemoteAddress = value;
			}
		}


		/// <summary>
		/// Gets the ListingMethod.
		/// </summary>
		public ListingMethod ListingMethod
		{
			get
			{
				return m_currentListingMethod;
			}
			protected set
			{
				if( ( value != ListingMethod.Standard )
					&& ( value != ListingMethod.MachineFormat ) )
					throw new ArgumentException( "Unsupported current listing value" );

				// Automatic is never stored. ChangeListingMethod resolves it to Standard or
				// MachineFormat first.
				m_currentListingMethod = value;
			}
		}

		/// <summary>
		/// Gets the FtpDataChannelProtection.
		/// </summary>
		public DataChannelProtection DataChannelProtection
		{
			get
			{
				return m_currentDataChannelprotection;
			}
			protected set
			{
				// The parameter name in the exception is "dataProtection", matching Authenticate's
				// parameter rather than this property.
				if( !Enum.IsDefined( typeof( DataChannelProtection ), value ) )
					throw new ArgumentException( "Invalid enumeration value.", "dataProtection" );

				m_currentDataChannelprotection = value;
			}
		}

		public SecurityOptions ActiveSecurityOptions
		{
			get
			{
				// None when there is no channel, or when the command stream is not an SslStream,
				// that is a plain-text session.
				if( m_commandChannel == null )
					return SecurityOptions.None;

				System.Net.Security.SslStream stream = m_commandChannel.CommandChannelStream as System.Net.Security.SslStream;

				if( stream == null )
					return SecurityOptions.None;

				// Each call builds a new snapshot from the live SslStream. Values reflect the
				// negotiated session at the time of the call.
				return new SecurityOptions(
					stream.SslProtocol.ToAuthenticationMethod(),
					stream.CipherAlgorithm,
					stream.CipherStrength,
					stream.HashAlgorithm,
					stream.HashStrength,
					stream.KeyExchangeAlgorithm,
					stream.KeyExchangeStrength );
			}
		}
		#endregion public properties

		#region public Connect methods

		/// <summary>
		/// Common synchronous execution. Begin starts the command, OnWaitingForAsyncOperation pumps
		/// UI messages only when a SynchronizingObject is set, and End blocks and rethrows any
		/// command failure.
		/// </summary>
		private void DoExecuteCommand( FtpCommandChannel commandChannel, BaseFtpCommand command )
		{
			IAsyncResult result = command.BeginExecute( commandChannel, null, null );
			OnWaitingForAsyncOperation( result );
			command.EndExecute( result );
		}

		private void DoConnect( FtpCommandChannel commandChannel, ConnectFtpCommand command )
		{
			// Host name is recorded before connecting so Authenticate can pass it to the TLS
			// handshake. It is cleared again by ResetState after a disconnect, or by ForceState.
			m_hostName = command.HostName;
			DoExecuteCommand( commandChannel, command );
		}

		/// <summary>
		/// Connects to an FTP server.  Port 21 is used by default.
		/// </summary>
		/// <param name="hostName">The host name of the server to connect to. It may be a hostname (ftp.somwehere.com for example), an ip address, or a ipv6 address.</param>
		public void Connect( string hostName )
		{
			// Arguments are checked before SetState, so an invalid call never changes the client
			// state.
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );

			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				// With a proxy set, the proxy variant of the connect command is used and the same
				// host name is passed through it.
				using( ConnectFtpCommand command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, hostName ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, hostName, m_proxy ) )
				{
					DoConnect( commandChannel, command );
				}
				// Connecting becomes Connected here, and the channel starts monitoring for server
				// disconnects.
				ResetState( commandChannel, FtpClientState.Connecting );
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				// Any failure, including a state-machine exception from ResetState, goes through
				// ForceState above. That drops the channel so a later Connect starts from
				// NotConnected.
				throw;
			}
		}

		/// <summary>
		/// Connects to an FTP server using FTPS (Ssl/Tls).  Port 990 is used by default.
		/// </summary>
		/// <param name="hostName">The host name of the server to connect to. It may be a hostname (ftp.somwehere.com for example), an ip address, or a ipv6 address.</param>
		/// <param name="authenticationMethod"></param>
		/// <param name="verificationFlags"></param>
		/// <param name="clientCertificate"></param>
		public void Connect( string hostName, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate )
		{
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );

			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );

			// Only the SslAuto and Tls bits may be set. None (0) passes both checks and falls back
			// to a plain connection.
			if( ( authenticationMethod & ~( AuthenticationMethod.SslAuto | AuthenticationMethod.Tls ) ) != 0 )
				throw new ArgumentException( "Invalid enumeration value.", "authenticationMethod" );

			// SslAuto and Tls are mutually exclusive. Setting both throws before any state change.
			if( ( ( authenticationMethod & AuthenticationMethod.SslAuto ) != 0 )
				 && ( ( authenticationMethod & AuthenticationMethod.Tls ) != 0 ) )
				throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "authenticationMethod" );

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				ConnectFtpCommand command = null;
				if( authenticationMethod == AuthenticationMethod.None )// Same as Connect
				    command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, hostName ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, hostName, m_proxy );
				else
				{
					command = ( m_proxy == null )
								? new ConnectSslFtpCommand( m_engine.LocalAddress, hostName, authenticationMethod, verificationFlags, clientCertificate )
								: new ConnectSslProxyFtpCommand( m_engine.LocalAddress, hostName, authenticationMethod, verificationFlags, clientCertificate, m_proxy );
				}

				using( command )
				{
					DoConnect( commandChannel, command );
				}

				// Must come before the two calls below. Each of them runs its own SetState and
				// would throw while the client is still in Connecting.
				ResetState( commandChannel, FtpClientState.Connecting );
				// Send IMMEDIATELY the HandShake negotiation and the configure the data channel authentication method with a buffer of zero byte

				if( authenticationMethod != AuthenticationMethod.None )
				{
					// Protected buffer size negotiation must come first, then data channel
					// protection is set to Private with the same protocol family. If either fails,
					// the catch below drops the whole connection, not just the encryption.
					ChangeProtectedBufferSize( new ProtectedBufferSizeFtpCommand() );
					ChangeDataChannelProtection( DataChannelProtection.Private, authenticationMethod.ToSslProtocols() );
				}
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				throw;
			}
		}

		/// <summary>
		/// Connects to an FTP server.
		/// </summary>
		/// <param name="hostName">The host name of the server to connect to. It may be a hostname (ftp.somwehere.com for example), an ip address, or a ipv6 address.</param>
		/// <param name="port">Port number.</param>
		public void Connect( string hostName, int port )
		{
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );

			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );

			// Port 0 passes this check. What the connect command does with 0 is up to that
			// command.
			if( ( port < 0 ) || ( port > 65535 ) )
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The port is out of range." );

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				using( ConnectFtpCommand command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, hostName, port ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, hostName, port, m_proxy ) )
				{
					DoConnect( commandChannel, command );
				}
				ResetState( commandChannel, FtpClientState.Connecting );
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				throw;
			}
		}

		/// <summary>
		/// Connects to an FTP server using FTPS (Ssl/Tls).  Port 990 is used by default.
		/// </summary>
		/// <param name="hostName">The host name of the server to connect to. It may be a hostname (ftp.somwehere.com for example), an ip address, or a ipv6 address.</param>
		/// <param name="port">Port number.</param>
		/// <param name="authenticationMethod"></param>
		/// <param name="verificationFlags"></param>
		/// <param name="clientCertificate"></param>
		public void Connect( string hostName, int port, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate )
		{
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );

			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );

			if( ( port < 0 ) || ( port > 65535 ) )
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The port is out of range." );

			if( ( authenticationMethod & ~( AuthenticationMethod.SslAuto | AuthenticationMethod.Tls ) ) != 0 )
				throw new ArgumentException( "Invalid enumeration value.", "authenticationMethod" );

			if( ( ( authenticationMethod & AuthenticationMethod.SslAuto ) != 0 )
				 && ( ( authenticationMethod & AuthenticationMethod.Tls ) != 0 ) )
				throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "authenticationMethod" );

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				ConnectFtpCommand command = null;
				if( authenticationMethod == AuthenticationMethod.None )// Same as Connect
					command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, hostName, port ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, hostName, port, m_proxy );
				else
				{
					command = ( m_proxy == null )
								? new ConnectSslFtpCommand( m_engine.LocalAddress, hostName, port, authenticationMethod, verificationFlags, clientCertificate )
								: new ConnectSslProxyFtpCommand( m_engine.LocalAddress, hostName, port, authenticationMethod, verificationFlags, clientCertificate, m_proxy );
				}

				using( command )
				{
					DoConnect( commandChannel, command );
				}

				// Same order as the other secured overload: leave Connecting first, then negotiate
				// the buffer size, then set data channel protection.
				ResetState( commandChannel, FtpClientState.Connecting );

				// Send IMMEDIATELY the HandShake negotiation and the configure the data channel authentication method with a buffer of zero byte
				if( authenticationMethod != AuthenticationMethod.None )
				{
					ChangeProtectedBufferSize( new ProtectedBufferSizeFtpCommand() );
					ChangeDataChannelProtection( DataChannelProtection.Private, authenticationMethod.ToSslProtocols() );
				}
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				throw;
			}
		}

		/// <summary>
		/// Connects to an FTP server.
		/// </summary>
		/// <param name="serverAddress">The server Ip address and port.</param>
		public void Connect( System.Net.IPEndPoint serverAddress )
		{
			if( serverAddress == null )
				throw new ArgumentNullException( "serverAddress" );

			// Writes into the caller's IPEndPoint. The caller's object keeps port 21 after the
			// call.
			if( serverAddress.Port == 0 )
				serverAddress.Port = 21;

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				using( ConnectFtpCommand command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, serverAddress ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, serverAddress, m_proxy ) )
				{
					DoConnect( commandChannel, command );
				}
				ResetState( commandChannel, FtpClientState.Connecting );
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				throw;
			}
		}

		/// <summary>
		/// Connects to an FTP server using FTPS (Ssl/Tls).
		/// </summary>
		/// <param name="serverAddress">The server Ip address and port.</param>
		/// <param name="authenticationMethod"></param>
		/// <param name="verificationFlags"></param>
		/// <param name="clientCertificate"></param>
		public void Connect( System.Net.IPEndPoint serverAddress, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate )
		{
			if( serverAddress == null )
				throw new ArgumentNullException( "serverAddress" );

			// Default port depends on the mode: 21 for plain, 990 for implicit SSL/TLS. Like the
			// overload above, it modifies the caller's object.
			if( serverAddress.Port == 0 )
			{
				if( authenticationMethod == AuthenticationMethod.None )
					serverAddress.Port = 21;
				else
					serverAddress.Port = 990;
			}

			// Get the current command channel and change the state to actively connecting.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Connecting );

			try
			{
				ConnectFtpCommand command = null;
				if( authenticationMethod == AuthenticationMethod.None )// Same as Connect
					command = ( m_proxy == null ) ? new ConnectFtpCommand( m_engine.LocalAddress, serverAddress ) : new ConnectProxyFtpCommand( m_engine.LocalAddress, serverAddress, m_proxy );
				else
				{
					command = ( m_proxy == null ) ?
								new ConnectSslFtpCommand( m_engine.LocalAddress, serverAddress, authenticationMethod, verificationFlags, clientCertificate ) :
								new ConnectSslProxyFtpCommand( m_engine.LocalAddress, serverAddress, authenticationMethod, verificationFlags, clientCertificate, m_proxy );
				}

				using( command )
				{
					DoConnect( commandChannel, command );
				}

				ResetState( commandChannel, FtpClientState.Connecting );


				// Send IMMEDIATELY the HandShake negotiation and the configure the data channel authentication method with a buffer of zero byte
				if( authenticationMethod != AuthenticationMethod.None )
				{
					ChangeProtectedBufferSize( new ProtectedBufferSizeFtpCommand() );
					ChangeDataChannelProtection( DataChannelProtection.Private, authenticationMethod.ToSslProtocols() );
				}
			}
			catch
			{
				// Revert back to the disconnected state and clean up.
				ForceState( commandChannel, FtpClientState.NotConnected );
				throw;
			}
		}

		/// <summary>
		/// Runs the auth handshake, the protected buffer size command and the protection command as
		/// one sequence. DataChannelProtection is updated only after the whole sequence succeeds,
		/// so a failure leaves the previous value in place.
		/// </summary>
		private void DoAuthenticate( FtpCommandChannel commandChannel, AuthenticationFtpCommand authCommand, DataChannelProtectionFtpCommand protCommand )
		{
			using( var authSequence = new SslAuthenticationFtpCommandSequence( authCommand, new ProtectedBufferSizeFtpCommand(), protCommand ) )
			{
				DoExecuteCommand( commandChannel, authSequence );
				// protCommand may be null, in which case the current protection value is kept.
				if( protCommand != null )
					this.DataChannelProtection = protCommand.Protection;
			}
		}
		public void Authenticate( AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataProtection )
		{
			if( ( authenticationMethod & ~( AuthenticationMethod.SslAuto | AuthenticationMethod.Tls ) ) != 0 )
				throw new ArgumentException( "Invalid enumeration value.", "authenticationMethod" );

			if( ( ( authenticationMethod & AuthenticationMethod.SslAuto ) != 0 )
				 && ( ( authenticationMethod & AuthenticationMethod.Tls ) != 0 ) )
				throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "authenticationMethod" );

			if( !Enum.IsDefined( typeof( DataChannelProtection ), dataProtection ) )
				throw new ArgumentException( "Invalid enumeration value.", "dataProtection" );

			// Get the current command channel and change the state to actively authenticating.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Authenticating );

			try
			{
				// HostName comes from the last Connect, so this must run on a connected client.
				// SetState above already guarantees that.
				AuthenticationFtpCommand authCommand = new AuthenticationFtpCommand( this.HostName, authenticationMethod, verificationFlags, clientCertificate );
				DataChannelProtectionFtpCommand protCommand = new DataChannelProtectionFtpCommand( dataProtection, authenticationMethod.ToSslProtocols() );
				DoAuthenticate( commandChannel, authCommand, protCommand );
			}
			finally
			{
				// Unlike Connect, a failed authentication only returns to Connected and keeps the
				// channel open.
				ResetState( commandChannel, FtpClientState.Authenticating );
			}
		}

		public void Authenticate( AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate )
		{
			// Defaults to Clear protection, which leaves the data channel unencrypted while the
			// command channel is secured.
			Authenticate( authenticationMethod, verificationFlags, clientCertificate, DataChannelProtection.Clear );
		}

		private void DoLogin( FtpCommandChannel commandChannel, UserFtpCommand userCommand, PasswordFtpCommand passwordCommand, AccountFtpCommand accountCommand )
		{
			using( LoginFtpCommandSequence sequence = new LoginFtpCommandSequence( userCommand, passwordCommand, accountCommand ) )
			{
				DoExecuteCommand( commandChannel, sequence );
			}
		}

		/// <summary>
		/// Logs an anonymous user into the FTP server using the default account.
		/// </summary>
		public void Login()
		{
			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.LoggingIn );

			try
			{
				// The parameterless User and Password commands are the anonymous defaults. A null
				// account means no ACCT command is sent.
				DoLogin( commandChannel,
					new UserFtpCommand(),
					new PasswordFtpCommand(),
					null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.LoggingIn );
			}
		}

		/// <summary>
		/// Logs the user into the FTP server using the specified credentials and with the default account.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		public void Login( string userName, string password )
		{
			if( userName == null )
				throw new ArgumentNullException( "userName" );

			if( password == null )
				throw new ArgumentNullException( "password" );

			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.LoggingIn );

			try
			{
				DoLogin( commandChannel,
					new UserFtpCommand( userName ),
					new PasswordFtpCommand( password ),
					null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.LoggingIn );
			}
		}

		/// <summary>
		/// Logs the user into the FTP server using the specified credentials and account.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="accountName">The account name.</param>
		public void Login( string userName, string password, string accountName )
		{
			if( userName == null )
				throw new ArgumentNullException( "userName" );

			if( password == null )
				throw new ArgumentNullException( "password" );

			if( accountName == null )
				throw new ArgumentNullException( "accountName" );

			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.LoggingIn );

			try
			{
				DoLogin( commandChannel,
					new UserFtpCommand( userName ),
					new PasswordFtpCommand( password ),
					new AccountFtpCommand( accountName ) );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.LoggingIn );
			}
		}
		#endregion public Connect methods

		#region public ChangeUser methods

		/// <summary>
		/// Changes the data transfer mode.
		/// </summary>
		/// <param name="transferMode">The new data transfer mode.</param>
		public void ChangeTransferMode( TransferMode transferMode )
		{
			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingTransferMode );

			try
			{
				using( TransferModeFtpCommand command = new TransferModeFtpCommand( transferMode ) )
				{
					DoExecuteCommand( commandChannel, command );
					// The stored mode is updated only after the server accepted the command. A
					// failure keeps the previous TransferMode, which FxpCopy compares across
					// clients.
					m_transferMode = transferMode;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingTransferMode );
			}
		}

		private void DoChangeUser( FtpCommandChannel commandChannel, UserFtpCommand userCommand, PasswordFtpCommand passwordCommand, AccountFtpCommand accountCommand )
		{
			// REIN is always sent first so the server forgets the previous login before the new
			// USER/PASS (and optional ACCT).
			using( ChangeUserFtpCommandSequence sequence = new ChangeUserFtpCommandSequence( new ReinitFtpCommand(), userCommand, passwordCommand, accountCommand ) )
			{
				DoExecuteCommand( commandChannel, sequence );
			}
		}

		/// <summary>
		/// Changes user as anonymous with default account.
		/// </summary>
		public void ChangeUser()
		{
			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingUser );

			try
			{
				DoChangeUser( commandChannel,
					new UserFtpCommand(),
					new PasswordFtpCommand(),
					null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingUser );
			}
		}


		/// <summary>
		/// Changes user with default account.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		public void ChangeUser( string userName, string password )
		{
			if( userName == null )
				throw new ArgumentNullException( "userName" );

			if( password == null )
				throw new ArgumentNullException( "password" );

			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingUser );

			try
			{
				DoChangeUser( commandChannel,
					new UserFtpCommand( userName ),
					new PasswordFtpCommand( password ),
					null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingUser );
			}
		}

		/// <summary>
		/// Changes the user with the specified credentials and account.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="accountName">The account name.</param>
		public void ChangeUser( string userName, string password, string accountName )
		{
			if( userName == null )
				throw new ArgumentNullException( "userName" );

			if( password == null )
				throw new ArgumentNullException( "password" );

			if( accountName == null )
				throw new ArgumentNullException( "accountName" );

			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingUser );

			try
			{
				DoChangeUser( commandChannel,
					new UserFtpCommand( userName ),
					new PasswordFtpCommand( password ),
					new AccountFtpCommand( accountName ) );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingUser );
			}
		}

		/// <summary>
		/// Disconnects the client from the server.
		/// </summary>
		public void Disconnect()
		{
			// Allowed even while another operation is busy. SetState lets Disconnecting interrupt
			// a busy state.
			FtpCommandChannel commandChannel = SetState( FtpClientState.Disconnecting );

			// The telnet interrupt option is passed through so QUIT can break out of a transfer in
			// progress.
			QuitFtpCommand command = new QuitFtpCommand( SendTelnetInterruptSignal );
			try
			{
				using( command )
				{
					IAsyncResult result = command.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					command.EndExecute( result );
				}
			}
			catch( System.Exception )
			{
				// Dispose the command
				command.Dispose();
			}
			finally
			{
				// Always runs, even when QUIT fails. Any QUIT error is swallowed above, so
				// Disconnect never throws from the command itself. The channel's Disconnected
				// event then drives ForceState through OnDisconnected.
				commandChannel.Disconnect();
			}
		}
		#endregion public ChangeUser methods

		#region public ContentManagement methods

		private string DoGetCurrentFolder( FtpCommandChannel commandChannel, CurrentFolderFtpCommand command )
		{
			using( command )
			{
				DoExecuteCommand( commandChannel, command );
				return command.CurrentFolder;
			}
		}
		/// <summary>
		/// Gets the current server working folder.
		/// </summary>
		/// <returns>The current working folder on the server.</returns>
		public string GetCurrentFolder()
		{
			// Get the current command channel and change the state to actively getting the current folder.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingCurrentFolder );

			try
			{
				using( CurrentFolderFtpCommand command = new CurrentFolderFtpCommand() )
				{
					// The server path is converted to local separators before it is returned. With
					// '/' on Windows, "/pub/docs" becomes "\pub\docs".
					return ServerToLocal( DoGetCurrentFolder( commandChannel, command ) );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingCurrentFolder );
			}
		}

		/// <summary>
		/// Changes the current folder to the requested one.
		/// </summary>
		/// <param name="folder">The new working folder.</param>
		public void ChangeCurrentFolder( string folder )
		{
			// Empty folder names are not rejected here, unlike CreateFolder and DeleteFolder.
			if( folder == null )
				throw new ArgumentNullException( "folder" );

			// Get the current command channel and change the state to actively changing the current folder.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingCurrentFolder );

			try
			{
				using( ChangeFolderFtpCommand command = new ChangeFolderFtpCommand( LocalToServer( folder ) ) )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingCurrentFolder );
			}
		}

		/// <summary>
		/// Changes the way the data channel is encrypted.
		/// </summary>
		/// <param name="dataChannelProtection">The new data channel protection level.</param>
		/// <param name="enabledSslProtocols">Flag indicating which protocols can be used when negotiating the data channel encryption method.</param>
		public void ChangeDataChannelProtection( DataChannelProtection dataChannelProtection, System.Security.Authentication.SslProtocols enabledSslProtocols )
		{
			// Get the current command channel and change the state to actively changing the data channel protection.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingDataChannelProtection );

			try
			{
				using( DataChannelProtectionFtpCommand command = new DataChannelProtectionFtpCommand( dataChannelProtection, enabledSslProtocols ) )
				{
					IAsyncResult result = command.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					command.EndExecute( result );
					// Records the protection the command reports as applied. That value is
					// compared by FxpCopy and drives FxpCopy's SSCN logic.
					this.DataChannelProtection = command.Protection;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingDataChannelProtection );
			}
		}

		/// <summary>
		/// Changes the current folder to the parent one.
		/// </summary>
		public void ChangeToParentFolder()
		{
			// Get the current command channel and change the state to actively changing the current folder to its parent.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingToParentFolder );

			try
			{
				using( ChangeToParentFolderFtpCommand command = new ChangeToParentFolderFtpCommand() )
				{
					IAsyncResult result = command.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					command.EndExecute( result );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingToParentFolder );
			}
		}

		/// <summary>
		/// Creates a folder on the FTP server.
		/// </summary>
		/// <param name="folder">The new folder.</param>
		public void CreateFolder( string folder )
		{
			if( folder == null )
				throw new ArgumentNullException( "folder" );

			if( folder.Length == 0 )
				throw new ArgumentException( "The folder name cannot be empty.", "folder" );

			// Get the current command channel and change the state to actively changing the current folder to its parent.
			FtpCommandChannel commandChannel = SetState( FtpClientState.CreatingFolder );

			try
			{
				using( CreateFolderFtpCommand command = new CreateFolderFtpCommand( LocalToServer( folder ) ) )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.CreatingFolder );
			}
		}

		/// <summary>
		/// Deletes a folder on the FTP server.
		/// </summary>
		/// <param name="folder">The folder name.</param>
		public void DeleteFolder( string folder )
		{
			if( folder == null )
				throw new ArgumentNullException( "folder" );

			if( folder.Length == 0 )
				throw new ArgumentException( "The folder name cannot be empty.", "folder" );

			// Get the current command channel and change the state to actively delete the specified folder.
			FtpCommandChannel commandChannel = SetState( FtpClientState.DeletingFolder );

			try
			{
				using( RemoveFolderFtpCommand command = new RemoveFolderFtpCommand( LocalToServer( folder ) ) )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.DeletingFolder );
			}
		}

		/// <summary>
		/// Deletes a folder on the FTP server.
		/// </summary>
		/// <param name="folder">The folder on the FTP server to delete.</param>
		/// <param name="recursive">Whether or not to delete all sub files and folders too.</param>
		public void DeleteFolder( string folder, bool recursive )
		{
			if( folder == null )
				throw new ArgumentNullException( "folder" );

			if( folder.Length == 0 )
				throw new ArgumentException( "The folder name cannot be empty.", "folder" );

			// Get the current command channel and change the state to actively delete the specified folder.
			FtpCommandChannel commandChannel = SetState( FtpClientState.DeletingFolder );

			try
			{
				// Converted once up front, because both the recursive and the simple branch use
				// the server form.
				folder = LocalToServer( folder );

				// Recursive ? Then use the sequence that will handle this.
				if( recursive )
				{
					// The sequence receives this client and the parser list so it can list and
					// walk sub-folders using the current listing settings.
					using( DeleteFolderFtpCommandSequence sequence = new DeleteFolderFtpCommandSequence( folder, this, m_parsers ) )
					{
						DoExecuteCommand( commandChannel, sequence );
						// Returning inside the using still runs the finally below, so the state is
						// reset on both paths.
						return;
					}
				}

				// Simple directory delete
				using( RemoveFolderFtpCommand command = new RemoveFolderFtpCommand( folder ) )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.DeletingFolder );
			}
		}

		/// <summary>
		/// Deletes a file on the FTP server.
		/// </summary>
		/// <param name="file">The file to delete.</param>
		public void DeleteFile( string file )
		{
			if( file == null )
				throw new ArgumentNullException( "file" );

			if( file.Length == 0 )
				throw new ArgumentException( "The file cannot be empty.", "file" );

			// Get the current command channel and change the state to actively delete the specified folder.
			FtpCommandChannel commandChannel = SetState( FtpClientState.DeletingFile );

			try
			{
				using( DeleteFileFtpCommand command = new DeleteFileFtpCommand( LocalToServer( file ) ) )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.DeletingFile );
			}
		}

		private void DoRenameFile( FtpCommandChannel commandChannel, RenameFromFtpCommand renameFrom, RenameToFtpCommand renameTo )
		{
			using( RenameFileFtpCommandSequence sequence = new RenameFileFtpCommandSequence( renameFrom, renameTo ) )
			{
				DoExecuteCommand( commandChannel, sequence );
			}
		}

		/// <summary>
		/// Renames a file on the FTP server.
		/// </summary>
		/// <param name="currentFilename">The current file name.</param>
		/// <param name="newFilename">The new file name.</param>
		public void RenameFile( string currentFilename, string newFilename )
		{
			if( currentFilename == null )
				throw new ArgumentNullException( "currentFilename" );

			if( newFilename == null )
				throw new ArgumentNullException( "newFilename" );

			if( currentFilename.Length == 0 )
				throw new ArgumentException( "The currentFilename cannot be empty.", "currentFilename" );

			if( newFilename.Length == 0 )
				throw new ArgumentException( "The newFilename cannot be empty.", "newFilename" );

			// Get the current command channel and change the state to actively renaming a file on the FTP server.
			FtpCommandChannel commandChannel = SetState( FtpClientState.RenamingFile );

			try
			{
				using( RenameFromFtpCommand fromCommand = new RenameFromFtpCommand( LocalToServer( currentFilename ) ) )
				{
					using( RenameToFtpCommand toCommand = new RenameToFtpCommand( LocalToServer( newFilename ) ) )
					{
						DoRenameFile( commandChannel, fromCommand, toCommand );
					}
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.RenamingFile );
			}
		}

		private FtpItemInfoList DoGetFolderContents( FtpCommandChannel commandChannel, string remoteFileMask )
		{
			using( ListFtpCommandSequence sequence = new ListFtpCommandSequence( remoteFileMask, false, this, m_parsers ) )
			{
				DoExecuteCommand( commandChannel, sequence );
				// The items are read before the sequence is disposed by the using block.
				return sequence.Items;
			}
		}

		/// <summary>
		/// Gets a folder contents, and parses it into a list of FtpDataInfos.
		/// </summary>
		/// <param name="remoteFileMask">Mask used to filter the files to be excluded from the returned results.</param>
		/// <returns>A list of FtpDataInfos.</returns>
		public FtpItemInfoList GetFolderContents( string remoteFileMask )
		{
			if( remoteFileMask == null )
				throw new ArgumentNullException( "remoteFileMask" );

			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				return DoGetFolderContents( commandChannel, LocalToServer( remoteFileMask ) );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}


		/// <summary>
		/// Gets the current folder contents, and parses it into a list of FtpDataInfos.
		/// </summary>
		/// <returns>A list of FtpDataInfos.</returns>
		public FtpItemInfoList GetFolderContents()
		{
			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				// A null mask lists the current folder with no filter.
				return DoGetFolderContents( commandChannel, null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}

		private StringList DoGetRawFolderContents( FtpCommandChannel commandChannel, string remoteFileMask, bool namesOnly )
		{
			// No parser list is passed here, so the raw lines are returned unparsed.
			using( ListFtpCommandSequence sequence = new ListFtpCommandSequence( remoteFileMask, namesOnly, this ) )
			{
				DoExecuteCommand( commandChannel, sequence );
				return sequence.Lines;
			}
		}

		/// <summary>
		/// Gets a folder contents.
		/// </summary>
		/// <param name="remoteFileMask">Mask used to filter the files to be included in the returned results.</param>
		/// <param name="namesOnly">Whether or not to include attributes in the result.</param>
		/// <returns>A list of all the remote item names matching the search criteria.</returns>
		public StringList GetRawFolderContents( string remoteFileMask, bool namesOnly )
		{
			if( remoteFileMask == null )
				throw new ArgumentNullException( "remoteFileMask" );

			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				return DoGetRawFolderContents( commandChannel, LocalToServer( remoteFileMask ), namesOnly );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}

		/// <summary>
		/// Gets a folder contents, including attributes.
		/// </summary>
		/// <param name="remoteFileMask">Mask used to filter the files to be included in the returned results.</param>
		/// <returns>A list of all the remote item matching the search criteria.</returns>
		public StringList GetRawFolderContents( string remoteFileMask )
		{
			if( remoteFileMask == null )
				throw new ArgumentNullException( "remoteFileMask" );

			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				return DoGetRawFolderContents( commandChannel, LocalToServer( remoteFileMask ), false );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}

		/// <summary>
		/// Gets the current folder contents.
		/// </summary>
		/// <param name="namesOnly">Whether or not to include attributes in the result.</param>
		/// <returns>A list of all the remote items in the current remote folder.</returns>
		public StringList GetRawFolderContents( bool namesOnly )
		{
			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				return DoGetRawFolderContents( commandChannel, null, namesOnly );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}

		/// <summary>
		///  Gets the current folder contents, including attributes.
		/// </summary>
		/// <returns>A list of all the remote items in the current remote folder.</returns>
		public StringList GetRawFolderContents()
		{
			// Get the current command channel and change the state to actively retrieving a file info list.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingFolderContents );

			try
			{
				return DoGetRawFolderContents( commandChannel, null, false );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingFolderContents );
			}
		}

		private void DoReceiveFile( FtpCommandChannel commandChannel, ReceiveFileFtpCommandSequence receiveSequence )
		{
			// Event handlers are attached only for the duration of the call. The finally detaches
			// them so the sequence does not keep this client referenced.
			receiveSequence.FileTransferStatus += OnSequenceFileTransferStatus;
			receiveSequence.ReceivingFile += OnSequenceReceivingFile;

			try
			{
				DoExecuteCommand( commandChannel, receiveSequence );
			}
			finally
			{
				receiveSequence.FileTransferStatus -= OnSequenceFileTransferStatus;
				receiveSequence.ReceivingFile -= OnSequenceReceivingFile;
			}
		}

		/// <summary>
		/// Receives a single file from the FTP server.
		/// </summary>
		/// <param name="remoteFilename">The remote file name, may contain a relative path.</param>
		/// <param name="localFilename">The local file name, may contain a relative or absolute path.</param>
		public void ReceiveFile( string remoteFilename, string localFilename )
		{
			// append false means the local file is created or overwritten.
			ReceiveFile( remoteFilename, localFilename, false );
		}

		/// <summary>
		/// Receives a single file from the FTP server.
		/// </summary>
		/// <param name="remoteFilename">The remote file to download, may contain a relative path.</param>
		/// <param name="localFilename">The local file name, may contain a relative or absolute path.</param>
		/// <param name="append">Whether or not to append to local file if it exists. Setting this parameter to true will
		/// cause an exception to be thrown if the local file doesn't exist.</param>
		public void ReceiveFile( string remoteFilename, string localFilename, bool append )
		{
			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

			// Get the current command channel and change the state to actively receiving a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ReceivingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				// The flag is !append, so false here (append) requires the local file to exist,
				// per the summary above.
				RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand( LocalToServer( remoteFilename ), localFilename, !append );

				using( ReceiveFileFtpCommandSequence receiveSequence = new ReceiveFileFtpCommandSequence( typeCommand, dataCommand, null, retrieveCommand ) )
				{
					DoReceiveFile( commandChannel, receiveSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ReceivingFile );
			}
		}

		/// <summary>
		/// Receives a single file from the FTP server (may resume previous file transfer).
		/// </summary>
		/// <param name="remoteFilename">The remote file to download, may contain a relative path.</param>
		/// <param name="offset">Zero-based byte position to resume file transfer.</param>
		/// <param name="localFilename">The local file name, may contain a relative or absolute path.</param>
		public void ReceiveFile( string remoteFilename, long offset, string localFilename )
		{
			ReceiveFile( remoteFilename, offset, localFilename, false );
		}

		/// <summary>
		/// Receives a single file from the FTP server (may resume previous file transfer).
		/// </summary>
		/// <param name="remoteFilename">The remote file to download, may contain a relative path.</param>
		/// <param name="offset">Zero-based byte position to resume file transfer.</param>
		/// <param name="localFilename">The local file name, may contain a relative or absolute path.</param>
		/// <param name="append">Whether or not to append to local file if it exists. Setting this parameter to true will
		/// cause an exception to be thrown if the local file doesn't exist.</param>
		public void ReceiveFile( string remoteFilename, long offset, string localFilename, bool append )
		{
			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			if( offset < 0 )
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The restart offset cannot be less than zero." );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

			// Get the current command channel and change the state to actively receiving a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ReceivingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				// An offset of 0 sends no REST command, which is the same as a plain download. For
				// example, offset 1048576 resumes after the first MiB.
				RestartFtpCommand restartCommand = ( offset == 0 ) ? null : new RestartFtpCommand( offset );
				RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand( LocalToServer( remoteFilename ), localFilename, !append );

				using( ReceiveFileFtpCommandSequence receiveSequence = new ReceiveFileFtpCommandSequence( typeCommand, dataCommand, restartCommand, retrieveCommand ) )
				{
					DoReceiveFile( commandChannel, receiveSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ReceivingFile );
			}
		}

		/// <summary>
		/// Receives a single file from the FTP server.
		/// </summary>
		/// <param name="remoteFilename">The name of the file to download, may contain a relative path.</param>
		/// <param name="destination">A writable stream where the file bytes are copied.</param>
		public void ReceiveFile( string remoteFilename, System.IO.Stream destination )
		{
			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( destination == null )
				throw new ArgumentNullException( "destination" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			// Checked before SetState, so a read-only stream fails without touching the client
			// state.
			if( !destination.CanWrite )
				throw new ArgumentException( "The destination stream must be writable.", "destination" );

			// Get the current command channel and change the state to actively receiving a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ReceivingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand( LocalToServer( remoteFilename ), destination );

				using( ReceiveFileFtpCommandSequence receiveSequence = new ReceiveFileFtpCommandSequence( typeCommand, dataCommand, null, retrieveCommand ) )
				{
					DoReceiveFile( commandChannel, receiveSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ReceivingFile );
			}
		}

		/// <summary>
		/// Receives a single file from the FTP server (may resume previous file transfer).
		/// </summary>
		/// <param name="remoteFilename">The remote file name, may contain a relative path.</param>
		/// <param name="offset">Zero-based byte position to resume file transfer.</param>
		/// <param name="destination">A writable stream where the file bytes are copied.</param>
		public void ReceiveFile( string remoteFilename, long offset, System.IO.Stream destination )
		{
			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( destination == null )
				throw new ArgumentNullException( "destination" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			if( offset < 0 )
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The restart offset cannot be less than zero." );

			if( !destination.CanWrite )
				throw new ArgumentException( "The destination stream must be writable.", "destination" );

			// Get the current command channel and change the state to actively receiving a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ReceivingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				RestartFtpCommand restartCommand = ( offset == 0 ) ? null : new RestartFtpCommand( offset );
				RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand( LocalToServer( remoteFilename ), destination );

				using( ReceiveFileFtpCommandSequence receiveSequence = new ReceiveFileFtpCommandSequence( typeCommand, dataCommand, restartCommand, retrieveCommand ) )
				{
					DoReceiveFile( commandChannel, receiveSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ReceivingFile );
			}
		}


		private void DoReceiveMultipleFiles( FtpCommandChannel commandChannel, ReceiveMultipleFilesFtpCommandSequence sequence )
		{
			sequence.FileTransferStatus += OnSequenceFileTransferStatus;
			sequence.MultipleFileTransferError += OnSequenceError;
			sequence.ReceivingFile += OnSequenceReceivingFile;
			try
			{
				using( sequence )
				{
					DoExecuteCommand( commandChannel, sequence );
				}
			}
			finally
			{
				sequence.FileTransferStatus -= OnSequenceFileTransferStatus;
				sequence.MultipleFileTransferError -= OnSequenceError;
				sequence.ReceivingFile -= OnSequenceReceivingFile;
			}
		}

		/// <summary>
		/// Receives multiple files from the FTP server. Use this method when wanting to avoid performing a reconnect after every
		/// transferred file (such as when using FtpSslConnectMode.OnDemand, or resuming a failed transfer).
		/// </summary>
		/// <param name="remoteFileMask">The remote file name or file specification mask by which to identify the downloaded file(s). May contain relative path.</param>
		/// <param name="localFolder">The local folder where to put the downloaded file(s).</param>
		/// <param name="recursive">Whether or not to perform folders recursively into sub-folders.</param>
		/// <param name="recreateFolderStructure">Wheter or not to recreate the remote folder structure when copying files into the specified local folder.</param>
		public void ReceiveMultipleFiles( string remoteFileMask, string localFolder, bool recursive, bool recreateFolderStructure )
		{
			if( remoteFileMask == null )
				throw new ArgumentNullException( "remoteFileMask" );

			if( localFolder == null )
				throw new ArgumentNullException( "localFolder" );

			if( localFolder.Length == 0 )
				throw new ArgumentException( "The localFolder cannot be empty.", "localFolder" );

			// An empty mask leaves both the folder and the mask empty. The sequence then gets the
			// current folder with no filter.
			string remoteFolder = string.Empty;
			string fileMask = string.Empty;
			if( remoteFileMask.Length > 0 )
			{
				// The separator is converted first so the split below sees server-style
				// separators.
				remoteFileMask = LocalToServer( remoteFileMask );
				// Split the remote file mask into a folder and file mask.
				try
				{
					remoteFolder = System.IO.Path.GetDirectoryName( remoteFileMask );
				}
				catch( System.IO.PathTooLongException ex )
				{
					throw new Xceed.FileSystem.FileSystemIOException( "The parent's full name is too long for remote file mask : " + remoteFileMask, null, ex );
				}
				fileMask = System.IO.Path.GetFileName( remoteFileMask );
			}

			Xceed.FileSystem.AbstractFolder localFileSystem = null;

			// The local folder is validated before SetState, so a bad path throws
			// ArgumentException without leaving the client busy.
			try
			{
				localFileSystem = new Xceed.FileSystem.DiskFolder( localFolder );
			}
			catch( Xceed.FileSystem.FileSystemException ex )
			{
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentException( "The localFolder does not contain a valid folder name.", "localFolder", ex );
			}

			// Get the current command channel and change the state to actively receiving multiple files.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ReceivingMultipleFiles );

			try
			{
				using( ReceiveMultipleFilesFtpCommandSequence sequence = new ReceiveMultipleFilesFtpCommandSequence( remoteFolder, fileMask, localFileSystem, recursive, recreateFolderStructure, this, ListingParsers ) )
				{
					DoReceiveMultipleFiles( commandChannel, sequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ReceivingMultipleFiles );
			}
		}

		private void DoSendFile( FtpCommandChannel commandChannel, SendFileFtpCommandSequence sequence )
		{
			sequence.FileTransferStatus += OnSequenceFileTransferStatus;
			sequence.SendingFile += OnSequenceSendingFile;
			try
			{
				using( sequence )
				{
					DoExecuteCommand( commandChannel, sequence );
				}
			}
			finally
			{
				sequence.FileTransferStatus -= OnSequenceFileTransferStatus;
				sequence.SendingFile -= OnSequenceSendingFile;
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server. Server will use the same filename for the file
		/// it creates on the server.
		/// </summary>
		/// <param name="localFilename">The local file to upload, may contain a relative path.</param>
		public void SendFile( string localFilename )
		{
			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The local filename cannot be empty.", "localFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				// Only the file name part is used remotely, so "C:\data\a.txt" is stored as
				// "a.txt" in the server's current folder. It is not passed through LocalToServer.
				string remoteFilename = System.IO.Path.GetFileName( localFilename );
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				StoreFileFtpCommand storeCommand = new StoreFileFtpCommand( localFilename, remoteFilename );
				AllocateFtpCommand allocateCommand = null;

				// ALLO is added only when requested and the size is known and positive. A
				// zero-byte file never sends ALLO.
				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server. Server will use the same filename for the file
		/// it creates on the server. The file can be appended to an existing file on the server if
		/// it exists.
		/// </summary>
		/// <param name="localFilename">The local file to upload, may contain a relative path.</param>
		/// <param name="append"></param>
		public void SendFile( string localFilename, bool append )
		{
			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The local filename cannot be empty.", "localFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				string remoteFilename = System.IO.Path.GetFileName( localFilename );
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				// A single base type lets STOR and APPE share the same sequence. Only the verb
				// differs.
				BaseStoreFileFtpCommand storeCommand = ( !append ) ? (BaseStoreFileFtpCommand)new StoreFileFtpCommand( localFilename, remoteFilename ) : (BaseStoreFileFtpCommand)new AppendFileFtpCommand( localFilename, remoteFilename );
				AllocateFtpCommand allocateCommand = null;

				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server.
		/// </summary>
		/// <param name="localFilename">The local file to upload, may contain a relative path.</param>
		/// <param name="remoteFilename">The name the file will have once it is on the server.</param>
		public void SendFile( string localFilename, string remoteFilename )
		{
			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				remoteFilename = LocalToServer( remoteFilename );
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				StoreFileFtpCommand storeCommand = new StoreFileFtpCommand( localFilename, remoteFilename );
				AllocateFtpCommand allocateCommand = null;

				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server.
		/// </summary>
		/// <param name="localFilename">The local file to upload, may contain a relative path.</param>
		/// <param name="remoteFilename">The name the file will have once it is on the server.</param>
		/// <param name="append">Whether or not to append to the remote file if it exists.</param>
		public void SendFile( string localFilename, string remoteFilename, bool append )
		{
			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				remoteFilename = LocalToServer( remoteFilename );
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				BaseStoreFileFtpCommand storeCommand = ( !append ) ? (BaseStoreFileFtpCommand)new StoreFileFtpCommand( localFilename, remoteFilename ) : (BaseStoreFileFtpCommand)new AppendFileFtpCommand( localFilename, remoteFilename );
				AllocateFtpCommand allocateCommand = null;

				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server.
		/// </summary>
		/// <param name="source">A readable stream to upload.</param>
		/// <param name="remoteFilename">The name the file will have once it is on the server.</param>
		/// <param name="append">Whether or not to append to the remote file if it exists.</param>
		public void SendFile( System.IO.Stream source, string remoteFilename, bool append )
		{
			if( source == null )
				throw new ArgumentNullException( "source" );

			if( remoteFilename == null )
				throw new ArgumentNullException( "remoteFilename" );

			if( remoteFilename.Length == 0 )
				throw new ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			if( !source.CanRead )
				throw new ArgumentException( "The source stream must be readable.", "source" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				remoteFilename = LocalToServer( remoteFilename );
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				BaseStoreFileFtpCommand storeCommand = ( !append ) ? (BaseStoreFileFtpCommand)new StoreFileFtpCommand( source, remoteFilename ) : (BaseStoreFileFtpCommand)new AppendFileFtpCommand( source, remoteFilename );
				AllocateFtpCommand allocateCommand = null;

				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server.
		/// </summary>
		/// <param name="source">A readable stream to upload.</param>
		/// <param name="remoteFilename">The name the file will have once it is on the server.</param>
		public void SendFile( System.IO.Stream source, string remoteFilename )
		{
			SendFile( source, remoteFilename, false );
		}

		/// <summary>
		/// Sends a single local file to the FTP server, file name used on the FTP server is unique.
		/// </summary>
		/// <param name="localFilename">The local file to upload, may contain a relative path.</param>
		/// <returns>The unique filename used on the FTP server.</returns>
		public string SendFileToUniqueName( string localFilename )
		{
			if( localFilename == null )
				throw new ArgumentNullException( "localFilename" );

			if( localFilename.Length == 0 )
				throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				// The server chooses the name. It is read from the command after the sequence
				// completes.
				StoreUniqueFileFtpCommand storeCommand = new StoreUniqueFileFtpCommand( localFilename );
				AllocateFtpCommand allocateCommand = null;

				if( ( PreAllocateStorage ) && ( storeCommand.LocalFileSize > 0 ) )
					allocateCommand = new AllocateFtpCommand( storeCommand.LocalFileSize );

				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, allocateCommand, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
					return storeCommand.RemoteFilename;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}

		/// <summary>
		/// Sends a single local file to the FTP server, file name used on the FTP server is unique.
		/// </summary>
		/// <param name="source">A readable stream to upload.</param>
		/// <returns>The unique filename used on the FTP server.</returns>
		public string SendFileToUniqueName( System.IO.Stream source )
		{
			if( source == null )
				throw new ArgumentNullException( "source" );

			if( !source.CanRead )
				throw new ArgumentException( "The source stream must be readable.", "source" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingFile );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				StoreUniqueFileFtpCommand storeCommand = new StoreUniqueFileFtpCommand( source );

				// No ALLO for streams here, even when PreAllocateStorage is set.
				using( SendFileFtpCommandSequence sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, null, storeCommand ) )
				{
					DoSendFile( commandChannel, sendSequence );
					return storeCommand.RemoteFilename;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingFile );
			}
		}


		private void DoSendMultipleFiles( FtpCommandChannel commandChannel, SendMultipleFilesFtpCommandSequence sequence )
		{
			sequence.FileTransferStatus += OnSequenceFileTransferStatus;
			sequence.MultipleFileTransferError += OnSequenceError;
			sequence.SendingFile += OnSequenceSendingFile;
			try
			{
				using( sequence )
				{
					DoExecuteCommand( commandChannel, sequence );
				}
			}
			finally
			{
				sequence.FileTransferStatus -= OnSequenceFileTransferStatus;
				sequence.MultipleFileTransferError -= OnSequenceError;
				sequence.SendingFile -= OnSequenceSendingFile;
			}
		}

		/// <summary>
		/// Sends multiple local files to the FTP server. Use this method when wanting to avoid
		/// performing a reconnect after every transferred file (such as when using FtpSslConnectMode.OnDemand,
		/// or resuming a failed transfer).
		/// </summary>
		/// <param name="localFileMask">The local file name or file specification mask by which to identify the uploading file(s). May contain relative path.</param>
		/// <param name="recursive">Whether or not to perform folders recursively into sub-folders.</param>
		/// <param name="recreateFolderStructure">Wheter or not to recreate the local folder structure when uploading the files.</param>
		public void SendMultipleFiles( string localFileMask, bool recursive, bool recreateFolderStructure )
		{
			if( localFileMask == null )
				throw new ArgumentNullException( "localFileMask" );

			// Get the current command channel and change the state to actively sending multiple files.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingMultipleFiles );

			try
			{
				// PreAllocateStorage is passed in once, so the sequence applies the same setting
				// to every file it uploads.
				using( SendMultipleFilesFtpCommandSequence sequence = new SendMultipleFilesFtpCommandSequence( localFileMask, recursive, recreateFolderStructure, PreAllocateStorage, this ) )
				{
					DoSendMultipleFiles( commandChannel, sequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingMultipleFiles );
			}
		}

		/// <summary>
		/// Retrieve an existing item from the current folder on a FTP sever as a stream.
		/// </summary>
		/// <param name="remoteFilename">
		/// The name of the remote file to be retrieve.
		/// May contain a relative path.
		/// </param>
		/// <returns>
		/// A System.IO.Stream from which the requested remote item content
		/// can be readed.
		/// </returns>
		public System.IO.Stream GetDownloadStream( string remoteFilename )
		{
			// Offset 0 means no REST is sent.
			return GetDownloadStream( remoteFilename, 0 );
		}

		/// <summary>
		/// Retrieve an existing item from the current folder on a FTP sever as a stream.
		/// </summary>
		/// <param name="remoteFilename">
		/// The name or file specification mask of the remote file to be retrieve.
		/// May contain a relative path.
		/// </param>
		/// <param name="offset">
		/// Zero-based byte position to resume file transfer.
		/// </param>
		/// <returns>
		/// A System.IO.Stream from which the requested remote item content
		/// can be readed.
		/// </returns>
		public System.IO.Stream GetDownloadStream( string remoteFilename, long offset )
		{
			if( remoteFilename == null )
				throw new System.ArgumentNullException( "remoteFilename" );

			if( remoteFilename.Length == 0 )
				throw new System.ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			if( offset < 0 )
				Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The restart offset cannot be less than zero." );

			// The client stays in ReceivingFile after this method returns. The state is reset only
			// when the caller closes the returned stream (OnDownloadDataStreamClosed) or when
			// setup fails below. Until then, every other operation on this client throws "already
			// processing".
			FtpCommandChannel commandChannel = this.SetState( FtpClientState.ReceivingFile );

			ReceiveFileFtpCommandSequence receiveSequence = null;
			// Tracks whether the handlers were attached, so the catch only detaches what was
			// actually attached.
			bool receiveSequenceEventHandlerAssigned = false;

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				RestartFtpCommand restartCommand = ( offset == 0 ) ? null : new RestartFtpCommand( offset );
				RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand( LocalToServer( remoteFilename ) );

				receiveSequence = new ReceiveFileFtpCommandSequence( typeCommand, dataCommand, restartCommand, retrieveCommand );
				receiveSequence.FileTransferStatus += OnSequenceFileTransferStatus;
				receiveSequence.ReceivingFile += OnSequenceReceivingFile;
				receiveSequenceEventHandlerAssigned = true;

				// The sequence is passed as AsyncState so the close handler can recover it from
				// the IAsyncResult stored in the NotifyStream.
				IAsyncResult receiveSequenceAsyncResult = receiveSequence.BeginExecute( commandChannel, null, receiveSequence ); // by passing the command as user object, it can be retrieved in the Stream.Close() method
				// Waits up to Timeout seconds for the data connection. In active mode, the server
				// has to connect back before a stream exists.
				System.IO.Stream dataStream = retrieveCommand.AcquireDataStream( this.Timeout );//Needed for no active mode

				// A null stream means the sequence finished without opening a data channel. End is
				// called to surface any server error first, and only if there is none does the
				// internal exception below apply.
				if( dataStream == null )
				{
					receiveSequence.EndExecute( receiveSequenceAsyncResult );
					throw new FtpInternalException( "File transfer completed without any error nor data stream." );
				}

				// Transient is set only on download streams. The IAsyncResult is kept as user data
				// for the close handler.
				Xceed.Utils.Streams.NotifyStream notifyStream = new Xceed.Utils.Streams.NotifyStream( dataStream, receiveSequenceAsyncResult ) { Transient = true };
				notifyStream.ClosingStream += OnDownloadDataStreamClosed;
				notifyStream.ReadingFromStream += OnDownloadReadingFromStream;
				// The returned stream is read-only for the caller. Each read also triggers a
				// keep-alive check.
				notifyStream.PreventWrite();

				return notifyStream;
			}
			catch
			{
				// Setup failed before the caller got a stream, so cleanup happens here: detach the
				// handlers, dispose the sequence, and return to Connected.
				if( receiveSequence != null )
				{
					if( receiveSequenceEventHandlerAssigned )
					{
						receiveSequence.FileTransferStatus -= OnSequenceFileTransferStatus;
						receiveSequence.ReceivingFile -= OnSequenceReceivingFile;
					}
					receiveSequence.Dispose();
				}

				ResetState( commandChannel, FtpClientState.ReceivingFile );
				throw;
			}
		}

		/// <summary>
		/// Creates a file on the current folder on a FTP or FTPS server, and
		/// returns its content as a System.IO.Stream.
		/// </summary>
		/// <param name="remoteFilename">
		/// The name of the file to create on the FTP server.
		/// </param>
		/// <returns>
		/// A System.IO.Stream in which the file content can be written.
		/// </returns>
		public System.IO.Stream GetUploadStream( string remoteFilename )
		{
			return this.GetUploadStream( remoteFilename, false );
		}

		/// <summary>
		/// Creates (or opens) a file on the current folder on a FTP or FTPS server,
		/// and returns its content as a System.IO.Stream.
		/// </summary>
		/// <param name="remoteFilename">
		/// The name of the file to create (or to open in append mode) on the FTP server.
		/// </param>
		/// <param name="append">
		/// Whether or not to append to the remote file if it exists.
		/// </param>
		/// <returns>
		/// A System.IO.Stream in which the file content can be written.
		/// </returns>
		public System.IO.Stream GetUploadStream( string remoteFilename, bool append )
		{
			if( remoteFilename == null )
				throw new System.ArgumentNullException( "remoteFilename" );

			if( remoteFilename.Length == 0 )
				throw new System.ArgumentException( "The remoteFilename cannot be empty.", "remoteFilename" );

			// Get the current command channel and change the state to actively sending a file.
			FtpCommandChannel commandChannel = this.SetState( FtpClientState.SendingFile );

			SendFileFtpCommandSequence sendSequence = null;
			bool sendSequenceEventHandlerAssigned = false;

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				DataFtpCommand dataCommand = ( this as IProvideFtpCommands ).GetDataCommand();
				BaseStoreFileFtpCommand storeCommand =
					( !append ) ?
					(BaseStoreFileFtpCommand)new StoreFileFtpCommand( remoteFilename ) :
					(BaseStoreFileFtpCommand)new AppendFileFtpCommand( remoteFilename );

				sendSequence = new SendFileFtpCommandSequence( typeCommand, dataCommand, null, storeCommand );
				sendSequence.FileTransferStatus += this.OnSequenceFileTransferStatus;
				sendSequence.SendingFile += this.OnSequenceSendingFile;
				sendSequenceEventHandlerAssigned = true;

				IAsyncResult sendSequenceAsyncResult = sendSequence.BeginExecute( commandChannel, null, sendSequence );
				System.IO.Stream dataStream = storeCommand.AcquireDataStream( this.Timeout );//Needed for no active mode

				if( dataStream == null )
				{
					sendSequence.EndExecute( sendSequenceAsyncResult );
					throw new FtpInternalException( "File transfer completed without any error nor data stream." );
				}

				// Upload counterpart of the download stream. It is write-only, and closing it
				// completes STOR/APPE and resets the SendingFile state.
				Xceed.Utils.Streams.NotifyStream notifyStream = new Xceed.Utils.Streams.NotifyStream( dataStream, sendSequenceAsyncResult );
				notifyStream.ClosingStream += OnUploadDataStreamClosed;
				notifyStream.WritingToStream += OnUploadWritingToStream;
				notifyStream.PreventRead();

				return notifyStream;
			}
			catch
			{
				if( sendSequence != null )
				{
					if( sendSequenceEventHandlerAssigned )
					{
						sendSequence.FileTransferStatus -= OnSequenceFileTransferStatus;
						sendSequence.SendingFile -= OnSequenceSendingFile;
					}
					sendSequence.Dispose();
				}

				ResetState( commandChannel, FtpClientState.SendingFile );
				throw;
			}
		}
		#endregion public ContentManagement methods

		#region public misc methods

		private StringList DoGetRawExtendedFeatures( FtpCommandChannel commandChannel, FeaturesFtpCommand command )
		{
			using( command )
			{
				DoExecuteCommand( commandChannel, command );
				// Each successful FEAT replaces the cache read by GetRawExtendedFeaturesCache.
				m_rawExtendedFeatureCache = command.Lines;
				return m_rawExtendedFeatureCache;
			}
		}

		/// <summary>
		/// Retrieves a list of all the extended features supported by the FTP server.
		/// </summary>
		/// <returns>A list of all the extended features supported by the FTP server.</returns>
		public StringList GetRawExtendedFeatures()
		{
			// Get the current command channel and change the state to actively logging in.
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingExtendedFeatures );

			try
			{
				using( FeaturesFtpCommand command = new FeaturesFtpCommand() )
				{
					return DoGetRawExtendedFeatures( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingExtendedFeatures );
			}
		}

		/// <summary>
		/// Gets a copy of the getRawExtended cached, otherwise it tries to retreive it.
		/// </summary>
		/// <returns></returns>
		internal StringList GetRawExtendedFeaturesCache()
		{
			// Fetched lazily on first use. This runs GetRawExtendedFeatures, which does its own
			// SetState, so callers must not be in a busy state.
			if( m_rawExtendedFeatureCache == null )
			{
				try
				{
					GetRawExtendedFeatures();
				}
				catch
				{
					// Any failure, including an invalid-state exception, caches an empty list.
					// Feature checks then report "unsupported" and FEAT is not retried until a
					// successful GetRawExtendedFeatures call replaces the cache.
					m_rawExtendedFeatureCache = new StringList();
				}
			}
			return m_rawExtendedFeatureCache;
		}

		/// <summary>
		/// Sends a custom command to the FTP server.
		/// </summary>
		/// <param name="command">The command to send.</param>
		/// <returns>The FTP server reply to the command.</returns>
		public string SendCustomCommand( string command )
		{
			if( command == null )
				throw new ArgumentNullException( "commandString" );

			if( command.Length == 0 )
				throw new ArgumentException( "The command cannot be empty.", "commandString" );

			// Get the current command channel and change the state to actively sending a custom command.
			FtpCommandChannel commandChannel = SetState( FtpClientState.SendingCustomCommand );
			try
			{
				using( CustomFtpCommand commandInstance = new CustomFtpCommand( command ) )
				{
					IAsyncResult result = commandInstance.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					commandInstance.EndExecute( result );
					return commandInstance.ReplyMessage;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingCustomCommand );
			}
		}

		/// <summary>
		/// Clears the command channel of any FTP server reply that we are not sent to clear out the channel. This is used
		/// in cases where the FTP server closed unexpectedly during a file transfer and needs to be cleared of unread FTP server replies.
		/// </summary>
		public void ClearCommandChannel()
		{
			// Get the current command channel and change the state to actively clearing the command channel.
			FtpCommandChannel commandChannel = SetState( FtpClientState.ClearingCommandChannel );

			try
			{
				using( ClearCommandChannelFtpCommand command = new ClearCommandChannelFtpCommand() )
				{
					IAsyncResult result = command.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					command.EndExecute( result );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ClearingCommandChannel );
			}
		}

		/// <summary>
		/// Aborts any current operation.
		/// </summary>
		public void Abort()
		{
			// Abort deliberately skips SetState, because the operation it interrupts holds the
			// busy state. It only reads the current channel under the lock.
			FtpCommandChannel commandChannel = null;

			lock( m_lock )
			{
				commandChannel = m_commandChannel;
			}

			if( commandChannel != null )
			{
				object state = InitStateless();

				AbortFtpCommand command = new AbortFtpCommand( SendTelnetInterruptSignal );
				try
				{
					using( command )
					{
						IAsyncResult result = command.BeginExecute( commandChannel, null, null );
						OnWaitingForAsyncOperation( result );
						command.EndExecute( result );
					}
				}
				catch( System.Exception )
				{
					// Dispose the command in case of exception
					command.Dispose();
					// Unlike Disconnect, failures here reach the caller.
					throw;
				}
				finally
				{
					FinishStateless( state );
				}
			}
		}

		#endregion public misc methods

		#region public static methods

		public static void FxpCopy( FtpClient sourceClient, string sourceFileName, FtpClient targetClient, string targetFileName )
		{
			// Chooses the passive side from the clients' flags, with the obsolete
			// FxpPassiveTransfer first, then PassiveTransfer.
			FxpCopy( sourceClient, sourceFileName, targetClient, targetFileName, ValidateFxpPassiveServer( sourceClient, targetClient ) );
		}

		public static void FxpCopy( FtpClient sourceClient, string sourceFileName, FtpClient targetClient, string targetFileName, FxpServer passiveServer )
		{
			FxpCopy( sourceClient, sourceFileName, targetClient, targetFileName, passiveServer, FxpSecureClientNegotiation.Default );
		}

		public static void FxpCopy( FtpClient sourceClient, string sourceFileName, FtpClient targetClient, string targetFileName, FxpServer passiveServer, FxpSecureClientNegotiation sslClientNegotiation )
		{
			// All validation happens before any command is sent to either server.
			ValidateFxpCopyContext( sourceClient, sourceFileName, targetClient, targetFileName );


			// Note: pre-allocate storage is disabled for the sourceClient
			long fileSize = -1;
			// The size is fetched with a listing on the source before either client enters its FXP
			// state. GetFolderContents needs the source client not to be busy.
			if( targetClient.PreAllocateStorage )
				fileSize = sourceClient.FxpGetFileSize( sourceFileName );

			bool passiveServerIsSSlClient = false;
			bool? sourceSetSSCN = null;
			bool? targetSetSSCN = null;

			// SSCN or CPSV negotiation applies only when the data channel is Private. In clear
			// mode, passiveServerIsSSlClient stays false.
			if( sourceClient.DataChannelProtection == Xceed.Ftp.DataChannelProtection.Private )
			{
				if( sslClientNegotiation == FxpSecureClientNegotiation.UseCPSVOnly )
				{
					passiveServerIsSSlClient = true;
				}
				else
				{
					// Each call may issue FEAT and an SSCN query. Null means that server does not
					// advertise SSCN.
					bool? sourceCurrentSSCN = sourceClient.FxpGetSecureClientNegotiation();
					bool? targetCurrentSSCN = targetClient.FxpGetSecureClientNegotiation();

					// Decides which server, if any, to switch to SSL-client mode. Only values that
					// are set are applied, and the finally block reverts them.
					ComputeSSNCConfiguration( sslClientNegotiation, sourceCurrentSSCN, targetCurrentSSCN, out sourceSetSSCN, out targetSetSSCN, out passiveServerIsSSlClient );

					if( sourceSetSSCN.HasValue )
					{
						sourceClient.SetSecuredClientNegotiation( sourceSetSSCN.Value );
					}

					if( targetSetSSCN.HasValue )
					{
						targetClient.SetSecuredClientNegotiation( targetSetSSCN.Value );
					}
				}
			}


			// Anything other than Target, including Source, makes the source server the passive
			// one.
			bool passiveServerIsSource = ( passiveServer != FxpServer.Target );

			// Set passive data parameters.
			if( passiveServerIsSource )
			{
				// Set the source client's data settings so that a PASV command will be issued instead of PORT.
				// Issue source PASV command and find out server raw reply.
				string serverEndpointString = sourceClient.FxpSetupPassiveDataChannel( passiveServerIsSSlClient );
				// Retrieves the raw passive ActiveEndpoint end send command to active server in "PORT" format.
				targetClient.FxpSetupActiveDataChannel( serverEndpointString );
			}
			else
			{
				// Set the target client's data settings so that a PASV command will be issued instead of PORT.
				// Issue target PASV command and find out server raw reply.
				string serverEndpointString = targetClient.FxpSetupPassiveDataChannel( passiveServerIsSSlClient );
				// Retrieves the raw passive ActiveEndpoint end send command to active server in "PORT" format.
				sourceClient.FxpSetupActiveDataChannel( serverEndpointString );
			}

			// Both clients are held busy for the whole copy. The source's state is taken first, so
			// if the target is busy, the source is already marked busy when the exception escapes.
			// That happens before the try, so the finally does not run in that case.
			FtpCommandChannel passiveCommandChannel = sourceClient.SetState( FtpClientState.FxpSendingFile );
			FtpCommandChannel activeCommandChannel = targetClient.SetState( FtpClientState.FxpReceivingFile );
			sourceFileName = sourceClient.LocalToServer( sourceFileName );
			targetFileName = targetClient.LocalToServer( targetFileName );
			BaseFtpCommand passiveCommand = new FxpRetrieveFileFtpCommand( sourceFileName );
			BaseFtpCommand activeCommand = new FxpStoreFileFtpCommand( targetFileName );

			// ALLO is sent on the target just before STOR, and only when a positive size was
			// fetched. A zero-byte source sends no ALLO.
			if( ( targetClient.PreAllocateStorage ) && ( fileSize > 0 ) )
				activeCommand = new FtpCommandSequence( new BaseFtpCommand[] { new AllocateFtpCommand( fileSize ), activeCommand } );

			try
			{
				using( passiveCommand )
				{
					using( activeCommand )
					{
						// ExecuteFxpCommands always starts the passive side first, so arguments
						// are swapped to match which server was made passive.
						if( passiveServerIsSource )
						{
							ExecuteFxpCommands( sourceClient, passiveCommandChannel, passiveCommand, targetClient, activeCommandChannel, activeCommand );
						}
						else
						{
							ExecuteFxpCommands( targetClient, activeCommandChannel, activeCommand, sourceClient, passiveCommandChannel, passiveCommand );
						}
					}
				}
			}
			finally
			{
				// Both states are reset before the SSCN restore. FxpRestoreSecureClientNegotiation
				// calls SetState, which would throw while the client is still busy.
				sourceClient.ResetState( passiveCommandChannel, FtpClientState.FxpSendingFile );
				targetClient.ResetState( activeCommandChannel, FtpClientState.FxpReceivingFile );

				// The nested finally makes sure the target is restored even if restoring the
				// source throws.
				try
				{
					sourceClient.FxpRestoreSecureClientNegotiation( sourceSetSSCN );
				}
				finally
				{
					targetClient.FxpRestoreSecureClientNegotiation( targetSetSSCN );
				}
			}
		}

		/// <summary>
		/// Picks the SSCN changes for a secured FXP copy. Nullable inputs: null means SSCN is
		/// unsupported. Outputs set to null mean "leave as is". Cases: source off and target not on
		/// → turn source on; target off and source unsupported → turn target on; both on → turn
		/// target off; neither supports SSCN → use CPSV (passiveServerIsSSlClient), or throw when
		/// SSCN-only is required. Any other combination, such as source on and target off, changes
		/// nothing.
		/// </summary>
		internal static void ComputeSSNCConfiguration( FxpSecureClientNegotiation sslClientNegotiation, bool? sourceCurrentSSCN, bool? targetCurrentSSCN, out bool? sourceSetSSCN, out bool? targetSetSSCN, out bool passiveServerIsSSlClient )
		{
			sourceSetSSCN = null;
			targetSetSSCN = null;
			passiveServerIsSSlClient = false;

			// Exactly one side must act as the SSL client. With source off and target off or
			// unsupported, the source becomes the client.
			if( sourceCurrentSSCN == false && targetCurrentSSCN != true )
			{
				sourceSetSSCN = true;
			}
			else if( targetCurrentSSCN == false && sourceCurrentSSCN == null )
			{
				targetSetSSCN = true;
			}
			else if( sourceCurrentSSCN == true && targetCurrentSSCN == true )
			{
				targetSetSSCN = false;
			}
			else if( sourceCurrentSSCN == null && targetCurrentSSCN == null )
			{
				if( sslClientNegotiation == FxpSecureClientNegotiation.UseSSCNOnly )
				{
					throw new InvalidOperationException( "Neiter source and target server support SSCN command. Try using FxpSecureClientNegotiation.UseCPSVOnly." );
				}
				else
				{
					passiveServerIsSSlClient = true;
				}
			}
		}

		/// <summary>
		/// Undoes FxpCopy's change by applying the opposite value. A null input means nothing was
		/// changed, and nothing is sent.
		/// </summary>
		private void FxpRestoreSecureClientNegotiation( bool? wasSetTo )
		{
			if( wasSetTo.HasValue )
			{
				SetSecuredClientNegotiation( !wasSetTo.Value );
			}
		}

		private bool? FxpGetSecureClientNegotiation()
		{
			// Returns null without querying when FEAT does not list SSCN. Otherwise the server is
			// asked for its current mode.
			if( Xceed.Ftp.Engine.FeaturesFtpCommand.ExtractFeatureInfo( this.GetRawExtendedFeaturesCache(), "SSCN" ) == null )
				return null;

			return this.GetSecuredClientNegotiation();
		}

		private long FxpGetFileSize( string fileName )
		{
			// Uses the file name as a listing mask. Exactly one match is expected. Zero means the
			// source file is missing, and more than one, such as from a wildcard name, throws.
			var folderContents = GetFolderContents( fileName );
			if( folderContents.Count == 0 )
			{
				throw new FtpException( "Source file not found" );
			}
			if( folderContents.Count > 1 )
			{
				throw new FtpInternalException( "Unexpected GetFolderContent request result. Only one file is expected" );
			}

			return folderContents[ 0 ].Size;
		}

		/// <summary>
		/// Sends PASV (or CPSV when setAsSSLClient) and returns the server's raw endpoint text for
		/// the other server's PORT command.
		/// </summary>
		private string FxpSetupPassiveDataChannel( bool setAsSSLClient )
		{
			FtpCommandChannel commandChannel = this.SetState( FtpClientState.SendingCustomCommand );

			try
			{
				using( FxpListenFtpCommandSequence listenSequence = new FxpListenFtpCommandSequence( this, setAsSSLClient ) )
				{
					DoExecuteCommand( commandChannel, listenSequence );
					return listenSequence.ServerEndpointString;
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingCustomCommand );
			}
		}

		/// <summary>
		/// Sends TYPE (when enabled) then PORT with the passive server's endpoint, so this server
		/// connects to it.
		/// </summary>
		private void FxpSetupActiveDataChannel( string serverEndpointString )
		{
			FtpCommandChannel commandChannel = this.SetState( FtpClientState.SendingCustomCommand );

			try
			{
				TypeFtpCommand typeCommand = ( this as IProvideFtpCommands ).GetTypeCommand( false );
				FxpPortFtpCommand portCommand = new FxpPortFtpCommand( serverEndpointString );

				using( FtpCommandSequence sequence = new FtpCommandSequence( new BaseFtpCommand[] { typeCommand, portCommand } ) )
				{
					DoExecuteCommand( commandChannel, sequence );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SendingCustomCommand );
			}
		}

		private static void ExecuteFxpCommands( FtpClient passiveClient, FtpCommandChannel passiveChannel, Xceed.Ftp.Engine.BaseFtpCommand passiveCommand, FtpClient activeClient, FtpCommandChannel activeChannel, Xceed.Ftp.Engine.BaseFtpCommand activeCommand )
		{
			// Message pumping is needed if either client marshals events to a UI thread. Otherwise
			// End blocks directly.
			bool waitForAsyncOperation = ( passiveClient.m_synchronizingObject != null ) || ( activeClient.m_synchronizingObject != null );

			// The passive side starts first so it is listening before the active side's command
			// makes it connect.
			IAsyncResult passiveResult = passiveCommand.BeginExecute( passiveChannel, null, null );
			IAsyncResult activeResult = activeCommand.BeginExecute( activeChannel, null, null );

			Exception activeException = null;
			Exception passiveException = null;

			if( waitForAsyncOperation )
				WaitForAsyncOperation( activeResult );

			try
			{
				// Ending the active side first, and collecting both outcomes before throwing,
				// makes sure both commands are always ended.
				activeCommand.EndExecute( activeResult );
			}
			catch( System.Exception ex )
			{
				activeException = ex;
			}

			if( waitForAsyncOperation )
				WaitForAsyncOperation( passiveResult );

			try
			{
				passiveCommand.EndExecute( passiveResult );
			}
			catch( System.Exception ex )
			{
				passiveException = ex;
			}

			// Throw the correct exception with respect to any previous exceptions.
			if( ( activeException != null ) && ( passiveException != null ) )
				throw new AggregateException( activeException, passiveException );

			if( ( activeException != null ) && ( passiveException == null ) )
				throw activeException;

			if( ( activeException == null ) && ( passiveException != null ) )
				throw passiveException;
		}
		#endregion public static methods

		#region internal static methods

		internal static Exception CreateFxpCopyContextException( DataChannelProtection sourceDataChannelProtection, DataChannelProtection targetDataChannelProtection,
			RepresentationType sourceRepresentationType, RepresentationType targetRepresentationType,
			TransferMode sourceTransferMode, TransferMode targetTransferMode )
		{
			if( sourceDataChannelProtection != targetDataChannelProtection )
				throw new ArgumentException( "For a FXP transfer, both clients must use the same value for the DataChannelProtection property." );

			if( sourceRepresentationType != targetRepresentationType )
				return new ArgumentException( "For a FXP transfer, both clients must use the same value for the RepresentationType property." );

			if( sourceTransferMode != targetTransferMode )
				return new ArgumentException( "For a FXP transfer, both clients must use the same value for the TransferMode property." );


			return null;
		}

		/// <summary>
		/// Priority order: source FxpPassiveTransfer, target FxpPassiveTransfer, source
		/// PassiveTransfer, target PassiveTransfer. If none is set, it throws. Since
		/// PassiveTransfer defaults to true, two default clients pick the source.
		/// </summary>
		internal static FxpServer ValidateFxpPassiveServer( FtpClient sourceClient, FtpClient targetClient )
		{
			FxpServer fxpPassiveServer;
			if( sourceClient.FxpPassiveTransfer )
			{
				fxpPassiveServer = FxpServer.Source;
			}
			else if( targetClient.FxpPassiveTransfer )
			{
				fxpPassiveServer = FxpServer.Target;
			}
			else if( sourceClient.PassiveTransfer )
			{
				fxpPassiveServer = FxpServer.Source;
			}
			else if( targetClient.PassiveTransfer )
			{
				fxpPassiveServer = FxpServer.Target;
			}
			else
			{
				throw new ArgumentException( "For a FXP transfer, either source or target client must be in passive transfert mode" );
			}
			return fxpPassiveServer;
		}

		internal static void ValidateFxpCopyContext( FtpClient sourceClient, string sourceFileName, FtpClient targetClient, string targetFileName )
		{
			if( sourceClient == null )
				throw new ArgumentNullException( "sourceClient" );

			if( targetClient == null )
				throw new ArgumentNullException( "targetClient" );

			if( sourceFileName == null )
				throw new ArgumentNullException( "sourceFileName" );

			if( targetFileName == null )
				throw new ArgumentNullException( "targetFileName" );

			if( sourceFileName.Length == 0 )
				throw new ArgumentException( "The source filename cannot be empty.", "sourceFileName" );

			if( targetFileName.Length == 0 )
				throw new ArgumentException( "The destination filename cannot be empty.", "targetFileName" );

			// Protection, representation and transfer mode must match on both clients, because
			// both servers share one data connection.
			var fxpExc = CreateFxpCopyContextException( sourceClient.DataChannelProtection, targetClient.DataChannelProtection,
					sourceClient.RepresentationType, targetClient.RepresentationType,
					sourceClient.TransferMode, targetClient.TransferMode );
			if( fxpExc != null )
				throw fxpExc;
		}

		#endregion internal static methods

		#region public methods

		/// <summary>
		/// Changes the active listing method used for subsequent retreives
		/// of folders content. The ListingMethod.Automatic and ListingMethod.MachineFormat need
		/// the server to support the AUTH command.
		/// </summary>
		/// <param name="listingMethod">A ListingMethod value.</param>
		public void ChangeListingMethod( ListingMethod listingMethod )
		{
			if( !Enum.IsDefined( typeof( ListingMethod ), listingMethod ) )
				throw new ArgumentException( "Invalid listing method specified", "listingMethod" );

			// Returns early when the method is unchanged, so no FEAT or OPTS is sent. For
			// Automatic, this never matches, because ListingMethod never holds Automatic.
			if( this.ListingMethod == listingMethod )
				return; // do nothing

			if( ( listingMethod == ListingMethod.Automatic ) || ( listingMethod == ListingMethod.MachineFormat ) )
			{
				// Null when FEAT does not list MLST. Automatic then resolves to Standard, and
				// MachineFormat skips the OPTS step.
				string supportedMlstFacts = Xceed.Ftp.Engine.FeaturesFtpCommand.ExtractFeatureInfo( this.GetRawExtendedFeaturesCache(), "MLST" );

				if( listingMethod == ListingMethod.Automatic )
				{
					listingMethod = ( this.ShouldUseMachineListing( supportedMlstFacts ) ? ListingMethod.MachineFormat : ListingMethod.Standard );
				}

				// OPTS is sent only if some fact the parser relies on is present but disabled. A
				// server without the type fact makes ShouldConfigureMachineListingFacts throw
				// here.
				if( ( listingMethod == ListingMethod.MachineFormat ) && this.ShouldConfigureMachineListingFacts( supportedMlstFacts ) )
				{
					// Set (or validates) machine listing facts options with default requirements
					SetMachineListingOptions();
				}
			}

			// Assigned last, so a failure above keeps the previous listing method.
			this.ListingMethod = listingMethod;
		}

		/// <summary>
		/// Sets the machine listing options with default requirements
		/// </summary>
		private void SetMachineListingOptions()
		{
			FtpCommandChannel commandChannel = SetState( FtpClientState.SetMachineListingFacts );

			try
			{
				using( Xceed.Ftp.Engine.SetMachineListingFactsCommand command = new Xceed.Ftp.Engine.SetMachineListingFactsCommand() )
				{
					DoExecuteCommand( commandChannel, command );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SetMachineListingFacts );
			}
		}

		/// <summary>
		/// Checks if the facts option of the supported machine listing need to be configured.
		/// If the type fact is not supported, a exception will be raised.
		/// </summary>
		/// <param name="supportedFacts">The current supported machine listing facts</param>
		/// <returns>True if options need to be configured</returns>
		internal bool ShouldConfigureMachineListingFacts( string supportedFacts )
		{
			if( supportedFacts == null )
				return false;

			bool exists;
			bool isEnabled;

			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Type, out exists, out isEnabled );

			bool isUnifiedExists;
			bool isUnifiedEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Size, out isUnifiedExists, out isUnifiedEnabled );

			bool isModifyExists;
			bool isModifyEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Modify, out isModifyExists, out isModifyEnabled );

			bool isCreateExists;
			bool isCreateEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Create, out isCreateExists, out isCreateEnabled );

			// Type is mandatory. Without it, machine listings cannot tell files from folders, so
			// this throws rather than returning.
			if( !exists )
				throw new InvalidOperationException( string.Format( "To use machine listing method, MLSD command must at least support the '{0}' fact", FtpMachineListingParser.Type ) );

			// verifies if current value of options implies set new options
			if( !exists || isEnabled )
			{
				if( !isUnifiedExists || isUnifiedEnabled )
				{
					if( !isModifyExists || isModifyEnabled )
					{
						return isCreateExists && !isCreateEnabled;
					}
				}
			}

			return true; //set options
		}

		/// <summary>
		/// Checks if the automatic machine listing method should be used.
		/// </summary>
		/// <param name="supportedFacts">Supported mlst facts</param>
		/// <returns>True if machine listing should be used.</returns>
		internal bool ShouldUseMachineListing( string supportedFacts )
		{
			// Automatic chooses machine format only when type, size and modify are all listed.
			// Create is optional, and whether each fact is enabled does not matter here.
			if( supportedFacts == null )
				return false;

			bool exists;
			bool isEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Type, out  exists, out  isEnabled );

			bool isUnifiedSizeExists;
			bool isUnifiedSizeEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Size, out  isUnifiedSizeExists, out  isUnifiedSizeEnabled );

			bool isModifyExists;
			bool isModifyEnabled;
			FtpMachineListingParser.ExtractFactInfo( supportedFacts, FtpMachineListingParser.Modify, out  isModifyExists, out  isModifyEnabled );

			return exists && isUnifiedSizeExists && isModifyExists;
		}

		#endregion public methods

		#region public events

		public event ParsingListingLineEventHandler ParsingListingLine
		{
			add { m_parsingListingLineDelegate += value; }
			remove { m_parsingListingLineDelegate -= value; }
		}

		internal virtual void FireParsingListingLine( ParsingListingLineEventArgs e )
		{
			// Copying the delegate to a local first means a concurrent remove cannot null it
			// between the check and the call.
			ParsingListingLineEventHandler fn = m_parsingListingLineDelegate;
			if( fn != null )
			{
				// Invoke blocks until the target thread runs the handler. If that thread is
				// blocked waiting on this client, it deadlocks, unless it is pumping messages as
				// WaitForAsyncOperation does.
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event CommandSentEventHandler CommandSent
		{
			add { m_commandSentDelegate += value; }
			remove { m_commandSentDelegate -= value; }
		}

		internal virtual void FireCommandSent( CommandSentEventArgs e )
		{
			CommandSentEventHandler fn = m_commandSentDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event ReplyReceivedEventHandler ReplyReceived
		{
			add { m_replyReceivedDelegate += value; }
			remove { m_replyReceivedDelegate -= value; }
		}

		internal virtual void FireReplyReceived( ReplyReceivedEventArgs e )
		{
			ReplyReceivedEventHandler fn = m_replyReceivedDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event System.EventHandler Disconnected
		{
			add { m_disconnectedDelegate += value; }
			remove { m_disconnectedDelegate -= value; }
		}

		internal virtual void FireDisconnected()
		{
			System.EventHandler fn = m_disconnectedDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, System.EventArgs.Empty } );
				else
					fn( this, System.EventArgs.Empty );
			}
		}

		public event FileTransferStatusEventHandler FileTransferStatus
		{
			add { m_fileTransferStatusDelegate += value; }
			remove { m_fileTransferStatusDelegate -= value; }
		}

		internal virtual void FireFileTransferStatus( FileTransferStatusEventArgs e )
		{
			FileTransferStatusEventHandler fn = m_fileTransferStatusDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event TransferringFileEventHandler SendingFile
		{
			add { m_sendingFileDelegate += value; }
			remove { m_sendingFileDelegate -= value; }
		}

		internal virtual void FireSendingFile( TransferringFileEventArgs e )
		{
			TransferringFileEventHandler fn = m_sendingFileDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event TransferringFileEventHandler ReceivingFile
		{
			add { m_receivingFileDelegate += value; }
			remove { m_receivingFileDelegate -= value; }
		}

		internal virtual void FireReceivingFile( TransferringFileEventArgs e )
		{
			TransferringFileEventHandler fn = m_receivingFileDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event System.EventHandler StateChanged
		{
			add { m_stateChangedDelegate += value; }
			remove { m_stateChangedDelegate -= value; }
		}

		internal virtual void FireStateChanged()
		{
			System.EventHandler fn = m_stateChangedDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, System.EventArgs.Empty } );
				else
					fn( this, System.EventArgs.Empty );
			}
		}


		public event MultipleFileTransferErrorEventHandler MultipleFileTransferError
		{
			add { m_multipleFileTransferErrorDelegate += value; }
			remove { m_multipleFileTransferErrorDelegate -= value; }
		}

		internal virtual void FireMultipleFileTransferError( MultipleFileTransferErrorEventArgs e )
		{
			MultipleFileTransferErrorEventHandler fn = m_multipleFileTransferErrorDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		/// <summary>
		/// Only pumps when a SynchronizingObject exists. Without one, events run on the worker
		/// thread and EndExecute simply blocks.
		/// </summary>
		internal virtual void OnWaitingForAsyncOperation( System.IAsyncResult result )
		{
			if( m_synchronizingObject != null )
				WaitForAsyncOperation( result );
		}

		/// <summary>
		/// Polls until done while processing Windows messages, so handlers marshalled through
		/// Invoke can run on the UI thread that is waiting here. The 1 ms sleep keeps the loop from
		/// spinning a full core.
		/// </summary>
		internal static void WaitForAsyncOperation( System.IAsyncResult result )
		{
			// This is a synchronous wait
			while( !result.IsCompleted )
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep( 1 );
			}
		}

		public event CertificateRequiredEventHandler CertificateRequired
		{
			add { m_certificateRequiredDelegate += value; }
			remove { m_certificateRequiredDelegate -= value; }
		}

		internal virtual void FireCertificateRequired( CertificateRequiredEventArgs e )
		{
			CertificateRequiredEventHandler fn = m_certificateRequiredDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		public event CertificateReceivedEventHandler CertificateReceived
		{
			add { m_certificateReceivedDelegate += value; }
			remove { m_certificateReceivedDelegate -= value; }
		}

		internal virtual void FireCertificateReceived( CertificateReceivedEventArgs e )
		{
			CertificateReceivedEventHandler fn = m_certificateReceivedDelegate;
			if( fn != null )
			{
				if( UseSyncObject() )
					m_synchronizingObject.Invoke( fn, new object[] { this, e } );
				else
					fn( this, e );
			}
		}

		#endregion public events

		#region internal properties

		internal FtpCommandChannel CommandChannel
		{
			get
			{
				lock( m_lock )
				{
					return m_commandChannel;
				}
			}
		}

		internal FtpEngine Engine
		{
			get
			{
				return m_engine;
			}
		}

		#endregion internal properties

		#region internal methods

		/// <summary>
		/// Runs under its own busy state, so it must be called from Connected. Connect calls it
		/// after ResetState for that reason.
		/// </summary>
		internal void ChangeProtectedBufferSize( ProtectedBufferSizeFtpCommand protectedBufferSizeCommand )
		{
			FtpCommandChannel commandChannel = SetState( FtpClientState.ChangingProtectedBufferSize );

			try
			{
				using( ProtectedBufferSizeFtpCommand command = new ProtectedBufferSizeFtpCommand() )
				{
					IAsyncResult result = command.BeginExecute( commandChannel, null, null );
					OnWaitingForAsyncOperation( result );
					command.EndExecute( result );
				}
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.ChangingProtectedBufferSize );
			}
		}

		/// <summary>
		/// A null argument queries the server's current SSCN mode without changing it. The reply
		/// must carry a value, because .Value is read unconditionally.
		/// </summary>
		private bool DoSecuredClientNegotiation( FtpCommandChannel commandChannel, bool? setAsClient )
		{
			using( SecuredClientNegotiationCommand command = new SecuredClientNegotiationCommand( setAsClient ) )
			{
				this.DoExecuteCommand( commandChannel, command );
				return command.IsSSLClient.Value;
			}
		}
		/// <summary>
		/// true asks the server to act as SSL client on the next data connection, and false as
		/// server. Used before and after FXP copies.
		/// </summary>
		internal void SetSecuredClientNegotiation( bool isClient )
		{
			FtpCommandChannel commandChannel = SetState( FtpClientState.SettingSecuredClientNegotiation );

			try
			{
				DoSecuredClientNegotiation( commandChannel, isClient );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.SettingSecuredClientNegotiation );
			}
		}

		internal bool GetSecuredClientNegotiation()
		{
			FtpCommandChannel commandChannel = SetState( FtpClientState.GettingSecuredClientNegotiation );

			try
			{
				return DoSecuredClientNegotiation( commandChannel, null );
			}
			finally
			{
				ResetState( commandChannel, FtpClientState.GettingSecuredClientNegotiation );
			}
		}

		#endregion internal methods

		#region private methods

		private bool UseSyncObject()
		{
			// When no marshalling is needed, because the caller is already on the owner's thread,
			// handlers run directly, avoiding a self-Invoke.
			return ( ( m_synchronizingObject != null ) && ( m_synchronizingObject.InvokeRequired ) );
		}

		/// <summary>
		/// Called on every read from a download stream. Exceptions are dropped so a keep-alive
		/// failure never aborts the caller's read.
		/// </summary>
		internal void OnDownloadReadingFromStream( object sender, Xceed.Utils.Streams.DataNotifyStreamArgs args )
		{
			try
			{
				//Send periodically NO OPERATION command to keep the connection alive while no bytes are sent
				this.KeepAlive();
			}
			catch( System.Exception )
			{
				//Do nothing, we are in the middle of sending data, we don't want to throw an exception
			}
		}

		/// <summary>
		/// Completes a GetDownloadStream transfer when the caller closes the stream. It releases
		/// the data stream, ends the sequence to read the final reply, detaches the handlers and
		/// leaves ReceivingFile. Only timeouts propagate out of Close; reply and other errors are
		/// swallowed.
		/// </summary>
		internal void OnDownloadDataStreamClosed( object sender, Xceed.Utils.Streams.NotifyStreamArgs e )
		{
			try
			{
				IAsyncResult sequenceAsyncResult = e.UserData as IAsyncResult;
				Xceed.Utils.Streams.NotifyStream notifyStream = sender as Xceed.Utils.Streams.NotifyStream;
				notifyStream.ClosingStream -= OnDownloadDataStreamClosed;
				notifyStream.ReadingFromStream -= OnDownloadReadingFromStream;

				using( ReceiveFileFtpCommandSequence receiveSequence = sequenceAsyncResult.AsyncState as ReceiveFileFtpCommandSequence )
				{
					try
					{
						// The inner stream is disposed right after being handed back, so the data
						// connection closes before the final reply is awaited.
						using( System.IO.Stream innerStream = notifyStream.InnerStream )
						{
							receiveSequence.RetrieveCommand.ReleaseDataStream( innerStream );
						}
						receiveSequence.EndExecute( sequenceAsyncResult );
					}
					finally
					{
						receiveSequence.FileTransferStatus -= OnSequenceFileTransferStatus;
						receiveSequence.ReceivingFile -= OnSequenceReceivingFile;
						// Runs in finally so the client leaves ReceivingFile even when the
						// server's completion reply is an error.
						ResetState( receiveSequence.CommandChannel, FtpClientState.ReceivingFile );
					}
				}
			}
			catch( FtpReplyException )
			{
				//Do nothing, we are in the middle of sending data, we don't want to throw an exception
			}
			catch( FtpTimeoutException )
			{
				throw;
			}
			catch( System.Exception )
			{
				//Do nothing, we are in the middle of sending data, we don't want to throw an exception
			}
		}

		internal void OnUploadWritingToStream( object sender, Xceed.Utils.Streams.DataNotifyStreamArgs args )
		{
			try
			{
				//Send periodically NO OPERATION command to keep the connection alive while no bytes are sent
				this.KeepAlive();
			}
			catch( System.Exception )
			{
				//Do nothing, we are in the middle of sending data, we don't want to throw an exception
			}
		}

		/// <summary>
		/// Upload counterpart: closing the stream ends STOR/APPE and resets SendingFile. The inner
		/// stream is released here but not disposed.
		/// </summary>
		internal void OnUploadDataStreamClosed( object sender, Xceed.Utils.Streams.NotifyStreamArgs e )
		{
			try
			{
				IAsyncResult sequenceAsyncResult = e.UserData as IAsyncResult;
				Xceed.Utils.Streams.NotifyStream notifyStream = sender as Xceed.Utils.Streams.NotifyStream;
				notifyStream.ClosingStream -= this.OnUploadDataStreamClosed;
				notifyStream.WritingToStream -= this.OnUploadWritingToStream;

				using( SendFileFtpCommandSequence sendSequence = sequenceAsyncResult.AsyncState as SendFileFtpCommandSequence )
				{
					try
					{
						// Releasing the data stream lets the server see end of file before
						// EndExecute waits for its reply.
						sendSequence.StoreCommand.ReleaseDataStream( notifyStream.InnerStream );
						sendSequence.EndExecute( sequenceAsyncResult );
					}
					finally
					{
						sendSequence.FileTransferStatus -= OnSequenceFileTransferStatus;
						sendSequence.SendingFile -= OnSequenceSendingFile;
						ResetState( sendSequence.CommandChannel, FtpClientState.SendingFile );
					}
				}
			}
			catch( FtpReplyException )
			{
				//Do nothing, we are in the middle of writing data, we don't want to throw an exception
			}
			catch( FtpTimeoutException )
			{
				throw;
			}
			catch( System.Exception )
			{
				//Do nothing, we are in the middle of writing data, we don't want to throw an exception
			}
		}

		private void OnCommandSent( object sender, CommandSentEventArgs e )
		{
			// Fire the event.
			FireCommandSent( e );
		}

		private void OnReplyReceived( object sender, ReplyReceivedEventArgs e )
		{
			// Fire the event.
			FireReplyReceived( e );
		}

		/// <summary>
		/// Raised by the channel when the connection drops. ForceState throws ArgumentNullException
		/// if the sender is not an FtpCommandChannel. A stale channel leaves the state untouched,
		/// but the Disconnected event is still raised.
		/// </summary>
		private void OnDisconnected( object sender, EventArgs e )
		{
			// Force the state to be not connected.
			ForceState( sender as FtpCommandChannel, FtpClientState.NotConnected );

			// Fire the event.
			FireDisconnected();

		}

		private void OnParsingListingLine( object sender, ParsingListingLineEventArgs e )
		{
			// Fire the event.
			FireParsingListingLine( e );
		}

		private void OnStateChanged( FtpClientState previousState, FtpClientState newState )
		{
			// Fire the event.
			FireStateChanged();
		}

		internal void OnCertificateReceived( object sender, CertificateReceivedEventArgs e )
		{
			FireCertificateReceived( e );
		}

		internal void OnCertificateRequired( object sender, CertificateRequiredEventArgs e )
		{
			FireCertificateRequired( e );
		}

		internal void OnSequenceReceivingFile( object sender, TransferringFileEventArgs e )
		{
			// Fire the event.
			FireReceivingFile( e );
		}

		internal void OnSequenceSendingFile( object sender, TransferringFileEventArgs e )
		{
			// Fire the event.
			FireSendingFile( e );
		}

		internal void OnSequenceFileTransferStatus( object sender, FileTransferStatusEventArgs e )
		{
			// Fire the event.
			FireFileTransferStatus( e );
		}

		internal void OnSequenceError( object sender, MultipleFileTransferErrorEventArgs e )
		{
			// Fire the event.
			FireMultipleFileTransferError( e );
		}

		#endregion private methods

		#region IProvideFtpCommands Members

		Xceed.Ftp.ListingMethod IProvideFtpCommands.ListingMethod
		{
			get { return ListingMethod; }
		}

		/// <summary>
		/// forceAscii wins over everything. Otherwise, null means no TYPE command is sent and the
		/// server keeps its current type.
		/// </summary>
		Xceed.Ftp.Engine.TypeFtpCommand IProvideFtpCommands.GetTypeCommand( bool forceAscii )
		{
			if( forceAscii )
				return new Xceed.Ftp.Engine.TypeFtpCommand( RepresentationType.Ascii );

			if( SendTypeCommand )
				return new Xceed.Ftp.Engine.TypeFtpCommand( this.RepresentationType );

			return null;
		}

		Xceed.Ftp.Engine.DataFtpCommand IProvideFtpCommands.GetDataCommand()
		{
			// PASV when passive, PORT otherwise, each bound to LocalDataAddress, which may be
			// null.
			if( PassiveTransfer )
				return new Xceed.Ftp.Engine.PassiveFtpCommand( LocalDataAddress );
			else
				return new Xceed.Ftp.Engine.PortFtpCommand( LocalDataAddress );
		}

		#endregion

		#region private methods

		/// <summary>
		/// Gets a safe command channel for use by the FTP client.
		/// </summary>
		/// <returns>An FtpCommandChannel instance.</returns>
		private FtpCommandChannel GetSafeCommandChannel()
		{
			lock( m_lock )
			{
				// Created once per connection. Handlers are attached here and removed in
				// ReleaseCommandChannel, so each connection subscribes exactly once.
				if( m_commandChannel == null )
				{
					m_commandChannel = m_engine.CreateCommandChannel();

					// Add the event handlers.
					m_commandChannel.CommandSent += OnCommandSent;
					m_commandChannel.ReplyReceived += OnReplyReceived;
					m_commandChannel.Disconnected += OnDisconnected;
					m_commandChannel.CertificateReceived += OnCertificateReceived;
					m_commandChannel.CertificateRequired += OnCertificateRequired;
					// The parser list event is tied to the channel's lifetime too, so listing-line
					// events stop after a disconnect releases the channel.
					m_parsers.ParsingListingLine += OnParsingListingLine;
				}

				return m_commandChannel;
			}
		}

		/// <summary>
		/// Releases the command channel set of event handlers.
		/// </summary>
		private void ReleaseCommandChannel()
		{
			lock( m_lock )
			{
				if( m_commandChannel != null )
				{
					// Remove the event handlers.
					m_commandChannel.CommandSent -= OnCommandSent;
					m_commandChannel.ReplyReceived -= OnReplyReceived;
					m_commandChannel.Disconnected -= OnDisconnected;
					m_commandChannel.CertificateReceived -= OnCertificateReceived;
					m_commandChannel.CertificateRequired -= OnCertificateRequired;
					// Must mirror every subscription in GetSafeCommandChannel. A missing remove
					// would raise events twice after a reconnect.
					m_parsers.ParsingListingLine -= OnParsingListingLine;

					// Clearing the field is what makes the next Connect create a fresh channel.
					m_commandChannel = null;
				}
			}
		}

		#endregion private methods

		#region private fields

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time a line
		/// of a folder listing is parsed.
		/// </summary>
		internal ParsingListingLineEventHandler m_parsingListingLineDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time the FTP
		/// client sends a command to the server.
		/// </summary>
		internal CommandSentEventHandler m_commandSentDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time a server
		/// reply is received.
		/// </summary>
		internal ReplyReceivedEventHandler m_replyReceivedDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time the
		/// client is disconnected from the FTP server.
		/// </summary>
		internal System.EventHandler m_disconnectedDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time the client
		/// transfered a chunk of data for the file transfer currently in progress.
		/// </summary>
		internal FileTransferStatusEventHandler m_fileTransferStatusDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked when the transfer of a
		/// file to the server has started.
		/// </summary>
		internal TransferringFileEventHandler m_sendingFileDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked when the transfer of a
		/// file from the server has started.
		/// </summary>
		internal TransferringFileEventHandler m_receivingFileDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time the state of the
		/// client's command channel changed.
		/// </summary>
		internal System.EventHandler m_stateChangedDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time a file
		/// transfer or any error error occurred (file not found, bad filename, garbage in local filename).
		/// </summary>
		internal MultipleFileTransferErrorEventHandler m_multipleFileTransferErrorDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked when the client needs
		/// a certificate from the users to resume a secure session with the FTP server.
		/// </summary>
		internal CertificateRequiredEventHandler m_certificateRequiredDelegate;

		/// <summary>
		/// The delegate that encapsulates the event handler invoked every time a certificate
		/// is received from the FTP server.
		/// </summary>
		internal CertificateReceivedEventHandler m_certificateReceivedDelegate;

		#endregion private fields

		#region private fields

		private ListingMethod m_currentListingMethod;
		private bool m_preAllocateStorage;
		private FtpClientState m_state;
		private ProxyClient m_proxy;
		internal TransferMode m_transferMode;
		private System.ComponentModel.ISynchronizeInvoke m_synchronizingObject;
		/// <summary>
		/// Passive defaults to true, which also makes the source the passive FXP server when
		/// neither client is configured.
		/// </summary>
		private bool m_passiveTransfer = true;
		private bool m_fxpPassiveTransfer = false;

		// Defaults to binary.
		private RepresentationType m_representationType = RepresentationType.Binary;

		// Let's create a listing parser instance.
		private FtpListingParserList m_parsers = new FtpListingParserList();

		// Defaults to true to be compatible with earlier versions of this class.
		private bool m_sendTypeCommand = true;

		// cache for the Raw extended feature
		protected StringList m_rawExtendedFeatureCache = null;

		/// <summary>
		/// The default assumes '/' separators. Set this to zero for servers that use other
		/// separators, so paths pass through unchanged.
		/// </summary>
		private char m_serverFolderSeparator = '/';

		//Counter for the KeepAlive sent by the Ftp Client
		System.DateTime m_lastKeepAlive = System.DateTime.Now;

		#endregion private fields

		private DataChannelProtection m_currentDataChannelprotection;

		private Xceed.Ftp.Engine.FtpCommandChannel m_commandChannel;

		/// <summary>
		/// A default of 8192 bytes, shared by all instances through the static property.
		/// </summary>
		private static int m_dataTransferBufferSize = 8192;

		private bool m_sendTelnetInterruptSignal;

		private Xceed.Ftp.Engine.FtpEngine m_engine = new Xceed.Ftp.Engine.FtpEngine();

		private string m_hostName = string.Empty;

		/// <summary>
		/// Guards m_state and m_commandChannel. Events are always raised after it is released.
		/// </summary>
		private object m_lock = new object();
	}
}
