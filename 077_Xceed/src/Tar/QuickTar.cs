/*
 * Provides one-call static operations to tar files, untar all or some of them, remove entries, and
 * list the contents of a tar file on disk, which may be gzip-compressed. Each full overload checks
 * the license for the quick feature, clears the user data on the shared QuickTarCompression
 * helper, validates its arguments, builds the tar file object and a TarArchive, and turns any
 * FileSystemException into a QuickTarException. Progress callbacks are stored with their user
 * parameters as keyed user data on that static helper. The private handlers read them back to
 * forward FileSystemEvents to the caller, so every call shares this static state.
 */
using System;
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;
using Xceed.GZip;
using Xceed.Tar.Streaming;

namespace Xceed.Tar
{
	public static class QuickTar
	{
		#region DELEGATES
		/// <summary>
		/// Receives byte progress for the current item and for all files, taken from the event's
		/// ProgressionInfo values; userParams comes back unchanged.
		/// </summary>
		public delegate void ByteProgressionCallback( string currentItemName,
			long currentItemBytesProcessed, long currentItemTotalBytes, byte currentItemPercent,
			long allFilesBytesProcessed, long allFilesTotalBytes, byte allFilesPercent, object userParams );

		/// <summary>
		/// Receives item counts; an abort set to true is copied to the MultipleItemListFolder held
		/// in the static field, if one exists.
		/// </summary>
		public delegate void ItemProgressionCallback( string currentItemName,
			long itemsProcessed, long totalItemsCount, byte totalItemsPercent, ref bool abort, object userParams );
		#endregion

		#region PUBLIC METHODS
		public static void Tar( string tarFileName, params string [] filesToTar )
		{
			// Defaults to an uncompressed tar. For example, Tar("a.tar", "x.txt") continues with
			// compressTar false, and the next overload then sets replace, recursive and
			// preservePaths all to true.
			QuickTar.Tar( tarFileName, false, filesToTar );
		}

		public static void Tar( string tarFileName, bool compressTar, params string [] filesToTar )
		{
			// Replaces existing entries, recurses into folders and keeps relative paths.
			QuickTar.Tar( tarFileName, true, true, true, compressTar, filesToTar );
		}

		public static void Tar( string tarFileName, bool replaceExistingFiles, bool recursive, bool preservePaths, params string [] filesToTar )
		{
			// Goes to the full overload with no compression, no callbacks and no user parameters.
			QuickTar.Tar( tarFileName, replaceExistingFiles, recursive, preservePaths, false, null, null, null, filesToTar );
		}

		public static void Tar( string tarFileName, bool replaceExistingFiles, bool recursive, bool preservePaths,
			bool compressTar, params string [] filesToTar )
		{
			// Same as the overload above, but keeps the caller's compressTar.
			QuickTar.Tar( tarFileName, replaceExistingFiles, recursive, preservePaths, compressTar, null, null, null, filesToTar );
		}

		public static void Tar( string tarFileName, bool replaceExistingFiles, bool recursive, bool preservePaths,
			ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams,
			params string[] filesToTar )
		{
			// Keeps the callbacks but always writes an uncompressed tar.
			QuickTar.Tar( tarFileName, replaceExistingFiles, recursive, preservePaths, false,
				byteProgressionCallback, itemProgressionCallback, userParams, filesToTar );
		}

		public static void Tar( string tarFileName, bool replaceExistingFiles, bool recursive, bool preservePaths,
			bool compressTar, ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback,
			object userParams, params string[] filesToTar ) 
		{
			// Throws a license exception unless a registered license allows the quick feature.
			Licenser.VerifyLicense( FeatureID.QuickTar );

			// Clears user data stored by an earlier call, so the handlers find only the callbacks
			// registered by this call.
			mg_quickTarCompression.ResetUserData();

