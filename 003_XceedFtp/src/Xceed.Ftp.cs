/*
 * Keeps a pool of FtpClient sessions to one FTP server, plus a short-lived cache of folder
 * listings, and declares a small ApplicationException subclass. The constructors fix the server
 * identity, credentials and TLS options. The properties hold session settings: CreateConnection
 * applies them when it connects a client, and UpdateProperties applies them again each time a
 * client is handed out. Callers take a client from AcquireConnection and give it back through
 * ReleaseConnection, which puts it back in the pool while it is still connected. GetItemInfo and
 * FolderExists check the per-folder listing cache before they contact the server, and Disconnected
 * events remove dead clients from the pool.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Ftp
{
	/// <summary>
	/// Exception type that only passes its message and optional inner exception to
	/// ApplicationException.
	/// </summary>
	[Serializable]
	public class QuickFtpException : ApplicationException
	{
	    public QuickFtpException( string message )
        : base( message )
	    {
	    }
	    
	    public QuickFtpException( string message, Exception inner )
        : base( message, inner )
	    {
	    }
	}

	public sealed class FtpConnection : IDisposable
	{
	    /// <summary>
	    /// A cached folder listing counts as fresh for five minutes after it is stored or
	    /// refreshed; GetItemInfo, FolderExists and UpdateFolderInfo all use this lifetime.
	    /// </summary>
	    private static readonly TimeSpan DefaultItemInfoDuration = new TimeSpan( 0, 5, 0 );

	    // Private members
		private IPEndPoint m_localAddress;
		private IPEndPoint m_localDataAddress;
		private bool m_passiveTransfer = true;
		private bool m_preAllocateStorage;
		private bool m_sendTypeCommand = true;
		private char m_serverFolderSeparator = '/';
		private int m_timeout = 30;
		private TextWriter m_traceWriter;
		private DataChannelProtection m_dataChannelProtection = DataChannelProtection.Private;
		private RepresentationType m_defaultRepresentationType = RepresentationType.Binary;
		private Encoding m_encoding = Encoding.UTF8;
		private int m_keepAliveInterval;
		private bool m_useRemoteAddress;
		private bool m_clearCommandChannel;
		private FxpTransferPolicy m_fxpTransferPolicy;
		private bool m_fxpPassiveTransfer = true;

		/// <summary>
		/// Guards m_connections and the disposed check. Dispose sets m_disposed outside this lock,
		/// but ReleaseConnection reads the flag under it.
		/// </summary>
		private object m_connectionsLock = new object();
		/// <summary>
		/// Idle, connected clients used as a stack: AcquireConnection takes from the end, so the
		/// most recently released client is reused first. Clients that are currently acquired are
		/// not in this list.
		/// </summary>
		private System.Collections.Generic.List<FtpClient> m_connections = new System.Collections.Generic.List<FtpClient>();
		/// <summary>
		/// Maps a working-folder path to its VolatileFtpFolderInfo listing cache. Entries are added
		/// but never removed; DiscardFolderInfo only marks them discarded.
		/// </summary>
		private Hashtable m_folderInfos = new Hashtable();

		// Private variables
		private bool m_disposed;
		private IPEndPoint m_serverAddress;
		private string m_hostName;
		private int m_port = 21;
		private string m_userName;
		private string m_password;
		private TransferMode m_transferMode;
		private ListingMethod m_listingMethod;
		/// <summary>
		/// Template parsers. Each client gets fresh instances of these types from UpdateProperties,
		/// not these objects themselves.
		/// </summary>
		private FtpListingParserList m_listingParsers = new FtpListingParserList();
		private ISynchronizeInvoke m_synchronizingObject;
		private bool m_sendTelnetInterruptSignal;
		private AuthenticationMethod m_authenticationMethod = AuthenticationMethod.None;
		private VerificationFlags m_verificationFlags = VerificationFlags.None;
		private Certificate m_clientCertificate;
		private bool m_implicitSsl;
		private ProxyClient m_proxy = null;

        /// <summary>
        /// Stores the identity and credentials only; no connection is opened until a client is
        /// first acquired. Port may be 0, the lowest value IPEndPoint allows.
        /// </summary>
        public FtpConnection( string hostName, int port, string userName, string password )
        {
            Licenser.VerifyLicense( FeatureID.FileSystem );
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );
			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );
			if( port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort )
				ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The port is out of range." );
			if( userName == null )
				throw new ArgumentNullException( "userName" );
			if( password == null )
				throw new ArgumentNullException( "password" );

			this.m_hostName = hostName;
			this.m_port = port;
			this.m_userName = userName;
			this.m_password = password;

            this.InitParsers();
        }
		
        public FtpConnection( string hostName, string userName, string password )
        : this( hostName, 21, userName, password )
        {
		}

        /// <summary>
        /// Without credentials, m_userName stays null, so CreateConnection calls the parameterless
        /// Login.
        /// </summary>
        public FtpConnection( string hostName, int port )
        {
            Licenser.VerifyLicense( FeatureID.FileSystem );
			if( hostName == null )
				throw new ArgumentNullException( "hostName" );
			if( hostName.Length == 0 )
				throw new ArgumentException( "The hostName cannot be empty.", "hostName" );
			if( port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort )
				ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The port is out of range." );

			this.m_hostName = hostName;
			this.m_port = port;

            this.InitParsers();
        }
        
        public FtpConnection( string hostName )
        : this( hostName, 21 )
		{
		}

        /// <summary>
        /// With an endpoint, CreateConnection connects to that address directly unless implicit SSL
        /// is requested.
        /// </summary>
        public FtpConnection( IPEndPoint serverAddress, string userName, string password )
        {
            Licenser.VerifyLicense( FeatureID.FileSystem );
			if( serverAddress == null )
				throw new ArgumentNullException( "serverAddress" );
			if( userName == null )
				throw new ArgumentNullException( "userName" );
			if( password == null )
				throw new ArgumentNullException( "password" );

			this.m_serverAddress = serverAddress;
			this.m_userName = userName;
			this.m_password = password;

            this.InitParsers();
		}

        public FtpConnection( IPEndPoint serverAddress )
        {
            Licenser.VerifyLicense( FeatureID.FileSystem );
			if( serverAddress == null )
				throw new ArgumentNullException( "serverAddress" );
            
			this.m_serverAddress = serverAddress;

            this.InitParsers();
		}

        public FtpConnection( string hostName, int port, 
            string userName, string password,
            AuthenticationMethod authenticationMethod,
            VerificationFlags verificationFlags,
            Certificate clientCertificate,
            DataChannelProtection dataChannelProtection,
            bool implicitAuthentication )
        : this( hostName, port, userName, password )
        {
            // Rejects any flag outside SslAuto and Implicit; the next check also refuses SslAuto
            // combined with Tls.
            if( ( authenticationMethod & ~ ( AuthenticationMethod.SslAuto | AuthenticationMethod.Implicit ) ) != 0 )
				throw new ArgumentException( "Invalid enumeration value.", "authenticationMethod" );
            if( ( ( authenticationMethod & AuthenticationMethod.SslAuto ) != 0 ) && ( ( authenticationMethod & AuthenticationMethod.Tls ) != 0 ) )
                throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "authenticationMethod" );
            // Data channel protection is validated only when some authentication is requested;
            // otherwise any value is stored unchecked.
            if( authenticationMethod != AuthenticationMethod.None )
            {
                if( !Enum.IsDefined( typeof( DataChannelProtection ), dataChannelProtection ) )
                    throw new ArgumentException( "Unknown data channel protection.", "dataChannelProtection" );
            }

            this.m_authenticationMethod = authenticationMethod;
            this.m_verificationFlags = verificationFlags;
            this.m_clientCertificate = clientCertificate;
            this.m_dataChannelProtection = dataChannelProtection;
            this.m_implicitSsl = implicitAuthentication;
        }

        /// <summary>
        /// Same TLS validation as the credentialed overload, but the later Login call is anonymous
        /// because no user name is stored.
        /// </summary>
        public FtpConnection( string hostName, int port,
            AuthenticationMethod authenticationMethod,
            VerificationFlags verificationFlags,
            Certificate clientCertificate,
            DataChannelProtection dataChannelProtection, 
            bool implicitAuthentication )
        : this( hostName, port )
        {
            if( ( authenticationMethod & ~ ( AuthenticationMethod.SslAuto | AuthenticationMethod.Implicit ) ) != 0 )
                throw new ArgumentException( "Invalid enumeration value.", "authenticationMethod" );
            if( ( ( authenticationMethod & AuthenticationMethod.SslAuto ) != 0 ) && ( ( authenticationMethod & AuthenticationMethod.Tls ) != 0 ) )
                throw new ArgumentException( "Invalid authentication method.  Can't use SSL and TLS value at the same time.", "authenticationMethod" );
            if( authenticationMethod != AuthenticationMethod.None )
            {
                if( !Enum.IsDefined( typeof( DataChannelProtection ), dataChannelProtection ) )
                    throw new ArgumentException( "Unknown data channel protection.", "dataChannelProtection" );
            }

            this.m_authenticationMethod = authenticationMethod;
            this.m_verificationFlags = verificationFlags;
            this.m_clientCertificate = clientCertificate;
            this.m_dataChannelProtection = dataChannelProtection;
            this.m_implicitSsl = implicitAuthentication;
        }

        public string HostName
		{
			get { return this.m_hostName; }
		}

		public TransferMode TransferMode
		{
			get { return this.m_transferMode; }
			// Transfer mode is applied only in CreateConnection, so changing it is refused while
			// pooled clients exist. The check counts only idle clients, not those currently
			// acquired.
			set 
			{
                // The licence is checked before the disposed check, so ZLib mode on a disposed
                // object can still fail on licensing first.
                if( value == TransferMode.ZLibCompressed )
                    Licenser.VerifyLicense( FeatureID.ModeZ );

                this.CheckIfDisposed();
				if( this.m_connections.Count > 0 )
					throw new NotSupportedException( "Cannot set TransferMode once connections have been made to the FTP server." );

				this.m_transferMode = value;
			}
		}
		
		public bool SendTelnetInterruptSignal
		{
			get { return this.m_sendTelnetInterruptSignal; }
			set { this.m_sendTelnetInterruptSignal = value; }
		}

		public int Port
		{
			get { return this.m_port; }
		}

		public ProxyClient Proxy
		{
			get { return this.m_proxy; }
			// The proxy is passed to each client only in CreateConnection, so it can be set once
			// and only before any client is pooled.
			set 
			{
				if( value == null )
					throw new ArgumentNullException( "Proxy" );
				if( this.m_proxy != null )
					throw new NotSupportedException( "Cannot set a proxy more than once on an FtpConnection." );
				if( this.m_connections.Count > 0 )
					throw new NotSupportedException( "Cannot set a proxy once connections have been made to the FTP server." );

				this.m_proxy = value;
			}
		}

		public String UserName
		{
			get { return this.m_userName; }
		}

		public String Password
		{
			get { return this.m_password; }
		}

		public IPEndPoint ServerAddress
		{
			get { return this.m_serverAddress; }
		}

		public ISynchronizeInvoke SynchronizingObject
		{
			get { return this.m_synchronizingObject; }
			set { this.m_synchronizingObject = value; }
		}

		public bool PassiveTransfer
		{
			get { return this.m_passiveTransfer; }
			// Copied to the client each time a client is acquired, so a change takes effect on the
			// next AcquireConnection.
			set 
			{
				this.CheckIfDisposed();
				this.m_passiveTransfer = value; 
			}
		}

		public FtpListingParserList ListingParsers
		{
			get { return this.m_listingParsers; }
		}

		/// <summary>
		/// Default parser order, as seen by whatever walks ListingParsers: DOS, Unix, AS/400, VMS.
		/// </summary>
		private void InitParsers()
		{
			this.m_listingParsers.Add( new FtpDosListingParser() );
			this.m_listingParsers.Add( new FtpUnixListingParser() );
			this.m_listingParsers.Add( new FtpAS400ListingParser() );
			this.m_listingParsers.Add( new FtpVmsListingParser() );
		}

		public IPEndPoint LocalAddress
		{
			get { return this.m_localAddress; }
			// The local address binds the control connection when it is created, so pooled clients
			// are disconnected and dropped to make later acquires create fresh clients on the new
			// address.
			set 
			{ 
				this.CheckIfDisposed();
				this.m_localAddress = value;
				this.ClearConnections();
			}
		}

		public IPEndPoint LocalDataAddress
		{
			get { return this.m_localDataAddress; }
			set 
			{ 
				this.CheckIfDisposed();
				this.m_localDataAddress = value; 
			}
		}

		public bool PreAllocateStorage
		{
			get { return this.m_preAllocateStorage; }
			set 
			{ 
				this.CheckIfDisposed();
				this.m_preAllocateStorage = value; 
			}
		}

		public bool SendTypeCommand
		{
			get { return this.m_sendTypeCommand; }
			set 
			{ 
				this.CheckIfDisposed();
				this.m_sendTypeCommand = value; 
			}
		}

		public char ServerFolderSeparator
		{
			get { return this.m_serverFolderSeparator; }
			set 
			{ 
				this.CheckIfDisposed();
				// Allows zero or printable ASCII from space (0x20) through 0x7F; for example a tab
				// (0x09) or 'é' (0xE9) throws.
				if( value != 0 && ( value < ' ' || value > '\x007f' ) )
					throw new ArgumentException( "Only standard ASCII chars are permitted, " +
						"or zero to disable folder separator replacement.", "ServerFolderSeparator" );

				this.m_serverFolderSeparator = value;
			}
		}

		public int Timeout
		{
			get { return this.m_timeout; }
			set 
			{ 
				this.CheckIfDisposed();
				// Zero is accepted. Only negatives are rejected.
				if( value < 0 )
					ThrowException.ThrowArgumentOutOfRangeException( "Timeout", value, "The timeout value cannot be less than zero." );

				this.m_timeout = value;
			}
		}

		public TextWriter TraceWriter
		{
			get { return this.m_traceWriter; }
			// Unlike most settings, the trace writer is also pushed to idle pooled clients at
			// once. Clients currently acquired keep their old writer until they are recreated.
			set 
			{ 
				this.CheckIfDisposed();
				this.m_traceWriter = value;
				lock( this.m_connectionsLock )
				{
					foreach( FtpClient client in this.m_connections )
						client.TraceWriter = value;
				}
			}
		}

		public DataChannelProtection DataChannelProtection
		{
			get { return this.m_dataChannelProtection; }
		}
		
		public RepresentationType DefaultRepresentationType
		{
			get { return this.m_defaultRepresentationType; }
			set 
			{
				this.CheckIfDisposed();
				if( !Enum.IsDefined( typeof( RepresentationType ), value ) )
					throw new ArgumentException( "Unknown representation type.", "RepresentationType" );

				this.m_defaultRepresentationType = value;
			}
		}

		public int KeepAliveInterval
		{
			get { return this.m_keepAliveInterval; }
			set 
			{
				this.CheckIfDisposed();
				if( value < 0 )
					ThrowException.ThrowArgumentOutOfRangeException( "KeepAliveInterval", value, "The keep alive interval value cannot be less than zero." );

				this.m_keepAliveInterval = value;
			}
		}

		/// <summary>
		/// No disposed check here, unlike most setters; UpdateProperties copies the encoding on
		/// each acquire.
		/// </summary>
		public Encoding Encoding
		{
			get { return this.m_encoding; }
			set 
			{
				if( value == null )
					throw new ArgumentNullException( "Encoding" );

				this.m_encoding = value;
			}
		}

		public bool UseRemoteAddress
		{
            get{ return this.m_useRemoteAddress;}
            set{ this.m_useRemoteAddress = value;}
		}

		public bool ClearCommandChannel
		{
            get { return this.m_clearCommandChannel; }
            set { this.m_clearCommandChannel = value;}
		}

		public FxpTransferPolicy FxpTransferPolicy
		{
            get { return this.m_fxpTransferPolicy; }
            set {this.m_fxpTransferPolicy=value;}
		}
		
		public bool FxpPassiveTransfer
		{
            get { return this.m_fxpPassiveTransfer; }
            set { this.m_fxpPassiveTransfer = value;}
		}
		
		/// <summary>
		/// Listing method is applied only in CreateConnection, so it cannot change while idle
		/// clients exist.
		/// </summary>
		public ListingMethod ListingMethod
		{
			get { return this.m_listingMethod; }
			set 
			{
				this.CheckIfDisposed();
				if( this.m_connections.Count > 0 )
					throw new NotSupportedException( "Cannot set ListingMethod once connections have been made to the FTP server." );
				this.m_listingMethod = value;
			}
		}

		/// <summary>
		/// Opens, configures and logs in a brand-new client, then pools it, so a successful test
		/// leaves one ready connection for later use.
		/// </summary>
		public void TestConnection()
		{
			FtpClient client = AcquireConnection();
			ReleaseConnection( client );
		}

		/// <summary>
		/// Disconnects only idle pooled clients; clients that callers are still holding are
		/// untouched.
		/// </summary>
		public void CloseConnections()
		{
			ClearConnections();
		}

		public event ParsingListingLineEventHandler ParsingListingLine;
		
		public event CertificateReceivedEventHandler CertificateReceived;
		
		public event CertificateRequiredEventHandler CertificateRequired;

		/// <summary>
		/// The false flag makes use of this event a compiler warning rather than an error.
		/// </summary>
		[Obsolete( "This event is obsolete and has been replaced with the SynchronizingObject property. " +
			"If the SynchronizingObject property has been set, this event will be ignored.", false )]

		public event EventHandler WaitingForAsyncOperation;

		/// <summary>
		/// Always creates a new client and never takes one from the pool, and it does not change
		/// folder.
		/// </summary>
		internal FtpClient AcquireConnection()
		{
			FtpClient client = CreateConnection();
			UpdateProperties( client );
			return client;
		}

        internal FtpClient AcquireConnection( string workingFolder )
        {
            return this.AcquireConnection( workingFolder, false );
        }

		/// <summary>
		/// Pops an idle client or creates one, changes to workingFolder, then reapplies current
		/// settings. If the folder change fails, the client goes back to the pool (if still
		/// connected) and either null is returned or the exception is rethrown.
		/// </summary>
		internal FtpClient AcquireConnection( string workingFolder, bool ignoreNonExisting )
		{
			this.CheckIfDisposed();
			FtpClient client = null;
			lock( this.m_connectionsLock )
			{
				if( this.m_connections.Count > 0 )
				{
					client = this.m_connections[ this.m_connections.Count - 1 ];
					this.m_connections.RemoveAt( this.m_connections.Count - 1 );
				}
			}

			if( client == null )
				client = CreateConnection();

            try
            {
                // The folder change happens before UpdateProperties, so a failed change never gets
                // refreshed parsers or settings.
                client.ChangeCurrentFolder( workingFolder );
            }
            catch
            {
                this.ReleaseConnection( client );                
                if( ignoreNonExisting )
                    return null;
               throw;
            }
			UpdateProperties( client );
			return client;
		}

		/// <summary>
		/// Callers must hand back every client they acquire. A client that is no longer connected
		/// is dropped. After disposal the client is neither pooled nor disconnected here.
		/// </summary>
		internal void ReleaseConnection( FtpClient client )
		{
			if( !client.Connected )
			    return;   
			lock( this.m_connectionsLock )
			{
				if( !this.m_disposed )
					this.m_connections.Add( client );
			}
		}

		/// <summary>
		/// A null name throws, while a null folder or empty name yields FtpItemInfo.Empty. A
		/// missing or expired cache entry is refreshed from a full folder listing, and the lookup
		/// is then answered from the cache.
		/// </summary>
		internal FtpItemInfo GetItemInfo( string workingFolder, string name )
		{
			if( name == null )
				throw new ArgumentNullException( "name" );
			if( workingFolder == null || name.Length == 0 )
				return FtpItemInfo.Empty;

			VolatileFtpFolderInfo folderInfo = null;
			if( this.m_folderInfos.Contains( workingFolder ) )
				folderInfo = this.m_folderInfos[ workingFolder ] as VolatileFtpFolderInfo;

			if( folderInfo == null || folderInfo.Expired )
			{
				// Passing true makes a missing folder return null here, so this method returns
				// null rather than FtpItemInfo.Empty in that case.
				FtpClient client = this.AcquireConnection( workingFolder, true );
				FtpItemInfoList folderContents = null;
				if( client == null )
				    return null;
				try
				{
					folderContents = client.GetFolderContents();
				}
				catch( Exception exception )
				{
					// Any listing failure is wrapped with the folder that failed. The finally
					// block still returns the client, and ReleaseConnection drops it if the
					// failure disconnected it.
					throw new FileSystemIOException(
						"An error occured while retrieving a folder's listing information.",
						new FtpFolder( this, workingFolder ), exception );
				}
				finally
				{
					this.ReleaseConnection( client );
				}

				// An expired entry is refreshed in place rather than replaced, so any holder of
				// the existing VolatileFtpFolderInfo sees the new listing.
				if( folderInfo == null )
				{
					folderInfo = new VolatileFtpFolderInfo( folderContents, DefaultItemInfoDuration );
					this.m_folderInfos.Add( workingFolder, folderInfo );
				}
				else
					folderInfo.Update( folderContents, DefaultItemInfoDuration );
			}

			return folderInfo.GetItemInfo( name );
		}

		/// <summary>
		/// A cached, unexpired listing counts as proof of existence without contacting the server.
		/// Otherwise existence is tested by changing into the folder, and the connection goes back
		/// to the pool.
		/// </summary>
		internal bool FolderExists( string workingFolder )
		{
			if( workingFolder == null )
				throw new ArgumentNullException( "workingFolder" );

			if( this.m_folderInfos.Contains( workingFolder ) 
				&& !((VolatileFtpFolderInfo)this.m_folderInfos[workingFolder]).Expired )
				return true;

			FtpClient client = this.AcquireConnection( workingFolder, true );
			if( client == null )
				return false;
			this.ReleaseConnection( client );
			return true;
		}

		/// <summary>
		/// Lets callers store a listing they already fetched, so a later GetItemInfo within five
		/// minutes needs no server round trip.
		/// </summary>
		internal void UpdateFolderInfo( string workingFolder, FtpItemInfoList items )
		{
			if( this.m_folderInfos.Contains( workingFolder ) )
				((VolatileFtpFolderInfo)this.m_folderInfos[ workingFolder ]).Update( items, DefaultItemInfoDuration );
			else
			{
				VolatileFtpFolderInfo folderInfo = new VolatileFtpFolderInfo( items, DefaultItemInfoDuration );
				this.m_folderInfos.Add( workingFolder, folderInfo );
			}
		}

		/// <summary>
		/// Marks as discarded the cache entry for workingFolder and every entry below it; the table
		/// entries stay.
		/// </summary>
		internal void DiscardFolderInfo( string workingFolder )
		{
            if( workingFolder == null )
                throw new ArgumentNullException( "workingFolder" );

			ArrayList keysToRemove = new ArrayList();
			ICollection allKeys = this.m_folderInfos.Keys;
			string checkFolderName = workingFolder;
			// Appending the separator keeps sibling names from matching. With '\' as separator,
			// "\data" becomes "\data\", which matches "\data\logs" but not "\database". The root,
			// already the separator, is left as is.
			if( checkFolderName != System.IO.Path.DirectorySeparatorChar.ToString() )
				checkFolderName += Path.DirectorySeparatorChar;
			
            foreach( string key in allKeys )
				if( key.StartsWith( checkFolderName ) )
					keysToRemove.Add( this.m_folderInfos[ key ] );
			// The folder itself does not start with its own prefix plus separator, so it is added
			// separately.
			if( this.m_folderInfos.Contains( workingFolder ) )
				keysToRemove.Add( this.m_folderInfos[ workingFolder ] );

			for( int i = 0; i < keysToRemove.Count; i++ )
			{
				VolatileFtpFolderInfo folderInfo = keysToRemove[ i ] as VolatileFtpFolderInfo;
				if( folderInfo != null )
					folderInfo.Discard();
			}
		}

		/// <summary>
		/// Runs on every acquire so pooled clients pick up settings changed since they were
		/// created. Parsers are recreated per client with each type's parameterless constructor, so
		/// a client never shares parser objects with this connection.
		/// </summary>
		private void UpdateProperties( FtpClient client )
		{
			client.ListingParsers.Clear();
			foreach( FtpListingParser clientParser in this.ListingParsers )
			{
				try
				{
					FtpListingParser parser = (FtpListingParser)Activator.CreateInstance( clientParser.GetType() );
					client.ListingParsers.Add( parser );
				}
				catch( System.Reflection.TargetInvocationException exc )
				{
					// Rethrows the exception the parser constructor raised instead of the
					// reflection wrapper.
					throw exc.InnerException;
				}
				catch( MissingMethodException )
				{
				    throw new NotSupportedException( "An FtpListingParser-derived classes must implement a parameterless constructor in order to be used with an FtpConnection." );
                }
				catch( Exception exc )
				{
					throw new FtpInternalException( "An unexpected error occurred while creating a copy of an FtpListingParser.", exc );
				}
			}
			client.Encoding = this.Encoding;
			client.LocalDataAddress = this.LocalDataAddress;
			client.PassiveTransfer = this.PassiveTransfer;
			client.PreAllocateStorage = this.PreAllocateStorage;
			client.SendTypeCommand = this.SendTypeCommand;
			client.ServerFolderSeparator = this.ServerFolderSeparator;
			client.Timeout = this.Timeout;
			client.KeepAliveInterval = this.KeepAliveInterval;
			client.FxpPassiveTransfer = this.FxpPassiveTransfer;
			client.SendTelnetInterruptSignal = this.SendTelnetInterruptSignal;

			// Fills in identity learned from the connected client. Once a client reports a server
			// address, later CreateConnection calls connect to that endpoint directly instead of
			// the host name, unless implicit SSL is used.
			if( string.IsNullOrEmpty( m_hostName ) )
				m_hostName = client.HostName;
			m_serverAddress = client.ServerAddress;
			if( m_serverAddress != null )
				m_port = m_serverAddress.Port;
		}

		/// <summary>
		/// Builds, connects, authenticates and logs in a new client, hooking its events so they are
		/// forwarded from this connection. The returned client is not yet in the pool.
		/// </summary>
		private FtpClient CreateConnection()
		{
			this.CheckIfDisposed();

			FtpClient client = new FtpClient();
			client.Disconnected += new EventHandler( FtpClient_Disconnected );
			client.ParsingListingLine += new ParsingListingLineEventHandler( FtpClient_ParsingListingLine );
			client.CertificateRequired += new CertificateRequiredEventHandler( FtpClient_CertificateRequired );
			client.CertificateReceived += new CertificateReceivedEventHandler( FtpClient_CertificateReceived );
			client.TraceWriter = this.TraceWriter;
			client.Encoding = this.Encoding;
			client.LocalAddress = this.LocalAddress;
			client.Proxy = this.Proxy;
			client.ServerFolderSeparator = this.ServerFolderSeparator;
			client.Timeout = this.Timeout;
			client.SynchronizingObject = this.m_synchronizingObject;
			client.UseRemoteAddress = this.UseRemoteAddress;

            try
            {
                // Implicit SSL always connects by host name. It uses port 990 when the stored port
                // is 0: with host "ftp.example" and port 0 it connects to port 990, while port
                // 2121 is used as given. Plain connections use the stored endpoint when one is
                // known.
                if( m_serverAddress == null || ( m_authenticationMethod != AuthenticationMethod.None && m_implicitSsl ) )
                {
                    if( m_authenticationMethod != AuthenticationMethod.None && m_implicitSsl )
                        client.Connect( m_hostName, (m_port == 0 ? 990 : m_port), 
                            m_authenticationMethod, m_verificationFlags, m_clientCertificate );
                    else if( m_port == 0 )
				        client.Connect( m_hostName );
                    else
					    client.Connect( m_hostName, m_port );
                }
                else
				    client.Connect( m_serverAddress );
            }
            catch
            {
                // Make sure event handlers are cleaned up.
                client.TraceWriter = null;
                // Unhooking stops a client that never connected from keeping this connection alive
                // through its delegates or raising forwarded events.
                client.CertificateReceived -= 
                    new CertificateReceivedEventHandler( FtpClient_CertificateReceived );
                client.CertificateRequired -= 
                    new CertificateRequiredEventHandler( FtpClient_CertificateRequired );
                client.ParsingListingLine -=
                    new ParsingListingLineEventHandler( FtpClient_ParsingListingLine );
                client.Disconnected -= 
                    new EventHandler( FtpClient_Disconnected );

                throw;
            }
			try
			{
                // Explicit TLS is negotiated after connecting and before login, so credentials
                // travel over the secured channel. Implicit SSL was already set up by the Connect
                // overload above.
                if( m_authenticationMethod != AuthenticationMethod.None && !m_implicitSsl )
                    client.Authenticate( m_authenticationMethod, m_verificationFlags,
                        m_clientCertificate, m_dataChannelProtection );
                if( m_userName == null )
                {
                    client.Login();
                }
                else
                    client.Login( m_userName, m_password );
				if( m_transferMode != TransferMode.Stream )
					client.ChangeTransferMode( m_transferMode );
				if( this.m_listingMethod != client.ListingMethod )
					client.ChangeListingMethod( this.m_listingMethod );
				// Drops command-channel protection only after login, so credentials were sent
				// while the channel was still protected.
				if( m_authenticationMethod != AuthenticationMethod.None && this.ClearCommandChannel )
					client.ClearCommandChannel();
				return client;
			}
			catch
			{
				// Errors from the disconnect are swallowed so the original login or setup
				// exception is the one rethrown.
				try
				{
				    client.Disconnect();
				}
				catch
				{
				}
				throw;
			}
		}

		/// <summary>
		/// Empties the pool under the lock but disconnects outside it, so slow network shutdowns do
		/// not block other threads acquiring or releasing. Disconnect errors are ignored.
		/// </summary>
		private void ClearConnections()
		{
			ArrayList disconnectList = new ArrayList();
			lock( this.m_connectionsLock )
			{
				disconnectList.AddRange( this.m_connections );
				this.m_connections.Clear();
			}
			foreach( FtpClient client in disconnectList )
			{
				if( !client.Connected )
					continue;
				
			    try
				{
					client.Disconnect();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Forwarded events carry this FtpConnection as sender, not the underlying FtpClient; the
		/// local copy of the delegate avoids a race with a subscriber leaving between the null test
		/// and the call.
		/// </summary>
		private void FtpClient_ParsingListingLine( object sender, ParsingListingLineEventArgs e )
		{
			ParsingListingLineEventHandler ev = this.ParsingListingLine;
			if( ev != null )
				ev( this, e );
		}

		/// <summary>
		/// Removes a client that dropped its connection from the idle pool and unhooks every
		/// handler CreateConnection attached, so a dead client is never handed out again.
		/// </summary>
		private void FtpClient_Disconnected( object sender, EventArgs e )
		{
			FtpClient client = sender as FtpClient;
			if( client != null )
			{
				lock( this.m_connectionsLock )
				{
					this.m_connections.Remove( client );
				}
				client.TraceWriter = null;
				client.CertificateReceived -=
					new CertificateReceivedEventHandler( FtpClient_CertificateReceived );
				client.CertificateRequired -=
					new CertificateRequiredEventHandler( FtpClient_CertificateRequired );
				client.ParsingListingLine -=
					new ParsingListingLineEventHandler( FtpClient_ParsingListingLine );
				client.Disconnected -=
					new EventHandler( FtpClient_Disconnected );
			}
		}

		private void FtpClient_CertificateRequired( object sender, CertificateRequiredEventArgs e )
		{
			CertificateRequiredEventHandler h = this.CertificateRequired;
			if( h != null )
				h( this, e );
		}

		private void FtpClient_CertificateReceived( object sender, CertificateReceivedEventArgs e )
		{
			CertificateReceivedEventHandler h = this.CertificateReceived;
			if( h != null )
				h( this, e );
		}

		private void OnWaitingForAsyncOperation()
		{
			EventHandler handler = this.WaitingForAsyncOperation;
			if( handler != null )
				handler( this, EventArgs.Empty );
		}

		/// <summary>
		/// Only an explicit Dispose disconnects pooled clients; the finalizer path (disposing
		/// false) skips them and just clears fields. After this, most setters and every acquire
		/// throw ObjectDisposedException.
		/// </summary>
		private void Dispose( bool disposing )
		{
			if( !this.m_disposed )
			{
				if( disposing )
				{
					// Close all opened connections
					ArrayList disconnectList = new ArrayList();
					lock( this.m_connectionsLock )
					{
						disconnectList.AddRange( this.m_connections );
						this.m_connections.Clear();
					}
					foreach( FtpClient client in disconnectList )
					{
                        try
                        {
                            if( client.Connected )
                                client.Disconnect();
                        }
                        catch
                        {
                        }
					}
				}

				this.m_localAddress = null;
				this.m_localDataAddress = null;
				this.m_traceWriter = null;
				this.m_disposed = true;
			}
		}

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

		~FtpConnection()
		{
			Dispose( false );
		}

        /// <summary>
        /// Taken under the pool lock so the check agrees with ReleaseConnection, which also reads
        /// the flag under that lock.
        /// </summary>
        private void CheckIfDisposed()
        {
            lock( this.m_connectionsLock )
            {
                if( this.m_disposed )
                    throw new ObjectDisposedException( "FtpConnection" );
			}
        }
	}
}
