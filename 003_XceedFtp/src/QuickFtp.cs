/*
 * Runs one-call FTP jobs: download files, upload files, list a remote folder, and delete remote
 * files. Each public overload builds an FtpConnection from its arguments, applies any optional
 * settings, and hands it to one of four private Do* methods. Each Do* method checks the license,
 * stores the caller's callbacks and userParams in the shared static mg_quickFtpTransfer under
 * string keys, and subscribes static handlers that look those entries up when an event fires. It
 * then performs the operation, and in a finally block it unsubscribes the handlers and closes the
 * connection. The Do* methods are synchronized, so one job at a time uses the shared static
 * fields.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xceed.FileSystem;

namespace Xceed.Ftp
{
  /// <summary>
  /// Every public method here is a thin overload that only configures a connection. All real work
  /// and all shared state live in the private static members further down, so a new option must be
  /// threaded through to the matching Do* method.
  /// </summary>
  public static class QuickFtp
	{
		#region PUBLIC STATIC METHODS

		/// <summary>
		/// Shortest download form: no credentials and no callbacks. It replaces existing local
		/// files, recurses into folders and preserves relative paths, because it passes true for
		/// all three flags.
		/// </summary>
		public static void Receive( string hostname, string localDestinationFolder, params string[] filesToReceive )
		{
			DoReceive( new FtpConnection( hostname ), localDestinationFolder, true, true, true, null, null, null, null, null, filesToReceive );
		}

		public static void Receive( string hostname, int port, string localDestinationFolder, params string[] filesToReceive )
		{
			DoReceive( new FtpConnection( hostname, port ), localDestinationFolder, true, true, true, null, null, null, null, null, filesToReceive );
		}

		/// <summary>
		/// Same as the overload below with TransferMode.Stream, so this form never triggers the
		/// compressed-mode license check.
		/// </summary>
		public static void Receive( string hostname, int port, string username, string password, string localDestinationFolder, params string[] filesToReceive )
		{
			Receive( hostname, port, username, password, localDestinationFolder, TransferMode.Stream, filesToReceive );
		}

		/// <summary>
		/// Stores the credentials and the chosen transfer mode on a fresh connection, then
		/// downloads with the same defaults as the shortest overload: replace, recurse and preserve
		/// paths all true, and no callbacks.
		/// </summary>
		public static void Receive( string hostname, int port, string username, string password, string localDestinationFolder, TransferMode transferMode, params string[] filesToReceive )
		{
			FtpConnection ftpConnection = new FtpConnection( hostname, port, username, password );

			// Compressed mode is checked against its own license feature before it is applied, so
			// an unlicensed request fails before any connection settings are used.
			if( transferMode == TransferMode.ZLibCompressed )
			{
				Licenser.VerifyLicense( FeatureID.ModeZ );
			}

			ftpConnection.TransferMode = transferMode;

			DoReceive( ftpConnection, localDestinationFolder, true, true, true, null, null, null, null, null, filesToReceive );
		}

		/// <summary>
		/// Secured download without a username or password. The authentication, certificate and
		/// data-protection settings go straight to the FtpConnection constructor, and no
		/// certificate callback is registered, so certificate events get no handler from this
		/// class.
		/// </summary>
		public static void Receive( string hostname, int port, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string localDestinationFolder, params string[] filesToReceive )
		{
			DoReceive( new FtpConnection( hostname, port, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication ), localDestinationFolder, true, true, true, null, null, null, null, null, filesToReceive );
		}

		/// <summary>
		/// Fills in the connection defaults used by the short forms: no proxy, a timeout of 30,
		/// passive transfer, binary representation, no trace writer and stream mode.
		/// </summary>
		public static void Receive( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string localDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToReceive )
		{
			Receive( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, localDestinationFolder, replaceExistingFiles, recursive, preservePaths, null, 30, true, RepresentationType.Binary, null, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, TransferMode.Stream, filesToReceive );
		}

		public static void Receive( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string localDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToReceive )
		{
			Receive( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, localDestinationFolder, replaceExistingFiles, recursive, preservePaths, proxy, timeout, passiveTransfer, defaultRepresentationType, traceWriter, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, TransferMode.Stream, filesToReceive );
		}

		/// <summary>
		/// Full download form that every detailed Receive overload ends in. Settings are applied to
		/// the connection before DoReceive runs, so they are already in place when the first
		/// connection is opened.
		/// </summary>
		public static void Receive( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string localDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, TransferMode transferMode, params string[] filesToReceive )
		{
			FtpConnection ftpConnection = new FtpConnection( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication );
      // The proxy is assigned only when one is given, so a null argument leaves the connection's
      // own proxy setting untouched.
      if( proxy != null )
        ftpConnection.Proxy = proxy;
      ftpConnection.Timeout = timeout;
      ftpConnection.PassiveTransfer = passiveTransfer;
			ftpConnection.DefaultRepresentationType = defaultRepresentationType;
			ftpConnection.TraceWriter = traceWriter;

			if( transferMode == TransferMode.ZLibCompressed )
			{
				Licenser.VerifyLicense( FeatureID.ModeZ );
			}

			ftpConnection.TransferMode = transferMode;

			// The synchronizing object is set on the connection here. The callbacks themselves are
			// not wrapped; they are invoked from the static handlers.
			ftpConnection.SynchronizingObject = synchronizingObject;

			DoReceive( ftpConnection, localDestinationFolder, replaceExistingFiles, recursive, preservePaths, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToReceive );
		}
		
		/// <summary>
		/// Shortest upload form. Like the shortest Receive, it replaces existing remote files,
		/// recurses and preserves paths, with no callbacks.
		/// </summary>
		public static void Send( string hostname, string remoteDestinationFolder, params string[] filesToSend )
		{
			DoSend( new FtpConnection( hostname ), remoteDestinationFolder, true, true, true, null, null, null, null, null, filesToSend );
		}

		public static void Send( string hostname, int port, string remoteDestinationFolder, params string[] filesToSend )
		{
			DoSend( new FtpConnection( hostname, port ), remoteDestinationFolder, true, true, true, null, null, null, null, null, filesToSend );
		}

		/// <summary>
		/// Unlike the matching Receive overload, this one sets no transfer mode, so the connection
		/// keeps the mode it was constructed with.
		/// </summary>
		public static void Send( string hostname, int port, string username, string password, string remoteDestinationFolder, params string[] filesToSend )
		{
			DoSend( new FtpConnection( hostname, port, username, password ), remoteDestinationFolder, true, true, true, null, null, null, null, null, filesToSend );
		}

		public static void Send( string hostname, int port, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string remoteDestinationFolder, params string[] filesToSend )
		{
			DoSend( new FtpConnection( hostname, port, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication ), remoteDestinationFolder, true, true, true, null, null, null, null, null, filesToSend );
		}

		/// <summary>
		/// Applies the same defaults as the detailed Receive: no proxy, a timeout of 30, passive
		/// transfer, binary representation, no trace writer. It then forwards to the next overload,
		/// which adds stream mode.
		/// </summary>
		public static void Send( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string remoteDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToSend )
		{
			Send( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, remoteDestinationFolder, replaceExistingFiles, recursive, preservePaths, null, 30, true, RepresentationType.Binary, null, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToSend );
		}

		public static void Send( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string remoteDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToSend )
		{
			Send( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, remoteDestinationFolder, replaceExistingFiles, recursive, preservePaths, proxy, timeout, passiveTransfer, defaultRepresentationType, traceWriter, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, TransferMode.Stream, filesToSend );
		}

		/// <summary>
		/// Full upload form. It configures the connection in the same order as the full Receive,
		/// including the compressed-mode license check, then hands off to DoSend.
		/// </summary>
		public static void Send( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string remoteDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, TransferMode transferMode, params string[] filesToSend )
		{
			FtpConnection ftpConnection = new FtpConnection( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication );
			if( proxy != null )
				ftpConnection.Proxy = proxy;
			ftpConnection.Timeout = timeout;
			ftpConnection.PassiveTransfer = passiveTransfer;
			ftpConnection.DefaultRepresentationType = defaultRepresentationType;
			ftpConnection.TraceWriter = traceWriter;
			

			if( transferMode == TransferMode.ZLibCompressed )
			{
				Licenser.VerifyLicense( FeatureID.ModeZ );
			}

			ftpConnection.TransferMode = transferMode;

			ftpConnection.SynchronizingObject = synchronizingObject;

			DoSend( ftpConnection, remoteDestinationFolder, replaceExistingFiles, recursive, preservePaths, certificateReceivedCallback, certificateRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToSend );
		}		

		/// <summary>
		/// Lists a remote folder with no credentials. Here recursive only controls how deep the
		/// listing goes, and filters are passed through unchanged to the folder-contents query.
		/// </summary>
		public static QuickFtpItem[] GetFtpContents( string hostname, string remoteFolderToList, bool recursive, params string[] filters )
		{
			return DoGetContents( new FtpConnection( hostname ), remoteFolderToList, recursive, null, null, filters );
		}
		
		public static QuickFtpItem[] GetFtpContents( string hostname, int port, string remoteFolderToList, bool recursive, params string[] filters )
		{
			return DoGetContents( new FtpConnection( hostname, port ), remoteFolderToList, recursive, null, null, filters );
		}

		public static QuickFtpItem[] GetFtpContents( string hostname, int port, string username, string password, string remoteFolderToList, bool recursive, params string[] filters )
		{
			return DoGetContents( new FtpConnection( hostname, port, username, password ), remoteFolderToList, recursive, null, null, filters );
		}

		public static QuickFtpItem[] GetFtpContents( string hostname, int port, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, string remoteFolderToList, bool recursive, params string[] filters )
		{
			return DoGetContents( new FtpConnection( hostname, port, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication ), remoteFolderToList, recursive, null, null, filters );
		}

		/// <summary>
		/// Forwards with TransferMode.Stream. Unlike Receive and Send, the listing overloads take
		/// no progress callbacks and no userParams.
		/// </summary>
		public static QuickFtpItem[] GetFtpContents( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, string remoteFolderToList, bool recursive, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, params string[] filters )
		{
			return GetFtpContents( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, proxy, timeout, passiveTransfer, defaultRepresentationType, traceWriter, remoteFolderToList, recursive, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, TransferMode.Stream, filters );
		}

		/// <summary>
		/// Full listing form. Only the two certificate callbacks can be supplied, and DoGetContents
		/// stores them with a null userParams.
		/// </summary>
		public static QuickFtpItem[] GetFtpContents( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, string remoteFolderToList, bool recursive, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, TransferMode transferMode, params string[] filters )
		{
			FtpConnection ftpConnection = new FtpConnection( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication );
			if( proxy != null )
				ftpConnection.Proxy = proxy;
			ftpConnection.Timeout = timeout;
			ftpConnection.PassiveTransfer = passiveTransfer;
			ftpConnection.DefaultRepresentationType = defaultRepresentationType;
			ftpConnection.TraceWriter = traceWriter;

			if( transferMode == TransferMode.ZLibCompressed )
			{
				Licenser.VerifyLicense( FeatureID.ModeZ );
			}

			ftpConnection.TransferMode = transferMode;

			ftpConnection.SynchronizingObject = synchronizingObject;

			return DoGetContents( ftpConnection, remoteFolderToList, recursive, certificateReceivedCallback, certificateRequiredCallback, filters );
		}			

		/// <summary>
		/// Deletes remote files with no credentials and no callbacks. Each entry in filesToDelete
		/// is split into a folder and a name pattern by DoDelete.
		/// </summary>
		public static void Delete( string hostname, bool recursive, params string[] filesToDelete)
		{
			DoDelete( new FtpConnection( hostname ), recursive, null, null, null , filesToDelete );
		}
		
		public static void Delete( string hostname, int port, bool recursive, params string[] filesToDelete )
		{
			DoDelete( new FtpConnection( hostname, port ), recursive, null, null, null , filesToDelete );
		}

		public static void Delete( string hostname, int port, string username, string password, bool recursive, params string[] filesToDelete )
		{
			DoDelete( new FtpConnection( hostname, port, username, password ), recursive, null, null, null, filesToDelete );
		}

		/// <summary>
		/// Forwards with TransferMode.Stream. Delete has no replace or preserve-path flags, because
		/// nothing is copied.
		/// </summary>
		public static void Delete( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, bool recursive, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, object userParams, params string[] filesToDelete)
		{
			Delete( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication, recursive, proxy, timeout, passiveTransfer, defaultRepresentationType, traceWriter, synchronizingObject, certificateReceivedCallback, certificateRequiredCallback, userParams, TransferMode.Stream, filesToDelete );
		}

		/// <summary>
		/// Full delete form. It sets the synchronizing object before the other settings, whereas
		/// Receive, Send and the listing form set it last. All of these settings are applied before
		/// DoDelete opens anything.
		/// </summary>
		public static void Delete( string hostname, int port, string username, string password, AuthenticationMethod authenticationMethod, VerificationFlags verificationFlags, Certificate clientCertificate, DataChannelProtection dataChannelProtection, bool implicitAuthentication, bool recursive, ProxyClient proxy, int timeout, bool passiveTransfer, RepresentationType defaultRepresentationType, TextWriter traceWriter, ISynchronizeInvoke synchronizingObject, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, object userParams, TransferMode transferMode, params string[] filesToDelete)
		{
			FtpConnection ftpConnection = new FtpConnection( hostname, port, username, password, authenticationMethod, verificationFlags, clientCertificate, dataChannelProtection, implicitAuthentication );
			ftpConnection.SynchronizingObject = synchronizingObject;
		  
			if( proxy != null )
				ftpConnection.Proxy = proxy;
			ftpConnection.Timeout = timeout;
			ftpConnection.PassiveTransfer = passiveTransfer;
			ftpConnection.DefaultRepresentationType = defaultRepresentationType;
			ftpConnection.TraceWriter = traceWriter;
			

			if( transferMode == TransferMode.ZLibCompressed )
			{
				Licenser.VerifyLicense( FeatureID.ModeZ );
			}

			ftpConnection.TransferMode = transferMode;

			DoDelete( ftpConnection, recursive, certificateReceivedCallback, certificateRequiredCallback, userParams , filesToDelete );
		}

		#endregion

		#region DELEGATES

		/// <summary>
		/// Both ref parameters come in preset to Reject and None by the handler. A callback that
		/// leaves them unchanged therefore rejects the server certificate.
		/// </summary>
		public delegate void CertificateReceivedCallback( Certificate serverCertificate, ref VerificationAction verificationAction, ref VerificationFlags verificationFlags, VerificationStatus verificationStatus );
		public delegate void CertificateRequiredCallback( Certificate certificate );

		/// <summary>
		/// Percent values are bytes, so they run 0 to 100. userParams is the object the caller
		/// passed in, given back unchanged.
		/// </summary>
		public delegate void ByteProgressionCallback( string currentItemName, long currentItemBytesProcessed, long currentItemTotalBytes, byte currentItemPercent, long allFilesBytesProcessed, long allFilesTotalBytes, byte allFilesPercent, object userParams );
		/// <summary>
		/// Setting abort to true stops the running copy, because the handler copies it into
		/// AbortCurrentOperation after each item event.
		/// </summary>
		public delegate void ItemProgressionCallback( string currentItemName, long itemsProcessed, long totalItemsCount, byte totalItemsPercent, ref bool abort, object userParams );
		
		#endregion

		#region PRIVATE MEMBERS

		/// <summary>
		/// Shared by every Do* method and read by the static event handlers, which have no other
		/// way to reach the current job's callbacks. Each Do* call replaces mg_quickFtpTransfer,
		/// which is why the Do* methods are synchronized.
		/// </summary>
		private static QuickFtpTransfer mg_quickFtpTransfer;
		private static MultipleItemListFolder mg_multipleItemListFolder;

		#endregion

		#region PRIVATE STATIC EVENT HANDLERS

		/// <summary>
		/// Looks up the entry stored under "CertificateReceived" as { callback, userParams }. It
		/// then calls the callback and copies the callback's decision back into the event args.
		/// </summary>
		private static void OnCertificateReceivedEventHandler( object sender, CertificateReceivedEventArgs e )
		{
			object[] callbackParams = mg_quickFtpTransfer.GetUserData( "CertificateReceived" );
			CertificateReceivedCallback certificateReceivedCallback = ( CertificateReceivedCallback )( callbackParams[ 0 ] );
			object userParams = callbackParams[ 1 ];
			// Preset to reject with no flags, so a callback that doesn't assign these values
			// refuses the certificate.
			VerificationAction verificationAction = VerificationAction.Reject;
			VerificationFlags verificationFlags = VerificationFlags.None;

			certificateReceivedCallback( e.ServerCertificate, ref verificationAction, ref verificationFlags, e.Status );

			e.Action = verificationAction;
			e.Flags = verificationFlags;
		}

		/// <summary>
		/// Reads the { callback, userParams } pair stored under "CertificateRequired". Only the
		/// certificate from the event args is passed to the callback.
		/// </summary>
		private static void OnCertificateRequiredEventHandler( object sender, CertificateRequiredEventArgs e )
		{
			object[] callbackParams = mg_quickFtpTransfer.GetUserData( "CertificateRequired" );
			CertificateRequiredCallback certificateRequiredCallback = ( CertificateRequiredCallback )( callbackParams[ 0 ] );
			object userParams = callbackParams[ 1 ];
			
			certificateRequiredCallback( e.Certificate );
		}

		/// <summary>
		/// Turns the event args into plain values: the item's full name plus the processed, total
		/// and percent counts for the current file and for all files, followed by the stored
		/// userParams.
		/// </summary>
		private static void OnByteProgression( object sender, ByteProgressionEventArgs e )
		{
			object[] callbackParams = mg_quickFtpTransfer.GetUserData( "ByteProgression" );
			ByteProgressionCallback byteProgressionCallback = ( ByteProgressionCallback )( callbackParams[ 0 ] );
			object userParams = callbackParams[ 1 ];
			
			byteProgressionCallback( e.CurrentItem.FullName, e.CurrentFileBytes.Processed, e.CurrentFileBytes.Total, e.CurrentFileBytes.Percent, e.AllFilesBytes.Processed, e.AllFilesBytes.Total, e.AllFilesBytes.Percent, userParams );
		}

		/// <summary>
		/// Forwards item counts to the caller and gives the caller a chance to stop the copy. abort
		/// starts false on every event, so each event decides afresh.
		/// </summary>
		private static void OnItemProgression( object sender, ItemProgressionEventArgs e )
		{
			object[] callbackParams = mg_quickFtpTransfer.GetUserData( "ItemProgression" );
			ItemProgressionCallback itemProgressionCallback = ( ItemProgressionCallback )( callbackParams[ 0 ] );
			object userParams = callbackParams[ 1 ];
			bool abort = false;

			itemProgressionCallback( e.CurrentItem.FullName, e.AllItems.Processed, e.AllItems.Total, e.AllItems.Percent, ref abort, userParams );
			
			// Writes to the folder object created in DoReceive or DoSend. That object is assigned
			// before CopyFilesTo starts, so it exists whenever this event fires.
			mg_multipleItemListFolder.AbortCurrentOperation = abort;
		}

		#endregion

		#region PRIVATE STATIC METHODS

		/// <summary>
		/// Synchronized on a static method locks on the QuickFtp type. DoReceive, DoSend,
		/// DoGetContents and DoDelete therefore never run at the same time and overwrite each
		/// other's static state.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		private static void DoReceive( FtpConnection ftpConnection, string localDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToReceive )
		{
			// License check comes first, so an unlicensed call fails before anything is subscribed
			// or opened.
			Licenser.VerifyLicense( FeatureID.QuickFtp );

			// Progress events are raised through this FileSystemEvents instance, which is passed
			// to CopyFilesTo. The handlers are attached to it rather than to the connection.
			FileSystemEvents fse = new FileSystemEvents();

			try
			{
				mg_quickFtpTransfer = new QuickFtpTransfer( ftpConnection );
				// Clears any entries before this job's callbacks are added, so handlers only ever
				// find the current job's callbacks.
				mg_quickFtpTransfer.ResetUserData();

				// Each handler is attached only when its callback is non-null, and the same test
				// guards removal in finally. Handlers therefore never run without a stored entry
				// to read.
				if( certificateReceivedCallback != null )
				{
					ftpConnection.CertificateReceived += new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );
					mg_quickFtpTransfer.AddUserData( "CertificateReceived", new object[] { certificateReceivedCallback, userParams } );
				}
				
				if( certificateRequiredCallback != null )
				{
					ftpConnection.CertificateRequired += new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
					mg_quickFtpTransfer.AddUserData( "CertificateRequired", new object[] { certificateRequiredCallback, userParams } );
				}

				if( byteProgressionCallback != null )
				{
					fse.ByteProgression += new ByteProgressionEventHandler( OnByteProgression );
					mg_quickFtpTransfer.AddUserData( "ByteProgression", new object[] { byteProgressionCallback, userParams } );
				}

				if( itemProgressionCallback != null )
				{
					fse.ItemProgression += new ItemProgressionEventHandler( OnItemProgression );
					mg_quickFtpTransfer.AddUserData( "ItemProgression", new object[] { itemProgressionCallback, userParams } );
				}
				
				// Passes false here and true in DoSend; that flag is the only difference between
				// how the two item lists are built. The list is wrapped so that CopyFilesTo can
				// copy many paths into one destination folder.
				mg_multipleItemListFolder = new MultipleItemListFolder( mg_quickFtpTransfer.CreateItemListFromPath( false, filesToReceive, recursive ), preservePaths );
				DiskFolder localFolder = new DiskFolder( localDestinationFolder );
				
				// The null second argument is passed as is. The destination is the local folder,
				// and recursive and replaceExistingFiles control depth and overwriting.
				mg_multipleItemListFolder.CopyFilesTo( fse, null, localFolder, recursive, replaceExistingFiles );
			}
			catch( FileSystemException e )
			{
				// Only FileSystemException is wrapped. Any other exception type leaves this method
				// unchanged.
				throw new QuickFtpException( "An error occurred while transferring file.", e );
			}
			finally
			{
				// Removal uses new delegate instances, which works because delegates compare equal
				// when they share the same target and method. Without it, the connection would
				// keep calling these handlers.
				if( certificateReceivedCallback != null )
					ftpConnection.CertificateReceived -= new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );

				if( certificateRequiredCallback != null )
					ftpConnection.CertificateRequired -= new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
				
				// Closing here, in finally, releases the connection whether the job succeeded or
				// threw.
				if( ftpConnection != null )
					ftpConnection.CloseConnections();
			}
		}

		/// <summary>
		/// Returns an array that is never null when the method returns normally; a listing that
		/// produced nothing becomes an empty array.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		private static QuickFtpItem[] DoGetContents( FtpConnection ftpConnection, string remoteFolderToList, bool recursive, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, string[] filters )
		{
			Licenser.VerifyLicense( FeatureID.QuickFtp );
			
			QuickFtpItem[] itemsList = null;
			// Created outside the try block, unlike in DoReceive and DoSend.
			mg_quickFtpTransfer = new QuickFtpTransfer( ftpConnection );
			mg_quickFtpTransfer.ResetUserData();
			
			try
			{
				if( ftpConnection == null )
					throw new ArgumentNullException( "ftpConnection" );

				// The folder object is bound to the same connection that the certificate handlers
				// are attached to just below.
				FtpFolder ftpFolderToList = new FtpFolder( ftpConnection, remoteFolderToList );
				
				if( ftpFolderToList == null )
				{
					throw new QuickFtpException( "The ftp folder : "+ remoteFolderToList + " wasn't found" );
				}

				if( certificateReceivedCallback != null )
				{
					ftpConnection.CertificateReceived += new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );
					// Listing has no userParams argument, so null is stored in the second slot
					// that the handlers read.
					mg_quickFtpTransfer.AddUserData( "CertificateReceived", new object[] { certificateReceivedCallback, null } );
				}
				
				if( certificateRequiredCallback != null )
				{
					ftpConnection.CertificateRequired += new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
					mg_quickFtpTransfer.AddUserData( "CertificateRequired", new object[] { certificateRequiredCallback, null } );
				}

				// Each returned item is cast to QuickFtpItem by ConvertToQuickFtpItem. An item of
				// any other type would raise InvalidCastException, which this catch does not
				// handle.
				itemsList = Array.ConvertAll<Xceed.FileSystem.Quick.AbstractQuickActionItem, QuickFtpItem>( mg_quickFtpTransfer.GetFolderContents( ftpFolderToList, recursive, filters ), new Converter<Xceed.FileSystem.Quick.AbstractQuickActionItem, QuickFtpItem>(ConvertToQuickFtpItem) );
			}
			catch( FileSystemException e )
			{
				throw new QuickFtpException( "An error occurred while getting content of ftp folder ", e );
			}
			finally
			{
				if( certificateReceivedCallback != null )
					ftpConnection.CertificateReceived -= new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );

				if( certificateRequiredCallback != null )
					ftpConnection.CertificateRequired -= new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
				
				if( ftpConnection != null )
					ftpConnection.CloseConnections();
			}
			
			// Covers the path where itemsList stays null, so callers can iterate the result
			// without a null check.
			if(itemsList==null)
				itemsList = new QuickFtpItem[0];
			return itemsList;
		}

		/// <summary>
		/// Mirrors DoReceive with the direction swapped: local paths are gathered and copied into
		/// an FtpFolder instead of a DiskFolder.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		private static void DoSend( FtpConnection ftpConnection, string remoteDestinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToSend  )
		{
			Licenser.VerifyLicense( FeatureID.QuickFtp );

			FileSystemEvents fse = new FileSystemEvents();

			try
			{
				mg_quickFtpTransfer = new QuickFtpTransfer( ftpConnection );
				mg_quickFtpTransfer.ResetUserData();
				
				if( certificateReceivedCallback != null )
				{
					ftpConnection.CertificateReceived += new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );
					mg_quickFtpTransfer.AddUserData( "CertificateReceived", new object[] { certificateReceivedCallback, userParams } );
				}
				
				if( certificateRequiredCallback != null )
				{
					ftpConnection.CertificateRequired += new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
					mg_quickFtpTransfer.AddUserData( "CertificateRequired", new object[] { certificateRequiredCallback, userParams } );
				}

				if( byteProgressionCallback != null )
				{
					fse.ByteProgression += new ByteProgressionEventHandler( OnByteProgression );
					mg_quickFtpTransfer.AddUserData( "ByteProgression", new object[] { byteProgressionCallback, userParams } );
				}

				if( itemProgressionCallback != null )
				{
					fse.ItemProgression += new ItemProgressionEventHandler( OnItemProgression );
					mg_quickFtpTransfer.AddUserData( "ItemProgression", new object[] { itemProgressionCallback, userParams } );
				}
				
				// Passes true here; DoReceive passes false. Everything else about the item list
				// matches the receive path.
				mg_multipleItemListFolder = new MultipleItemListFolder( mg_quickFtpTransfer.CreateItemListFromPath( true, filesToSend, recursive ), preservePaths );
				// Destination folder on the server, opened over the connection that carries the
				// certificate handlers.
				FtpFolder remoteFolder = new FtpFolder( ftpConnection, remoteDestinationFolder );

				// Progress events from this copy reach the caller through fse and the static
				// handlers registered above.
				mg_multipleItemListFolder.CopyFilesTo( fse, null, remoteFolder, recursive, replaceExistingFiles );
			}
			catch( FileSystemException e )
			{
				throw new QuickFtpException( "An error occurred while transferring file.", e );
			}
			finally
			{
				if( certificateReceivedCallback != null )
					ftpConnection.CertificateReceived -= new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );

				if( certificateRequiredCallback != null )
					ftpConnection.CertificateRequired -= new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );

				if( ftpConnection != null )
					ftpConnection.CloseConnections();
			}
		}

		/// <summary>
		/// Deletes, for each entry, every file in its parent folder that matches its name part.
		/// Only certificate callbacks are supported; there is no progress reporting.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		private static void DoDelete( FtpConnection ftpConnection, bool recursive, CertificateReceivedCallback certificateReceivedCallback, CertificateRequiredCallback certificateRequiredCallback, object userParams, params string[] filesToDelete )
		{
			Licenser.VerifyLicense( FeatureID.QuickFtp );

			// The transfer object is used here only to store the certificate callbacks for the
			// handlers.
			mg_quickFtpTransfer = new QuickFtpTransfer( ftpConnection );
			
			if( certificateReceivedCallback != null )
			{
				ftpConnection.CertificateReceived += new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );
				mg_quickFtpTransfer.AddUserData( "CertificateReceived", new object[] { certificateReceivedCallback, userParams } );
			}
			
			if( certificateRequiredCallback != null )
			{
				ftpConnection.CertificateRequired += new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );
				mg_quickFtpTransfer.AddUserData( "CertificateRequired", new object[] { certificateRequiredCallback, userParams } );
			}

			try
			{
				// Entries are processed in order. A missing folder throws and stops the loop, so
				// later entries are not processed.
				foreach( string fileToDelete in filesToDelete )
				{
					string parentFullName = String.Empty;

					try
					{
						// The path is split with System.IO.Path rules. A PathTooLongException is
						// rethrown as a FileSystemIOException.
						parentFullName = Path.GetDirectoryName( fileToDelete );
					}
					catch( PathTooLongException ptle )
					{
						throw new FileSystemIOException( "The parent's full name is too long", null, ptle );
					}

					string fileName = Path.GetFileName( fileToDelete );

					// A bare name such as "a.txt" has an empty directory part, so the parent
					// becomes the root separator and the pattern stays "a.txt".
					if( String.IsNullOrEmpty( parentFullName ) )
					{
						parentFullName = Path.DirectorySeparatorChar.ToString();
					}

					// Adds a trailing separator unless one is already there, so the parent is
					// always passed to FtpFolder as a folder path.
					if( !( parentFullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) && !( parentFullName.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) ) )
					{
						parentFullName = parentFullName + Path.DirectorySeparatorChar.ToString();
					}

					// A path ending in a separator has an empty file name, so "*" makes the call
					// match every file in that folder.
					if( String.IsNullOrEmpty( fileName ) )
					{
						fileName = "*";
					}

					FtpFolder parentFolder = new FtpFolder( ftpConnection, parentFullName );

					// This ArgumentException is not a FileSystemException, so it propagates
					// unwrapped instead of becoming a QuickFtpException.
					if( !( parentFolder.Exists ) )
					{
						throw new ArgumentException( "The folder does not exist on the ftp host: " + parentFullName, "filesToDelete" );
					}

					// With recursive true, the name pattern is also matched in subfolders, so a
					// single entry can delete files at several depths.
					AbstractFile[] files = parentFolder.GetFiles( recursive, fileName );

					foreach( AbstractFile file in files )
					{
						// A file that is already gone when Delete runs is skipped, so the
						// remaining files are still deleted.
						try
						{
							file.Delete();
						}
						catch( ItemDoesNotExistException )
						{
							//do nothing
						}
					}
				}
			}
			catch( FileSystemException e )
			{
				// Wraps only FileSystemException. The unsubscribe and close steps in finally still
				// run before the wrapped exception leaves.
				throw new QuickFtpException( "An error occurred while deleting files on the ftp file.", e );
			}
			finally
			{
				if( certificateReceivedCallback != null )
					ftpConnection.CertificateReceived -= new CertificateReceivedEventHandler( OnCertificateReceivedEventHandler );

				if( certificateRequiredCallback != null )
					ftpConnection.CertificateRequired -= new CertificateRequiredEventHandler( OnCertificateRequiredEventHandler );

				if( ftpConnection != null )
					ftpConnection.CloseConnections();
			}
		}

		/// <summary>
		/// Direct cast used as the converter for Array.ConvertAll. It adds no data, only a change
		/// of type.
		/// </summary>
		private static QuickFtpItem ConvertToQuickFtpItem( Xceed.FileSystem.Quick.AbstractQuickActionItem item )
		{
			return ( QuickFtpItem )item;
		}

		#endregion
	}
}