			// Only FileSystemException is caught and wrapped; the argument exceptions thrown by
			// the checks below reach the caller unchanged.
			try
			{
            #region Verify Input Parameters
				if( tarFileName == null )
				{
					throw new ArgumentNullException( "tarFileName" );
				}

				if( tarFileName.Length == 0 )
				{
					throw new ArgumentException( "The Tar file name cannot be empty.", "tarFileName" );
				}

				if( filesToTar == null )
				{
					throw new ArgumentNullException( "filesToTar" );
				}

				// An empty list is rejected as well as null.
				if( filesToTar.Length == 0 )
				{
					throw new ArgumentException( "You must specify at least one file to add to the archive.", "filesToTar" );
				}
            #endregion

				// A fresh events object per call, so handlers attached by earlier calls never fire
				// here.
				FileSystemEvents events = new FileSystemEvents();

				if( byteProgressionCallback != null )
				{
					events.ByteProgression += new ByteProgressionEventHandler( QuickTar.OnByteProgression );
					// Stored as a pair under a fixed key: OnByteProgression reads index 0 as the
					// callback and index 1 as the user parameters.
					mg_quickTarCompression.AddUserData( "ByteProgression", new object[] { byteProgressionCallback, userParams } );
				}

				if( itemProgressionCallback != null )
				{
					events.ItemProgression += new ItemProgressionEventHandler( QuickTar.OnItemProgression );
					mg_quickTarCompression.AddUserData( "ItemProgression", new object[] { itemProgressionCallback, userParams } );
				}

				// Create the tar archive
				AbstractFile tarFile = null;

				// With compression, the tar goes through a GZippedFile wrapped around the disk
				// file instead of being written to the disk file directly.
				if( compressTar )
				{
					tarFile = new GZippedFile( new DiskFile( tarFileName ) );
				}
				else
				{
					tarFile = new DiskFile( tarFileName );
				}

				// The archive raises its progress events through the events object built above,
				// with no user data.
				TarArchive tarArchive = new TarArchive( events, null, tarFile );

				// The adds run inside an AutoBatchUpdate on the archive, which implements
				// IBatchUpdateable; the using block disposes it even if an exception is thrown.
				using( AutoBatchUpdate autoBatchUpdate = new AutoBatchUpdate( tarArchive ) )
				{
					// We must not tar the tar archive itself.
					NotFilter tarNotFilter = new NotFilter( new NameFilter( tarFile.Name ) );

					// Use the MultipleItemListFolder to add all the files in one shot
					// (All the files will be tarred in the same order as they appear in the 'filesToTar' parameter)
					mg_multipleItemListFolder = new MultipleItemListFolder( mg_quickTarCompression.CreateItemListFromPaths( tarArchive,
						true, filesToTar, recursive, tarNotFilter ), preservePaths );
					// The list folder is kept in the static field first so OnItemProgression can
					// abort this copy; the same name filter is passed again to keep the archive
					// out of the copied items.
					mg_multipleItemListFolder.CopyFilesTo( events, null, tarArchive, recursive, replaceExistingFiles,
						new object[] { tarNotFilter } ); 
				}
			}
			catch( FileSystemException ex )
			{
				// Wraps the file system error, keeping it as the inner exception.
				throw new QuickTarException( "An error occurred while adding files to the tar file.", ex );
			}
		}

		public static void Untar( string tarFileName, string destinationFolder, bool isTarCompressed, params string [] filesToUntar )
		{
			// Replaces, recurses and keeps paths, with no callbacks.
			QuickTar.Untar( tarFileName, destinationFolder, true, true, true, isTarCompressed, null, null, null, filesToUntar );
		}

		public static void Untar( string tarFileName, string destinationFolder, bool replaceExistingFiles, bool recursive,
			bool preservePaths, bool isTarCompressed, params string [] filesToUntar )
		{
			// Goes to the full list-based overload with no callbacks.
			QuickTar.Untar( tarFileName, destinationFolder, replaceExistingFiles, recursive, preservePaths, isTarCompressed, null, null, null, filesToUntar );
		}

