using System;
using System.IO;
using System.Text;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Ftp
{
  /// <summary>
  /// Class derived from the AbstractFile class, which represents a file located on an
  /// FTP server.
  /// </summary>
  public class FtpFile : AbstractFile
  {
    #region Private Fields

    private FtpConnection m_connection;
    private string m_parentFolder;
    private string m_fullName;
    private string m_name;
    /// <summary>
    /// (RepresentationType)(-1) is the "no override" sentinel; the OpenRead/OpenWrite overloads set
    /// a real value only for the duration of the inner call, and DoOpenRead and OpenWriteAlways
    /// fall back to the connection's DefaultRepresentationType when they see this sentinel.
    /// </summary>
    private RepresentationType m_activeRepresentationType = (RepresentationType)(-1);

    #endregion Private Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the FtpFile class.
    /// </summary>
    /// <param name="connection">The <see cref="Xceed.Ftp.FtpConnection"/> object used to communicate with the referenced FTP server.</param>
    /// <param name="fullName">The full name, including the path, for the file on the FTP server.</param>
    public FtpFile( FtpConnection connection, string fullName )
    {
      if( connection == null )
        throw new ArgumentNullException( "connection" );

      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "Invalid filename.", "fullName" );

      m_connection = connection;

      // Server separators are turned into the local separator so Path methods can split the name;
      // all stored paths use Path.DirectorySeparatorChar, with "/a/b.txt" on a "/" server staying
      // "\a\b.txt" style internally on Windows.
      fullName = fullName.Replace( connection.ServerFolderSeparator, Path.DirectorySeparatorChar );
      m_name = Path.GetFileName( fullName );

      // A name ending in a separator, such as "dir/", yields an empty file name and is rejected.
      if( m_name.Length == 0 )
        throw new ArgumentException( "Invalid filename.", "fullName" );

      // Forces exactly one leading separator, so "a/b.txt" and "//a/b.txt" both become "\a\b.txt".
      m_fullName = Path.DirectorySeparatorChar + fullName.TrimStart( Path.DirectorySeparatorChar );
      try
      {
        // The parent never ends in a separator except for the root, where trimming leaves "" and
        // the prefix gives "\"; "\a\b.txt" gives parent "\a".
        m_parentFolder = Path.DirectorySeparatorChar + Path.GetDirectoryName( m_fullName ).TrimStart( Path.DirectorySeparatorChar ).TrimEnd( Path.DirectorySeparatorChar );
      }
      catch( PathTooLongException pte )
      {
        ThrowException.ThrowArgumentException( "The file name is invalid.", "fullName", pte );
      }
    }

    internal FtpFile( FtpConnection connection, string parentFolder, string name )
    {
      if( connection == null )
        throw new ArgumentNullException( "connection" );

      if( parentFolder == null )
        throw new ArgumentNullException( "parentFolder" );

      if( name == null )
        throw new ArgumentNullException( "name" );

      m_connection = connection;

      // Same normalization as the public constructor, so the internal overload produces identical
      // parent forms; name is not validated for emptiness here.
      m_parentFolder = Path.DirectorySeparatorChar + parentFolder.TrimStart( Path.DirectorySeparatorChar ).TrimEnd( Path.DirectorySeparatorChar );
      m_name = name;
      // TrimEnd keeps the root case from producing a doubled separator: parent "\" and name "x"
      // give "\x".
      m_fullName = m_parentFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar + m_name;
    }

    #endregion Constructor

    /// <summary>
    /// Returns the full name (including path) of the item on the remote host.
    /// </summary>
    /// <value>A string representing the full name (including path) of the item on the remote host.</value>
    public override string HostedFullName
    {
      get
      {
        StringBuilder builder = new StringBuilder( "ftp://" );

        // Falls back to the resolved IP address when the connection was made without a host name.
        if( m_connection.HostName == null )
          builder.Append( m_connection.ServerAddress.Address.ToString() );
        else
          builder.Append( m_connection.HostName );

        if( m_connection.Port != 21 )
        {
          builder.Append( ":" );
          builder.Append( m_connection.Port.ToString() );
        }

        builder.Append( this.FullName );

        return builder.ToString();
      }
    }

    #region Public Properties

    /// <summary>
    /// Gets the <see cref="Xceed.Ftp.FtpConnection"/> object used to browse the FTP file system.
    /// </summary>
    public FtpConnection Connection
    {
      get
      {
        return m_connection;
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Opens a stream on the file using the specified representation type.
    /// </summary>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenRead( RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      // The override travels to DoOpenRead through this field rather than a parameter, so the base
      // OpenRead signature stays unchanged; concurrent opens on the same FtpFile instance would
      // share it.
      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenRead();
      }
      finally
      {
        // Reset even when the inner call throws, so a later plain OpenRead does not silently reuse
        // this representation type.
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream on the file using the specified share and representation type.
    /// </summary>
    /// <param name="share">A <see cref="System.IO.FileShare"/> value specifying the type of access other threads have to the file.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenRead( FileShare share, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenRead( share );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream on the file using the specified events and representation type, and handling additional user data.
    /// </summary>
    /// <param name="events">The optional <see cref="Xceed.FileSystem.FileSystemEvents"/> instance that also receives the events notifications for this operation.</param>
    /// <param name="userData">The optional additional data to store in the FileSystemEventsArgs passed to the FileSystemEvents instance's event handlers.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenRead( FileSystemEvents events, object userData, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenRead( events, userData );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream on the file using the specified events, share and representation type, and handling additional user data.
    /// </summary>
    /// <param name="events">The optional <see cref="Xceed.FileSystem.FileSystemEvents"/> instance that also receives the events notifications for this operation.</param>
    /// <param name="userData">The optional additional data to store in the FileSystemEventsArgs passed to the FileSystemEvents instance's event handlers.</param>
    /// <param name="share">A 
    /// <see cref="System.IO.FileShare"/> value specifying the type of access other threads have to the file.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenRead( FileSystemEvents events, object userData, FileShare share, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenRead( events, userData, share );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream for writing using the specified representation type.
    /// </summary>
    /// <param name="overwrite">Indicates whether or not the file pointed to by the FileInfo should be overwritten if it already exists.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenWrite( bool overwrite, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenWrite( overwrite );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream for writing with a specific share permission and representation type.
    /// </summary>
    /// <param name="overwrite">Indicates whether or not the file pointed to by the FileInfo should be overwritten if it already exists.</param>
    /// <param name="share">A <see cref="System.IO.FileShare"/> value specifying the type of access other threads have to the file.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenWrite( bool overwrite, FileShare share, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenWrite( overwrite, share );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream for writing, given the specified events and representation type, and handling additional user data.
    /// </summary>
    /// <param name="events">The optional <see cref="Xceed.FileSystem.FileSystemEvents"/> instance that also receives the events notifications for this operation.</param> 
    /// <param name="userData">The optional additional data to store in the FileSystemEventsArgs passed to the FileSystemEvents instance's event handlers.</param> 
    /// <param name="overwrite">Indicates whether or not the file pointed to by the FileInfo should be overwritten if it already exists.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenWrite( events, userData, overwrite );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    /// <summary>
    /// Opens a stream for writing, given the specified events, share permission and representation type, and handling additional user data.
    /// </summary>
    /// <param name="events">The optional <see cref="Xceed.FileSystem.FileSystemEvents"/> instance that also receives the events notifications for this operation.</param> 
    /// <param name="userData">The optional additional data to store in the FileSystemEventsArgs passed to the FileSystemEvents instance's event handlers.</param> 
    /// <param name="overwrite">Indicates whether or not the file pointed to by the FileInfo should be overwritten if it already exists.</param>
    /// <param name="share">A <see cref="System.IO.FileShare"/> value specifying the type of access other threads have to the file.</param>
    /// <param name="representationType">The type of representation of the user data.</param>
    /// <returns>The opened stream.</returns>
    public System.IO.Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, FileShare share, RepresentationType representationType )
    {
      if( !Enum.IsDefined( typeof( RepresentationType ), representationType ) )
        throw new ArgumentException( "Unknown representation type.", "representationType" );

      m_activeRepresentationType = representationType;
      try
      {
        return this.OpenWrite( events, userData, overwrite, share );
      }
      finally
      {
        m_activeRepresentationType = (RepresentationType)(-1);
      }
    }

    #endregion Public Methods

    #region Protected / Internal Methods / Properties

    protected override bool DoHasAttributes
    {
      get
      {
        return false;
      }
    }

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

    protected override bool DoHasCreationDateTime
    {
      get
      {
        // Calls DoCreationDateTime, which queries the server, so this check costs a round trip;
        // MinValue means the server gave no date or the lookup failed.
        return this.DoCreationDateTime != DateTime.MinValue;
      }
    }

    protected override DateTime DoCreationDateTime
    {
      get
      {
        try
        {
          FtpItemInfo itemInfo = m_connection.GetItemInfo( m_parentFolder, m_name );
          if( itemInfo == null )
            return DateTime.MinValue;

          return itemInfo.Created;
        }
        catch( FtpIOException ftpIOException )
        {
          throw new FileSystemIOException( this, ftpIOException );
        }
        catch
        {
          return DateTime.MinValue;
        }
      }
      // Setting dates is not supported by this file type and is silently ignored.
      set
      {
      }
    }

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

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        try
        {
          FtpItemInfo itemInfo = m_connection.GetItemInfo( m_parentFolder, m_name );
          if( itemInfo == null )
            return DateTime.MinValue;

          // Prefers LastWrite and falls back to the listing's general DateTime when the server did
          // not report a distinct write time.
          return itemInfo.LastWrite != DateTime.MinValue ? itemInfo.LastWrite : itemInfo.DateTime;
        }
        catch( FtpIOException ftpIOException )
        {
          throw new FileSystemIOException( this, ftpIOException );

        }
        catch
        {
          return DateTime.MinValue;
        }
      }
      set
      {
      }
    }

    protected override bool DoExists
    {
      get
      {
        try
        {
          // A missing entry in the parent listing means the file does not exist.
          return ( m_connection.GetItemInfo( m_parentFolder, m_name ) != null );
        }
        catch( FtpIOException ftpIOException )
        {
          throw new FileSystemIOException( this, ftpIOException );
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
        return m_fullName;
      }
    }

    protected override string DoName
    {
      get
      {
        return m_name;
      }
      set
      {
        FtpClient ftpClient = null;

        try
        {
          // When the file does not exist yet, only the local name changes; no server command is
          // sent.
          if( this.DoExists )
            ftpClient = m_connection.AcquireConnection( m_parentFolder );

          try
          {
            if( ftpClient != null )
              ftpClient.RenameFile( m_name, value );

            // The local name changes only if RenameFile did not throw, so a failed rename keeps
            // this object pointing at the old name.
            m_name = value;
            m_fullName = m_parentFolder.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar + m_name;
          }
          finally
          {
            if( ftpClient != null )
              m_connection.ReleaseConnection( ftpClient );

            // The parent listing is discarded whether or not the rename succeeded, because the
            // server state may have changed either way.
            m_connection.DiscardFolderInfo( m_parentFolder );
          }
        }
        catch( FtpIOException fie )
        {
          throw new FileSystemIOException( "An error occurred while renaming a file.", this, fie );
        }
        catch( Exception ex )
        {
          throw new FileSystemException( "An error occurred while renaming a file.", this, ex );
        }
      }
    }

    protected override long DoSize
    {
      get
      {
        try
        {
          FtpItemInfo itemInfo = m_connection.GetItemInfo( m_parentFolder, m_name );
          if( itemInfo == null )
            throw new ItemDoesNotExistException( "This FtpFile does not exist.", this );

          return itemInfo.Size;
        }
        catch( FtpIOException ftpIOException )
        {
          throw new FileSystemIOException( this, ftpIOException );
        }
        catch( ItemDoesNotExistException )
        {
          throw;
        }
        catch
        {
          return -1;
        }
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return new FtpFolder( m_connection, m_parentFolder );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        // The root is found by building the parent folder and asking it, so folder logic decides
        // what the root is.
        FtpFolder toBeRooted = new FtpFolder( m_connection, m_parentFolder );
        return toBeRooted.RootFolder;
      }
    }

    protected override IBatchUpdateable BatchUpdateable
    {
      get
      {
        return null;
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // do nothing.
    }

    protected override void DoCreate( FileSystemEventsSession session )
    {
      try
      {
        FtpClient ftpClient = m_connection.AcquireConnection( m_parentFolder );
        try
        {
          // Creation uploads an empty stream, which produces a zero-length file or truncates an
          // existing one.
          using( System.IO.Stream dataStream = new MemoryStream() )
          {
            ftpClient.SendFile( dataStream, m_name );
          }
        }
        finally
        {
          m_connection.ReleaseConnection( ftpClient );
          m_connection.DiscardFolderInfo( m_parentFolder );
        }
      }
      catch( FtpIOException fie )
      {
        throw new FileSystemIOException( "An error occurred while creating a file.", this, fie );
      }
      catch( Exception ex )
      {
        throw new FileSystemException( "An error occurred while creating a file.", this, ex );
      }
    }

    protected override void DoDelete( FileSystemEventsSession session )
    {
      try
      {
        FtpClient ftpClient = m_connection.AcquireConnection( m_parentFolder );
        try
        {
          ftpClient.DeleteFile( m_name );
        }
        finally
        {
          m_connection.ReleaseConnection( ftpClient );
          m_connection.DiscardFolderInfo( m_parentFolder );
        }
      }
      catch( FtpIOException fie )
      {
        throw new FileSystemIOException( "An error occurred while deleting a file.", this, fie );
      }
      catch( Exception ex )
      {
        throw new FileSystemException( "An error occurred while deleting a file.", this, ex );
      }
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share, FileOptions fileOptions )
    {
      RepresentationType representationType = m_connection.DefaultRepresentationType;
      // Only an explicit overload call sets a non-sentinel value; otherwise the connection default
      // applies.
      if( m_activeRepresentationType != (RepresentationType)(-1) )
        representationType = m_activeRepresentationType;

      return new FtpStream( m_connection, representationType, m_parentFolder, m_name, this );
    }

    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share, FileOptions fileOptions )
    {
      // OpenWrite requires an existing file; DoCreateWrite is the path that may create it.
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      return this.OpenWriteAlways( overwrite, share );
    }

    protected override Stream DoCreateWrite( FileSystemEventsSession session, FileShare share, FileOptions fileOptions )
    {
      // CreateWrite always overwrites, so an existing file is replaced.
      return this.OpenWriteAlways( true, share );
    }

    private void OnWriteStreamClosed( object sender, NotifyStreamArgs e )
    {
      ( sender as NotifyStream ).ClosingStream -= OnWriteStreamClosed;

      FtpClient ftpClient = e.UserData as FtpClient;

      m_connection.DiscardFolderInfo( m_parentFolder );
      // Cleared again here in case an OpenWrite overload's reset happened before the stream
      // closed; harmless when it is already the sentinel.
      m_activeRepresentationType = (RepresentationType)(-1);

      if( ftpClient != null )
      {
        //Exceptions are ignored here because we are running the event handler for the closing of a stream.
        //The calling code does not expect to get an exception here.
        try
        {
          m_connection.ReleaseConnection( ftpClient );
        }
        catch { }
      }
    }

    public override bool IsSameAs( FileSystemItem target )
    {
      FtpFile ftpTarget = target as FtpFile;
      if( ftpTarget == null )
        return false;

      // Only instances on the same connection object match; the same path through two connections
      // to one server counts as different.
      return ( ftpTarget.m_connection == this.m_connection ) && ( ftpTarget.FullName == this.m_fullName );
    }

    protected override bool IsPathRooted( string path )
    {
      // Paths are rooted only when they start with the internal separator, matching the
      // normalization done in the constructors.
      return ( path.StartsWith( Path.DirectorySeparatorChar.ToString() ) );
    }

    protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles )
    {
      // A direct server-to-server (FXP) copy is tried first; the base copy runs only when FXP is
      // not possible, for example when the destination is not an FtpFile or a policy refuses.
      if( this.TryFxpCopyTo( session, destination as FtpFile, replaceExistingFiles ) )
        return;

      base.DoCopyTo( session, destination, replaceExistingFiles );
    }

    private bool TryFxpCopyTo( FileSystemEventsSession session, FtpFile target, bool replaceExistingFiles )
    {
      if( target == null )
        return false;

      FtpConnection sourceConnection = this.Connection;
      FtpConnection destinationConnection = target.Connection;
      FxpTransferPolicy sourceFxpPolicy = sourceConnection.FxpTransferPolicy;
      FxpTransferPolicy destinationFxpPolicy = destinationConnection.FxpTransferPolicy;
      // Both ends must agree: the source must allow outgoing and the destination incoming
      // transfers, otherwise the normal copy path is used.
      if( ( ( sourceFxpPolicy & FxpTransferPolicy.AcceptOutgoingTransfers ) != FxpTransferPolicy.AcceptOutgoingTransfers ) ||
          ( ( destinationFxpPolicy & FxpTransferPolicy.AcceptIncomingTransfers ) != FxpTransferPolicy.AcceptIncomingTransfers ) )
        return false;

      // We must validate the parameters here to throw the exceptions before a connection is acquired for
      // either the source or the destination.
      bool overwrite;
      bool createDirectories;
      // overwrite and createDirectories are produced by this validation but are not passed to
      // FxpCopy below.
      this.ValidateDoCopyToContext( target, replaceExistingFiles, false, out overwrite, out createDirectories );

      //In mode S with FXP, the protection channel setting must be disabled to interact with some FTP servers.
      //Additionally, the representation type must be AB for FXP transfers to work properly.
      bool continueWithFxpTransfer =
        ( ( FtpClient.CreateFxpCopyContextException( sourceConnection.DataChannelProtection, destinationConnection.DataChannelProtection,
            sourceConnection.DefaultRepresentationType, destinationConnection.DefaultRepresentationType,
            sourceConnection.TransferMode, destinationConnection.TransferMode ) ) == null );

      if( continueWithFxpTransfer )
      {
        FtpClient sourceClient = sourceConnection.AcquireConnection( m_parentFolder );
        FtpClient destinationClient = null;
        long fileSize;
        try
        {
          destinationClient = destinationConnection.AcquireConnection( target.m_parentFolder );

          // Read before the transfer so progress can jump from 0 to the full size; FXP gives no
          // intermediate progress.
          fileSize = this.Size;
        }
        catch
        {
          if( destinationClient != null )
            destinationConnection.ReleaseConnection( destinationClient );
          sourceConnection.ReleaseConnection( sourceClient );
          throw;
        }
        try
        {
          session.OnBytesProcessed( 0 );
          FtpClient.FxpCopy( sourceClient, this.Name, destinationClient, target.Name );
          session.OnBytesProcessed( fileSize );
        }
        catch( Exception copyException )
        {
          // Once FXP has started, a failure is not retried through the regular copy; it is
          // reported as an error.
          throw new FtpException( "FXP transfer did not succeed. Please verify your server configuration or disable FXP transfer through the FxpTransferPolicy property", copyException );
        }
        finally
        {
          // Both clients are returned to their own connections even when the copy fails.
          sourceConnection.ReleaseConnection( sourceClient );
          destinationConnection.ReleaseConnection( destinationClient );
        }

        // Copying properties runs as a sub-operation so its events are grouped under the copy
        // rather than reported as separate operations.
        session.Events.BeginSubOperation();
        try
        {
          this.ApplyPropertiesTo( session.Events, session.UserData, target );
        }
        finally
        {
          session.Events.EndSubOperation();
        }
      }

      return continueWithFxpTransfer;
    }

    #endregion Protected / Internal Methods / Properties

    #region Private Methods / Properties

    private Stream OpenWriteAlways( bool overwrite, FileShare share )
    {
      FtpClient ftpClient = null;

      try
      {
        ftpClient = m_connection.AcquireConnection( m_parentFolder );

        // Set on the acquired client before the upload stream is created, since the type applies
        // to the data transfer that GetUploadStream starts.
        if( m_activeRepresentationType == (RepresentationType)(-1) )
          ftpClient.RepresentationType = m_connection.DefaultRepresentationType;
        else
          ftpClient.RepresentationType = m_activeRepresentationType;

        // The FtpClient is stored as the stream's user data so OnWriteStreamClosed can return it
        // to the connection when the caller closes the stream; on success it is not released here
        // because the upload is still using it.
        NotifyStream returnStream =
          new NotifyStream( ftpClient.GetUploadStream( m_name, !overwrite ), ftpClient );

        returnStream.ClosingStream += OnWriteStreamClosed;

        return returnStream;
      }
      catch( FtpIOException fie )
      {
        // On failure the stream never reaches the caller, so the client must be released here or
        // it stays checked out; release errors are swallowed so the original error is the one
        // thrown.
        if( ftpClient != null )
        {
          try
          {
            m_connection.ReleaseConnection( ftpClient );
          }
          catch
          {
          }
        }

        throw new FileSystemIOException( "An error occurred while opening a file for writing.", this, fie );
      }
      catch( Exception ex )
      {
        if( ftpClient != null )
        {
          try
          {
            m_connection.ReleaseConnection( ftpClient );
          }
          catch
          {
          }
        }

        throw new FileSystemException( "An error occurred while opening a file for writing.", this, ex );
      }
      finally
      {
        // Runs on success too, because the listing cached for the parent folder will be stale once
        // the upload starts.
        m_connection.DiscardFolderInfo( m_parentFolder );
      }
    }

    #endregion Private Methods / Properties
  }
}
