/*
 * Presents a directory on an FTP server as an AbstractFolder, holding its path in local
 * directory-separator form together with a shared FtpConnection. The path is cached at
 * construction in three forms: the working folder, the full name with exactly one trailing
 * separator, and the name with its parent path. Date and existence queries go to the connection:
 * dates through the parent's listing by name, existence through the full working path. Create,
 * delete and rename each acquire a client from the connection, run one command, release the client
 * in a finally block and discard the parent's cached listing. Listing children records the fetched
 * listing on the connection and yields FtpFile and FtpFolder items that share the same connection.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Xceed.FileSystem;

namespace Xceed.Ftp
{
	/// <summary>
	/// Represents an FTP folder.
	/// </summary>
    public class FtpFolder : AbstractFolder
    {
        #region Private Members

        /// <summary>
        /// Shared connection that supplies FTP clients and cached listings; IsSameAs compares it by
        /// reference, so two connection objects to the same server never give equal folders.
        /// </summary>
        private FtpConnection m_connection = null;
        /// <summary>
        /// Path of this folder with no trailing separator except at the root, where it is the
        /// single separator; it is the folder passed to the connection when listing children or
        /// testing existence.
        /// </summary>
        private string m_workingFolder = null;
        /// <summary>
        /// Path of the containing folder, used with m_name to look this folder up in its parent's
        /// listing and as the place where create, delete and rename clients are acquired.
        /// </summary>
        private string m_parentFolder = null;

        /// <summary>
        /// Always the working folder plus exactly one separator, so DoGetFile and DoGetFolder can
        /// append a child name directly.
        /// </summary>
        private string m_fullName = null;
        /// <summary>
        /// Last path segment; it is empty only for the root, which DoIsRoot, DoParentFolder and
        /// DoRootFolder test for.
        /// </summary>
        private string m_name = null;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an instance of the FtpFolder class.
        /// </summary>
        /// <param name="connection"></param>
        public FtpFolder( FtpConnection connection )
        {
            if( connection == null )
                throw new ArgumentNullException( "connection" );

          // The connection must be stored before GetStartingFolder runs, because that call
          // acquires a client from it.
          this.m_connection = connection;

            // cache the current working folder
          this.m_workingFolder = this.GetStartingFolder();
          // Example: a working folder of "\pub\docs" gives a full name of "\pub\docs\" and a name
          // of "docs"; the TrimEnd keeps a reported trailing separator from being doubled.
          this.m_fullName = this.m_workingFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar;
          this.m_name = Path.GetFileName( this.m_workingFolder );

            // cache the parent's full name
            try
            {
              // For "\pub\docs" this yields "\pub", which later calls pass to GetItemInfo and
              // AcquireConnection.
              this.m_parentFolder = Path.GetDirectoryName( this.m_workingFolder );
            }
            catch( PathTooLongException ex )
            {
                throw new FileSystemIOException( "The starting folder's full name is too long : " + this.m_workingFolder, null, ex );
            }
        }

        /// <summary>
        /// Constructs an instance of the FtpFolder class.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="fullName"></param>
        public FtpFolder( FtpConnection connection, string fullName )
        {
            if( connection == null )
                throw new ArgumentNullException( "connection" );

            if( fullName == null )
                throw new ArgumentNullException( "fullName" );

          this.m_connection = connection;

          // Server separators are turned into local ones so every later path operation works on
          // one form; for example, "/pub/docs/" becomes "\pub\docs\" where the local separator is
          // a backslash.
          fullName = fullName.Replace( connection.ServerFolderSeparator, Path.DirectorySeparatorChar );
          // Both ends are trimmed and a single leading separator is added, so "pub\docs\" and
          // "\pub\docs" both give "\pub\docs"; an empty or all-separator name gives the lone
          // separator, that is, the root with an empty name.
          this.m_workingFolder = Path.DirectorySeparatorChar + fullName.TrimStart( Path.DirectorySeparatorChar ).TrimEnd( Path.DirectorySeparatorChar );
          this.m_fullName = this.m_workingFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar;
          this.m_name = Path.GetFileName( this.m_workingFolder );

            // cache the parent's full name
            try
            {
              this.m_parentFolder = Path.GetDirectoryName( this.m_workingFolder );
            }
            catch( PathTooLongException ex )
            {
                throw new FileSystemIOException( "The starting folder's full name is too long : " + this.m_workingFolder, null, ex );
            }
        }


        /// <summary>
        /// Builds a child from a parent path and a name as given, with no separator replacement;
        /// DoGetChildItems uses it for every subfolder it lists.
        /// </summary>
        internal FtpFolder( FtpConnection connection, string parentFolder, string name )
        {
            if( connection == null )
                throw new ArgumentNullException( "connection" );

            if( parentFolder == null )
                throw new ArgumentNullException( "parentFolder" );

            if( name == null )
                throw new ArgumentNullException( "item" );

            // An empty name is refused because an empty m_name is how this class marks the root.
            if( name.Length == 0 )
                throw new ArgumentException( "The folder name cannot be empty.", "name" );

          this.m_connection = connection;
          this.m_name = name;
          this.m_parentFolder = parentFolder;
          // Example: parent "\pub" and name "docs" give "\pub\docs"; a parent of "\" trims to ""
          // and gives "\docs".
          this.m_workingFolder = this.m_parentFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar + this.m_name;
          this.m_fullName = this.m_workingFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar;
        }

        #endregion

        #region Public Properties

        public override string HostedFullName
        {
            get
            {
                StringBuilder builder = new StringBuilder( "ftp://" );

                // Without a host name, the server's IP address is used as the authority part.
                if( this.m_connection.HostName == null )
                {
                    builder.Append( this.m_connection.ServerAddress.Address.ToString() );
                }
                else
                {
                    builder.Append( this.m_connection.HostName );
                }

                if( this.m_connection.Port != 21 )
                {
                    builder.Append( ":" );
                    builder.Append( this.m_connection.Port.ToString() );
                }

                builder.Append( this.FullName );

                return builder.ToString();
            }
        }

        public FtpConnection Connection
        {
            get
            {
                return this.m_connection;
            }
        }
		
		#endregion

        #region Protected Properties

        /// <summary>
        /// Reports no attributes, so DoAttributes below is only reachable by a caller that ignores
        /// this flag.
        /// </summary>
        protected override bool DoHasAttributes
        {
            get
            {
                return false;
            }					
        }

        /// <summary>
        /// Both accessors throw FileSystemInternalException, because reaching them means the
        /// DoHasAttributes flag was not checked.
        /// </summary>
        protected override FileAttributes DoAttributes
        {
            get
            {
                throw new FileSystemInternalException();
            }
            set
            {
                throw new FileSystemInternalException();
            }					
        }

        /// <summary>
        /// Each call goes to the server through DoCreationDateTime; a result of MinValue is read as
        /// the date being unavailable.
        /// </summary>
        protected override bool DoHasCreationDateTime
        {
            get
            {
                return this.DoCreationDateTime != DateTime.MinValue;
            }
        }

        /// <summary>
        /// Looks this folder up by name in its parent's listing. A missing entry, or any failure
        /// other than FtpIOException, gives MinValue, while FTP I/O errors are rewrapped. The
        /// setter discards its value.
        /// </summary>
        protected override DateTime DoCreationDateTime
        {
            get
            {
                try
                {
                    // get the FTP info for this item
                    FtpItemInfo itemInfo = this.m_connection.GetItemInfo( this.m_parentFolder, this.m_name );

                    if( itemInfo == null )
                        return DateTime.MinValue;

                    return itemInfo.Created;
                }
                catch( FtpIOException ex )
                {
                    throw new FileSystemIOException( this, ex );
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Last-access time is not tracked, so DoLastAccessDateTime below is only reachable if this
        /// flag is ignored.
        /// </summary>
        protected override bool DoHasLastAccessDateTime
        {
            get
            {
                return false;
            }
        }

        protected override DateTime DoLastAccessDateTime
        {
            get
            {
                throw new FileSystemInternalException();
            }
            set
            {
                throw new FileSystemInternalException();
            }
        }

        /// <summary>
        /// Reads the parent's listing entry like DoCreationDateTime; the setter ignores writes.
        /// </summary>
        protected override DateTime DoLastWriteDateTime
        {
            get
            {
                try
                {
                    // get the FTP info for this item
                    FtpItemInfo itemInfo = this.m_connection.GetItemInfo( this.m_parentFolder, this.m_name );

                    if( itemInfo == null )
                        return DateTime.MinValue;

                    if( itemInfo.IsEmpty )
                        throw new ItemIsRootFolderException( "The root FtpFolder does not expose information.", this );

                    // LastWrite is preferred; when it is MinValue, the listing's general DateTime
                    // is used instead. For example, an entry with no LastWrite but a DateTime of
                    // noon returns noon.
                    return itemInfo.LastWrite != DateTime.MinValue ? itemInfo.LastWrite : itemInfo.DateTime;
                }
                catch( FtpIOException ex )
                {
                    throw new FileSystemIOException( this, ex );
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Asks the connection about the full working path rather than the parent listing; FTP I/O
        /// errors are rewrapped and any other exception reads as "does not exist".
        /// </summary>
        protected override bool DoExists
        {
            get
            {
                try
                {
                    return this.m_connection.FolderExists( this.m_workingFolder );
                }
                catch( FtpIOException ex )
                {
                    throw new FileSystemIOException( this, ex );
                }
                catch
                {
                    return false;
                }
            }
        }

        protected override string DoFullName
        {
            get
            {
                return this.m_fullName;
            }
        }

        protected override string DoName
        {
            get
            {
                return this.m_name;
            }
            // When the folder exists on the server, the rename happens there and the working
            // folder is re-read from the server. Otherwise only the local path changes, and a
            // later DoCreate uses the new name. In both cases the parent's cached listing is
            // discarded in the finally block.
            set
            {
                try
                {
                    // setting the folder name (renaming) is a special operation where we don't want to transfer
                    // any data but rather change its name online: we cannot use the "standard" an item is created/deleted
                    // local resource and thus must manage the communication channel by ourselves

                    FtpClient ftp = null;

                    // DoExists makes its own server call; when it returns false, ftp stays null
                    // and no client is held.
                    if( this.DoExists )
                    {
                        ftp = this.m_connection.AcquireConnection( this.m_parentFolder );
                    }

                    try
                    {
                        if( ftp == null )
                        {
                            // Example: parent "\pub" and a value of "new" give "\pub\new".
                            this.m_workingFolder = this.m_parentFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar + value;
                        }
                        else
                        {
                            // rename the folder
                            ftp.RenameFile( this.m_name, value );

                            // move to the new folder name (may be redundant, so find out by checking the return value of the GetCurrentFolder() method)
                            ftp.ChangeCurrentFolder( value );
                            // The working folder becomes whatever path the server reports after
                            // changing into the renamed folder.
                            this.m_workingFolder = ftp.GetCurrentFolder();
                        }

                        // save the new name
                        this.m_name = value;

                        // update the full name
                        this.m_fullName = this.m_workingFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar;
                    }
                    finally
                    {
                        // release the FTP connection
                        this.m_connection.ReleaseConnection( ftp );
                        // Discarding the parent listing stops later GetItemInfo lookups from
                        // finding the folder under its old name.
                        this.m_connection.DiscardFolderInfo( this.m_parentFolder );
                    }
                }
                catch( FtpIOException ex )
                {
                    throw new FileSystemIOException( "An error occurred while renaming a folder.", this, ex );
                }
                catch( Exception ex )
                {
                    throw new FileSystemException( "An error occurred while renaming a folder.", this, ex );
                }
            }
        }

        /// <summary>
        /// The root, marked by its empty name, has no parent. Any other folder gets a new instance
        /// built from the cached parent path through the normalizing public constructor.
        /// </summary>
        protected override AbstractFolder DoParentFolder
        {
            get
            {
                // is root parent folder
                if( this.m_name.Length == 0 )
                    return null;

                return new FtpFolder( this.m_connection, this.m_parentFolder );
            }
        }
        
        /// <summary>
        /// A lone separator normalizes to the root, whose empty name makes DoIsRoot true.
        /// </summary>
        protected override AbstractFolder DoRootFolder
        {
            get
            {
                if( this.m_name.Length == 0 )
                    return this;

                return new FtpFolder( this.m_connection, Path.DirectorySeparatorChar.ToString() );
            }
        }

		protected override bool DoIsRoot
		{
			get
			{
				return( this.m_name.Length == 0 );
			}
		}

        /// <summary>
        /// Batch updates are not supported here.
        /// </summary>
        protected override IBatchUpdateable BatchUpdateable
        {
            get
            {
                return null;
            }
        }
		
		#endregion

        #region Protected Methods

        /// <summary>
        /// Nothing to refresh, because the date and existence properties query the connection on
        /// every access.
        /// </summary>
        protected override void DoRefresh( FileSystemEventsSession session )
        {
            // do nothing
        }

        /// <summary>
        /// Acquires the client at the parent folder so the relative name creates the folder inside
        /// it; the parent listing is discarded even when creation fails, so the next lookup
        /// refetches it.
        /// </summary>
        protected override void DoCreate( FileSystemEventsSession session )
        {
            try
            {
                // get an FTP connection
                FtpClient ftp = this.m_connection.AcquireConnection( this.m_parentFolder );

                try
                {
                    // create the folder
                    ftp.CreateFolder( this.m_name );
                }
                finally
                {
                    // release the FTP connection
                    this.m_connection.ReleaseConnection( ftp );
                    this.m_connection.DiscardFolderInfo( this.m_parentFolder );
                }
            }
            catch( FtpIOException ex )
            {
                throw new FileSystemIOException( "An error occurred while creating a folder.", this, ex );
            }
            catch( Exception ex )
            {
                throw new FileSystemException( "An error occurred while creating a folder.", this, ex );
            }
        }

        /// <summary>
        /// Mirrors DoCreate: a client acquired at the parent, deletion by relative name, release
        /// and parent-listing discard in finally.
        /// </summary>
        protected override void DoDelete( FileSystemEventsSession session )
        {
            try
            {
                // get an FTP connection
                FtpClient ftp = this.m_connection.AcquireConnection( this.m_parentFolder );

                try
                {
                    // delete the folder
                    ftp.DeleteFolder( this.m_name );
                }
                finally
                {
                    // release the FTP connection
                    this.m_connection.ReleaseConnection( ftp );
                    this.m_connection.DiscardFolderInfo( this.m_parentFolder );
                }
            }
            catch( FtpIOException ex )
            {
                throw new FileSystemIOException( "An error occurred while deleting a folder.", this, ex );
            }
            catch( Exception ex )
            {
                throw new FileSystemException( "An error occurred while deleting a folder.", this, ex );
            }
        }

        /// <summary>
        /// Gets the FTP folder's child items. 
        ///
        /// Side effect - exploring the current folder sets it at the specified working folder.
        /// </summary>
        /// <returns></returns>
        protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
        {
            // Collects the children in server listing order before converting to the typed array.
            ArrayList childItems = new ArrayList();

            try
            {
                // get an FTP connection
                FtpClient ftp = this.m_connection.AcquireConnection( this.m_workingFolder );

                try
                {
                    // List the current folder's content (current Path is set because of FtpConnection.AcquireConnection() above)
                    FtpItemInfoList items = ftp.GetFolderContents();

                    // cache a copy of the folder informations
                    this.m_connection.UpdateFolderInfo( this.m_workingFolder, items );

                    // create child items
                    foreach( FtpItemInfo item in items )
                    {
                        // A local copy, because link resolution below may replace the listed type.
                        FtpItemType itemType = item.Type;

                        // A link's target kind is probed by trying to change into it: success
                        // means a folder, and any exception means a file.
                        if( itemType == FtpItemType.Link )
                        {
                            // since we're in a symlink, we need to determine if we'll icon it as a folder or a file...
                            try
                            {
                                // try to change the folder; if this works, it's a folder, otherwise a file.
                                ftp.ChangeCurrentFolder( item.Name );

                                // symlink target is a folder
                                itemType = FtpItemType.Folder;
                            }
                            catch
                            {
                                // symlink target is a file
                                itemType = FtpItemType.File;
                            }

                            // put it back to where it was...
                            if( itemType == FtpItemType.Folder )
                            {
                                // The client only moved when the probe succeeded, so only then is
                                // it sent back; this keeps later relative ChangeCurrentFolder
                                // probes inside this folder.
                                ftp.ChangeCurrentFolder( this.m_workingFolder );
                            }
                        }
                        else if( itemType == FtpItemType.Unknown )
                        {
                            // Entries of unknown type are left out of the result entirely.
                            continue;
                        }

                        if( itemType == FtpItemType.File )
                        {
							// Files and links that resolve to files become FtpFile children under
							// the working folder.
							childItems.Add( new FtpFile( this.m_connection, this.m_workingFolder, item.Name ) );
						}
						else if( ( item.Name != "." ) && ( item.Name != ".." ) )
						{
							// The "." and ".." entries are skipped so the folder does not list
							// itself or its parent; every other non-file entry, including links to
							// folders, becomes a subfolder.
							childItems.Add( new FtpFolder( this.m_connection, this.m_workingFolder, item.Name ) );
						}
                    }

                    // Passing the element type makes ArrayList produce a FileSystemItem[] rather
                    // than an object[].
                    return (FileSystemItem[])childItems.ToArray( typeof( FileSystemItem ) );
                }
                finally
                {
                    // release the FTP connection
                    this.m_connection.ReleaseConnection( ftp );
                }
            }
            catch( FtpIOException ex )
            {
                throw new FileSystemIOException( "An error occurred while creating a folder.", this, ex );
            }
            catch( Exception ex )
            {
                throw new FileSystemException( "An error occurred while creating a folder.", this, ex );
            }
        }

        /// <summary>
        /// The name is appended to the full name, which already ends in a separator, so "\pub\"
        /// plus "a.txt" gives "\pub\a.txt".
        /// </summary>
        protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
        {
            return new FtpFile( this.m_connection, this.m_fullName + fileName );
        }

        /// <summary>
        /// The public constructor normalizes the result, so a full name of "\pub\" plus "sub\"
        /// gives the working folder "\pub\sub".
        /// </summary>
        protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
        {
            return new FtpFolder( this.m_connection, this.m_fullName + folderName );
        }

		/// <summary>
		/// Two folders match only when they use the same connection instance and have equal full
		/// names; any other item type never matches.
		/// </summary>
		public override bool IsSameAs( FileSystemItem target )
		{
			FtpFolder castTarget = target as FtpFolder;
			if( castTarget == null )
				return false;

			return( ( ( castTarget.m_connection == this.m_connection ) && ( castTarget.FullName == this.m_fullName ) ) );
		}

		/// <summary>
		/// A path counts as rooted when it begins with the local separator, the same form every
		/// full name here takes.
		/// </summary>
		protected override bool IsPathRooted( string path )
		{
			return( path.StartsWith( Path.DirectorySeparatorChar.ToString() ) );
		}
		
		/// <summary>
		/// Asks a client, acquired without a target folder, for the server's current folder; only
		/// the single-argument constructor uses it, and errors are rewrapped like the other server
		/// calls.
		/// </summary>
		private string GetStartingFolder()
		{
			try
			{
				FtpClient ftpClient = this.m_connection.AcquireConnection();

				try
				{
					return ftpClient.GetCurrentFolder();
				}
				finally
				{
					this.m_connection.ReleaseConnection( ftpClient );
				}
			}
			catch( FtpIOException ex )
			{
				throw new FileSystemIOException( "An error occurred while getting the starting folder.", this, ex );
			}
			catch( Exception ex )
			{
				throw new FileSystemException( "An error occurred while getting the starting folder.", this, ex );
			}

		}

        #endregion
    }
}