		public static void Untar( string tarFileName, string destinationFolder, bool replaceExistingFiles, bool recursive, 
			bool preservePaths, bool isTarCompressed, ByteProgressionCallback byteProgressionCallback, 
			ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToUntar ) 
		{
			// Follows the same license check, user data reset and wrapping rules as Tar.
			Licenser.VerifyLicense( FeatureID.QuickTar );

			mg_quickTarCompression.ResetUserData();

			try
			{
            #region Verify Input Parameters
				if( tarFileName == null )
				{
					throw new ArgumentNullException( "tarFileName" );
				}

				if( tarFileName.Length == 0 )
				{
					throw new ArgumentException( "The Tar file name cannot be empty.", "tarFileName" );
				}

				if( destinationFolder == null )
				{
					throw new ArgumentNullException( "destinationFolder" );
				}

				if( destinationFolder.Length == 0 )
				{
					throw new ArgumentException( "The destination folder path cannot be empty.", "destinationFolder" );
				}

				// Both null and an empty list are rejected here, each with ArgumentNullException.
				if( filesToUntar == null || filesToUntar.Length == 0 )
				{
					throw new ArgumentNullException( "filesToUntar" );
				}
            #endregion

				AbstractFile tarFile;

				// A compressed tar is opened as a GZipArchive, and the first file found inside it
				// is used as the tar; Exists is first checked on the gzip archive itself.
				if( isTarCompressed )
				{
					GZipArchive compressedTarFile = new GZipArchive( new DiskFile( tarFileName ) );

					if( !compressedTarFile.Exists )
					{
						throw new ArgumentException( "The tar file does not exist or is not compressed.", "tarFileName" );
					}

					tarFile = compressedTarFile.GetFiles( true, "*" )[ 0 ];
				}
				else
				{
					tarFile = new DiskFile( tarFileName );
				}
            
				// Checks the plain disk file, or the inner file of a compressed tar.
				if( !tarFile.Exists )
				{
					throw new ArgumentException( "The tar file does not exist.", "tarFileName" );
				}

				FileSystemEvents events = new FileSystemEvents();

				if( byteProgressionCallback != null )
				{
					events.ByteProgression += new ByteProgressionEventHandler( QuickTar.OnByteProgression );
					mg_quickTarCompression.AddUserData( "ByteProgression", new object[] { byteProgressionCallback, userParams } );
				}

				if( itemProgressionCallback != null )
				{
					events.ItemProgression += new ItemProgressionEventHandler( QuickTar.OnItemProgression );
					mg_quickTarCompression.AddUserData( "ItemProgression", new object[] { itemProgressionCallback, userParams } );
				}

				// Open the tar archive
				TarArchive tarArchive = new TarArchive( events, null, tarFile );
				// The extraction runs inside an AutoBatchUpdate on the archive and ends with the
				// using block.
				using( AutoBatchUpdate autoBatchUpdate = new AutoBatchUpdate( tarArchive ) )
				{
					DiskFolder destinationDiskFolder = new DiskFolder( destinationFolder );

					// We must not untar the tar archive itself.
					NotFilter tarNotFilter = new NotFilter( new NameFilter( tarFile.Name ) );

					// Use the MultipleItemListFolder to extract all the files in one shot
					// (All the files will be extracted in the same order as they appear in the 'filesToUntar' parameter)
					mg_multipleItemListFolder = new MultipleItemListFolder( mg_quickTarCompression.CreateItemListFromPaths( tarArchive, false,
						filesToUntar, recursive, tarNotFilter ), preservePaths );
					// Copies the listed archive items into the destination folder with the "*.*"
					// filter, in the order given by filesToUntar.
					mg_multipleItemListFolder.CopyFilesTo( events, null, destinationDiskFolder,
						recursive, replaceExistingFiles, new object[] { "*.*" } );
				}
			}
			catch( FileSystemException ex )
			{
				throw new QuickTarException( "An error occurred while extracting files from the tar file.", ex ); 
			}
		}

		/// <summary>
		/// Extracts every entry with no file list by streaming through StreamingTar, so no
		/// TarArchive, batch or MultipleItemListFolder is built.
		/// </summary>
		public static void Untar( string tarFileName, string destinationFolder, bool replaceExistingFiles, bool isTarCompressed,
			ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback, object userParams ) 
		{
			Licenser.VerifyLicense( FeatureID.QuickTar );

			mg_quickTarCompression.ResetUserData();

			try
			{
            #region Verify Input Parameters
				if( tarFileName == null )
				{
					throw new ArgumentNullException( "tarFileName" );
				}

				if( tarFileName.Length == 0 )
				{
					throw new ArgumentException( "The Tar file name cannot be empty.", "tarFileName" );
				}

				if( destinationFolder == null )
				{
					throw new ArgumentNullException( "destinationFolder" );
				}

				if( destinationFolder.Length == 0 )
				{
					throw new ArgumentException( "The destination folder path cannot be empty.", "destinationFolder" );
				}
            #endregion

				AbstractFile tarFile;

				if( isTarCompressed )
				{
					GZipArchive compressedTarFile = new GZipArchive( new DiskFile( tarFileName ) );

					if( !compressedTarFile.Exists )
					{
						throw new ArgumentException( "The tar file does not exist or is not compressed.", "tarFileName" );
					}

					// As in the list-based Untar, the first file inside the gzip archive is taken
					// as the tar.
					tarFile = compressedTarFile.GetFiles( true, "*" )[ 0 ];
				}
				else
				{
					tarFile = new DiskFile( tarFileName );
				}

				if( !tarFile.Exists )
				{
					throw new ArgumentException( "The tar file does not exist.", "tarFileName" );
				}

				// The destination is built before the events, and StreamingTar writes into it.
				AbstractFolder destinationFolderFS = new DiskFolder( destinationFolder );

				FileSystemEvents events = new FileSystemEvents();

				if( byteProgressionCallback != null )
				{
					events.ByteProgression += new ByteProgressionEventHandler( QuickTar.OnByteProgression );
					mg_quickTarCompression.AddUserData( "ByteProgression", new object[] { byteProgressionCallback, userParams } );
				}

				if( itemProgressionCallback != null )
				{
					events.ItemProgression += new ItemProgressionEventHandler( QuickTar.OnItemProgression );
					mg_quickTarCompression.AddUserData( "ItemProgression", new object[] { itemProgressionCallback, userParams } );
				}

				// Use the StreamingTar class to quickly extract from the tar
				StreamingTar.Untar( events, null, tarFile, destinationFolderFS, replaceExistingFiles );
			}
			catch( FileSystemException ex )
			{
				// The message points the caller to InnerException for the file system error.
				throw new QuickTarException( "An error occurred while extracting files from the tar file. See the InnerException property for details.", ex );
			}
		}

		public static void Remove( string tarFileName, bool recursive, params string [] filesToRemove )
		{
			// Assumes an uncompressed tar.
			QuickTar.Remove( tarFileName, recursive, false, filesToRemove );
		}

		public static void Remove( string tarFileName, bool recursive, bool isTarCompressed, params string [] filesToRemove )
		{
			Licenser.VerifyLicense( FeatureID.QuickTar );

			mg_quickTarCompression.ResetUserData();

			try
			{
            #region Verify Input Parameters
				if( tarFileName == null )
				{
					throw new ArgumentNullException( "tarFileName" );
				}

				if( tarFileName.Length == 0 )
				{
					throw new ArgumentException( "The Tar file name cannot be empty.", "tarFileName" );
				}

				if ( filesToRemove == null )
				{
					throw new ArgumentNullException( "filesToRemove" );
				}

				if ( filesToRemove.Length == 0 )
				{
					throw new ArgumentException( "You must specify at least one files to remove from the archive.", "filesToRemove" );
				}
            #endregion

				AbstractFile tarFile;

				if( isTarCompressed )
				{
					// A compressed tar is opened through GZippedFile, as in Tar, and not through
					// GZipArchive as in Untar.
					tarFile = new GZippedFile( new DiskFile( tarFileName ) );
				}
				else
				{
					tarFile = new DiskFile( tarFileName );
				}

				// An archive that does not exist is rejected before it is opened.
				if( !tarFile.Exists )
				{
					throw new ArgumentException( "The tar must exist.", "tarFileName" );
				}

				// Open the archive
				TarArchive tarArchive = new TarArchive( tarFile );

				// The removal runs in a batch; the TarArchive has no events, so no progress is
				// reported.
				using( AutoBatchUpdate autoBatchUpdate = new AutoBatchUpdate( tarArchive ) )
				{
					// Matches filesToRemove against the archive, descending into folders when
					// recursive is true.
					mg_quickTarCompression.RemoveFiles( tarArchive, recursive, filesToRemove );
				}
			}
			catch( FileSystemException ex )
			{
				throw new QuickTarException( "An error occurred while removing files from the tar file.", ex ); 
			}
		}

		public static QuickTarItem [] GetTarContents( string tarFileName, bool recursive, params string[] filters )
		{
			return QuickTar.GetTarContents( tarFileName, recursive, false, filters );
		}

		public static QuickTarItem [] GetTarContents( string tarFileName, bool recursive, bool isTarCompressed,
			params string [] filters )
		{
			// Listing needs the same license feature as the other operations.
			Licenser.VerifyLicense( FeatureID.QuickTar );

			mg_quickTarCompression.ResetUserData();
			
			QuickTarItem [] results = null;

			try
			{
            #region Verify Input Parameters
				if ( tarFileName == null )
				{
					throw new ArgumentNullException( "tarFileName" );
				}

				if ( tarFileName.Length == 0 )
				{
					throw new ArgumentException( "The Tar file name cannot be empty.", "tarFileName" );
				}
            #endregion

				AbstractFile tarFile;

				if( isTarCompressed )
				{
					tarFile = new GZippedFile( new DiskFile( tarFileName ) );
				}
				else
				{
					tarFile = new DiskFile( tarFileName );
				}

				if( !tarFile.Exists )
				{
					throw new ArgumentException( "The tar must exist.", "tarFileName" );
				}

				// Open the archive
				TarArchive tarArchive = new TarArchive( tarFile );
				// The helper walks the archive, and OnGetFolderContentItemFound turns each
				// TarredFile into a QuickTarItem, which is what makes the cast in
				// ConvertToQuickTarItem hold.
				AbstractQuickActionItem [] resultsInternal = mg_quickTarCompression.GetFolderContents( tarArchive, recursive, filters );

				results = Array.ConvertAll<AbstractQuickActionItem, QuickTarItem>( resultsInternal,
					new Converter<AbstractQuickActionItem, QuickTarItem>( QuickTar.ConvertToQuickTarItem ) );
			}
			catch( FileSystemException ex )
			{
				throw new QuickTarException( "An error occurred while getting content of tar file.", ex );
			}

			// Ensures callers get an empty array rather than null.
			if( results == null )
			{
				results = new QuickTarItem[ 0 ];
			}

			return results;
		}
		#endregion

		#region PRIVATE FIELDS
		/// <summary>
		/// A single instance for all calls; it holds the stored callbacks and does list building,
		/// removal and listing.
		/// </summary>
		private static QuickTarCompression mg_quickTarCompression = new QuickTarCompression();
		/// <summary>
		/// Set by Tar and by the list-based Untar; OnItemProgression reads it to pass on an abort
		/// request.
		/// </summary>
		private static MultipleItemListFolder mg_multipleItemListFolder;
		#endregion

		#region PRIVATE METHODS
		/// <summary>
		/// Attached only when a byte callback was given, so the stored pair under "ByteProgression"
		/// is present.
		/// </summary>
		private static void OnByteProgression( object sender, ByteProgressionEventArgs e )
		{
			object [] parameters = ( object[] )QuickTar.mg_quickTarCompression.GetUserData( "ByteProgression" );
			ByteProgressionCallback theCallback = ( ByteProgressionCallback )parameters[ 0 ];
			object theUserParams = parameters[ 1 ];

			string itemName = string.Empty;
			// A null CurrentItem gives the callback an empty name.
			if( e.CurrentItem != null )
			{
				itemName = e.CurrentItem.FullName;
			}

			theCallback( itemName, e.CurrentFileBytes.Processed, e.CurrentFileBytes.Total,
				e.CurrentFileBytes.Percent, e.AllFilesBytes.Processed, e.AllFilesBytes.Total, 
				e.AllFilesBytes.Percent, theUserParams );
		}

		private static void OnItemProgression( object sender, ItemProgressionEventArgs e )
		{
			object [] parameters = ( object [] )QuickTar.mg_quickTarCompression.GetUserData( "ItemProgression" );
			ItemProgressionCallback theCallback = ( ItemProgressionCallback )parameters[ 0 ];
			object theUserParams = parameters [ 1 ];
			// Starts false for each event; the callback can set it by ref.
			bool theAbort = false;
			string itemName = string.Empty;
			if ( e.CurrentItem != null )
			{
				itemName = e.CurrentItem.FullName;
			}

			theCallback( itemName, e.AllItems.Processed, e.AllItems.Total,
				e.AllItems.Percent, ref theAbort, theUserParams );

			// If the Archive is being added using the QuickTar.Tar() method, we need to tell MultipleItemListFolder that we must cancel it.
			if( QuickTar.mg_multipleItemListFolder != null )
			{
				// Copied on every event, so a later false from the callback clears an earlier
				// true.
				QuickTar.mg_multipleItemListFolder.AbortCurrentOperation = theAbort;
			}
		}

		private static QuickTarItem ConvertToQuickTarItem( AbstractQuickActionItem item )
		{
			// Direct cast; an item that is not a QuickTarItem throws InvalidCastException.
			return ( QuickTarItem )item;
		}
		#endregion
	}

	/// <summary>
	/// Adapts the shared quick-action logic to tar archives by choosing which found items become
	/// results.
	/// </summary>
	internal class QuickTarCompression : AbstractQuickAction
	{
		#region CONSTRUCTORS
		public QuickTarCompression()
		{
		}
		#endregion

		#region PROTECTED METHODS
		protected override AbstractQuickActionItem OnGetFolderContentItemFound( FileSystemItem aFileSystemItem )
		{
			AbstractQuickActionItem result = null;
			// Only a TarredFile yields a QuickTarItem; any other item yields null.
			if( aFileSystemItem is TarredFile )
			{
				result = new QuickTarItem( ( TarredFile )aFileSystemItem );
			}

			return result;
		}
		#endregion
	}

	/// <summary>
	/// Exposes the tar header fields of one archive entry, each read from the TarredFile passed to
	/// the constructor.
	/// </summary>
	public class QuickTarItem : AbstractQuickActionItem
	{
		#region CONSTRUCTORS
		internal QuickTarItem( TarredFile tarredFile )
			: base( tarredFile )
		{
			// Runs after the base constructor has already received the argument.
			if( tarredFile == null )
			{
				throw new ArgumentNullException( "tarredFile" );
			}
		}
		#endregion

		#region PROPERTIES
		public int DeviceMajorNumber
		{
			get
			{
				// Casts the stored file back to TarredFile, the only type the constructor accepts.
				return ( ( TarredFile )m_abstractFile ).DeviceMajorNumber;
			}
		}

		public int DeviceMinorNumber
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).DeviceMinorNumber;
			}
		}

		public int GroupID
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).GroupID;
			}
		}

		public string GroupName
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).GroupName;
			}
		}

		public HeaderType HeaderType
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).HeaderType;
			}
		}

		public string LinkName
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).LinkName;
			}
		}

		public Permission Permissions
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).Permissions;
			}
		}

		public int UserID
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).UserID;
			}
		}

		public string UserName
		{
			get
			{
				return ( ( TarredFile )m_abstractFile ).UserName;
			}
		}
		#endregion
	}
}
