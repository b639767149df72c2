using System;
using System.IO;
using System.Collections.Generic;

using Xceed.Utils;
using Xceed.Utils.Streams;
using Xceed.Utils.Paths;

using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
  /// <summary>
  /// Keeps one handler per entry name, with parents linked to children. Counts references to the
  /// archive and rebuilds it from the main storage when the last reference is released after
  /// RequiresUpdate was called.
  /// </summary>
  internal abstract class StorageHandler
  {
    #region Constructors

    protected StorageHandler( AbstractFile mainFile )
      : this( mainFile, null )
    {
    }

    /// <summary>
    /// When no dictionary is given, names are matched ordinally ignoring case, so two entries that
    /// differ only in case share one key.
    /// </summary>
    protected StorageHandler( AbstractFile mainFile, IDictionary<string, StorageItemHandler> itemHandlers )
    {
      if( mainFile == null )
        throw new ArgumentNullException( "mainFile" );

      m_mainFile = mainFile;

      if( itemHandlers == null )
        itemHandlers = new SortedDictionary<string, StorageItemHandler>( StringComparer.OrdinalIgnoreCase );

      m_itemHandlers = itemHandlers;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Setting null restores the system temp path, so the getter never returns null.
    /// </summary>
    public static AbstractFolder DefaultTempFolder
    {
      get
      {
        return mg_defaultTempFolder;
      }
      set
      {
        if( value == null )
          mg_defaultTempFolder = new DiskFolder( System.IO.Path.GetTempPath() );
        else
          mg_defaultTempFolder = value;
      }
    }

    public AbstractFile MainFile
    {
      get
      {
        return m_mainFile;
      }
      set
      {
        m_mainFile = value;
      }
    }

    public Storage MainStorage
    {
      get
      {
        return m_mainStorage;
      }
    }

    /// <summary>
    /// Setting null falls back to the shared default temp folder as it is at that moment. Later
    /// changes to DefaultTempFolder do not affect this handler.
    /// </summary>
    public AbstractFolder TempFolder
    {
      get
      {
        return m_tempFolder;
      }
      set
      {
        if( value == null )
          m_tempFolder = mg_defaultTempFolder;
        else
          m_tempFolder = value;
      }
    }

    public ICollection<StorageItemHandler> ItemHandlers
    {
      get
      {
        return m_itemHandlers.Values;
      }
    }

    public long ReferenceCount
    {
      get
      {
        return m_references;
      }
    }

    public abstract UInt32 LastDiskNumber
    {
      get;
    }

    public abstract bool CanSplit
    {
      get;
    }

    public abstract UInt64 SplitSize
    {
      get;
      set;
    }

    public abstract bool AllowSpanning
    {
      get;
      set;
    }

    public abstract bool IsSplittingOrSpanning
    {
      get;
      set;
    }

    public abstract bool IsSplitOrSpanned
    {
      get;
      set;
    }

    #endregion

    #region Public methods

    public abstract Stream CreateNewStorageStream( FileSystemEventsSession session, ISpannedStorage storage, Stream innerStream, bool writing );

    /// <summary>
    /// Merges an item read from storage into the index. A name clash with a persistent entry is
    /// settled by OnDuplicateItem, and the entry is then linked under its parent, which is created
    /// if needed.
    /// </summary>
    public virtual void AddItem( StorageItem item )
    {
      StorageItemHandler newItemHandler = this.CreateItemHandler( item );
      string itemName = newItemHandler.FullName;

      if( m_itemHandlers.ContainsKey( itemName ) )
      {
        // A non-persistent newcomer never displaces whatever already holds its name.
        if( !newItemHandler.Persistent )
        {
          return;
        }

        StorageItemHandler existingItemHandler = m_itemHandlers[ itemName ];

        if( existingItemHandler.Persistent )
        {
          // Found an unreplaced item with the same name as the new one.
          switch( this.OnDuplicateItem( existingItemHandler, newItemHandler, false ) )
          {
            case DuplicateItemAction.Replace:
              break;
            case DuplicateItemAction.Skip:
              return;
            // OnDuplicateItem has forced a new unique name onto the item, so the call recurses to
            // file it under that name. It does not return early, because the item must still be
            // cached.
            case DuplicateItemAction.Rename:
              // Should not skip caching of the item in this case.
              this.AddItem( item );
              return;
            default:
              throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
          }
        }

        // The newcomer takes over the children of the handler it replaces, so a folder already
        // known to the index keeps its contents.
        m_itemHandlers.Remove( itemName );
        newItemHandler.ReplaceChildren( existingItemHandler );
      }
      else
      {
        if( newItemHandler.IsFolder )
        {
          // Check for file item with the same name as the new folder item, terminated with the directory separator.
          string fileItemName = itemName.Substring( 0, itemName.Length - 1 );

          if( m_itemHandlers.ContainsKey( fileItemName ) )
          {
            StorageItemHandler existingItemHandler = m_itemHandlers[ fileItemName ];

            if( existingItemHandler.Persistent )
            {
              switch( this.OnDuplicateItem( existingItemHandler, newItemHandler, true ) )
              {
                case DuplicateItemAction.Replace:
                  // The default OnDuplicateItem renames the existing file when a folder collides
                  // with it, so Replace is never an expected answer here.
                  throw new FileSystemInternalException( "Invalid operation on duplicate item." );
                case DuplicateItemAction.Skip:
                  return;
                case DuplicateItemAction.Rename:
                  // The existing file now has a unique name, so the folder is added under its own
                  // name below.
                  break;
                default:
                  throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
              }
            }
          }
        }
        else
        {
          // Check for folder item with the same name as the new ordinary item, suffixed with the directory separator.
          string folderItemName = itemName + Xceed.Utils.Paths.Path.DirectorySeparatorString;

          if( m_itemHandlers.ContainsKey( folderItemName ) )
          {
            StorageItemHandler existingItemHandler = m_itemHandlers[ folderItemName ];

            if( existingItemHandler.Persistent )
            {
              switch( OnDuplicateItem( existingItemHandler, newItemHandler, false ) )
              {
                case DuplicateItemAction.Replace:
                  break;
                case DuplicateItemAction.Skip:
                  return;
                case DuplicateItemAction.Rename:
                  this.AddItem( item );
                  return;
                default:
                  throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
              }
            }
          }
        }
      }

      m_itemHandlers.Add( itemName, newItemHandler );
      // Creates missing ancestors with exists set to true, so every stored item has a full parent
      // chain.
      this.GetItem( newItemHandler.ParentFullName, true ).AddChild( newItemHandler );
    }


    /// <summary>
    /// Returns null for a null or empty name or an unknown name. Unlike GetItem, it creates
    /// nothing.
    /// </summary>
    public StorageItemHandler FindItem( string fullName )
    {
      if( string.IsNullOrEmpty( fullName ) )
        return null;

      StorageItemHandler itemHandler = null;

      // The reference makes CheckRebuilding throw while a rebuild is running. Releasing it can
      // trigger the final release and rebuild.
      this.AddReference();
      try
      {
        if( m_itemHandlers.ContainsKey( fullName ) )
          itemHandler = m_itemHandlers[ fullName ];
      }
      finally
      {
        this.ReleaseReference();
      }

      return itemHandler;
    }

    /// <summary>
    /// Returns the handler for the name, creating it and any missing ancestors if needed. The
    /// recursion stops at the root, which ResetContents always adds.
    /// </summary>
    public virtual StorageItemHandler GetItem( string fullName, bool exists )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );
      if( fullName.Length == 0 )
        throw new ArgumentException( "The fullName cannot be empty.", "fullName" );

      this.AddReference();

      try
      {
        if( m_itemHandlers.ContainsKey( fullName ) )
          return m_itemHandlers[ fullName ];
        else
        {
          // There is no way of knowing if the item exists
          StorageItemHandler newItemHandler = this.CreateItemHandler( fullName, exists );
          m_itemHandlers.Add( fullName, newItemHandler );
          this.GetItem( newItemHandler.ParentFullName, exists ).AddChild( newItemHandler );
          return newItemHandler;
        }
      }
      finally
      {
        this.ReleaseReference();
      }
    }

    public StorageItemHandler GetFirstItem()
    {
      StorageItem firstStorageItem = m_mainStorage.FirstItem;
      if( firstStorageItem == null )
        return null;

      return this.GetItem( firstStorageItem.FullName, false );
    }

    /// <summary>
    /// Moves the dictionary key only. A non-existing placeholder at the new name is dropped, but an
    /// existing one makes the rename fail. The parent's child list is the caller's responsibility.
    /// </summary>
    public virtual void RenameItem( StorageItemHandler itemHandler, string currentFullName, string newFullName )
    {
      if( m_itemHandlers.ContainsKey( newFullName ) )
      {
        if( m_itemHandlers[ newFullName ].Exists )
          throw new ItemAlreadyExistsException( "The new filename already exists.", null );
        else
          m_itemHandlers.Remove( newFullName );
      }

      m_itemHandlers.Remove( currentFullName );
      m_itemHandlers.Add( newFullName, itemHandler );
    }

    public virtual void AddReference()
    {
      lock( m_lock )
      {
        this.CheckRebuilding();
        m_references++;
      }
    }

    public virtual void RequiresUpdate()
    {
      lock( m_lock )
      {
        m_modified = true;
      }
    }

    public void ReleaseReference()
    {
      this.ReleaseReference( null );
    }

    /// <summary>
    /// On the last release, OnFinalRelease and the storage's FinalRelease run under the lock. The
    /// archive is then rewritten outside the lock if anything was modified.
    /// </summary>
    public virtual void ReleaseReference( FileSystemEventsSession session )
    {
      bool finalRelease = false;

      lock( m_lock )
      {
        if( m_references > 0 )
        {
          if( --m_references == 0 )
          {
            finalRelease = true;

            m_references = 0;
            this.OnFinalRelease( session );
            m_mainStorage.FinalRelease();

            if( m_modified )
              m_rebuilding = true;
          }
        }
      }

      // While m_rebuilding is true, AddReference throws through CheckRebuilding, so no reader can
      // see the archive in the middle of a rewrite.
      if( m_rebuilding )
      {
        if( session == null )
          session = FileSystemEvents.Empty.CreateSession( this, null );

        bool hasException = false;

        try
        {
          this.Rebuild( session );
        }
        catch
        {
          hasException = true;
          throw;
        }
        finally
        {
          if( m_rebuilding && !hasException )
          {
            // At the end of a rebuild, we must update our last file size and modified date
            // to reflect the changes we just made.
            // If not, from now on refreshes will not work as desired, causing the listed content
            // to be erased and read again, using incomplete or damaged data. The wrong item (folder)
            // handlers may then receive stream data to be extracted.

            if( ((FileSystemItem)m_mainFile ).Exists )
              m_refreshedSize = m_mainFile.Size;
            else
              m_refreshedSize = 0;

            if( ((FileSystemItem)m_mainFile).HasLastWriteDateTime )
            {
              ((FileSystemItem)m_mainFile).Refresh();
              m_refreshedLastWriteDateTime = ((FileSystemItem)m_mainFile).LastWriteDateTime;
            }

            if( finalRelease )
              this.OnFinalReleaseCompleted( session );
          }

          // Both flags are cleared even if the rebuild failed, so the handler can be used again.
          lock( m_lock )
          {
            m_rebuilding = false;
            m_modified = false;
          }

          try
          {
            // After a failed rebuild the in-memory index may not match the file, so it is forcibly
            // reloaded from disk.
            if( hasException )
              this.Refresh( session, true );
          }
          catch
          {
            // The archive file may be in an weird state, but the original exception is more important
          }
        }
      }
    }

    public virtual Storage CreateNewStorage()
    {
      AbstractFile newStorageFile = this.TempFolder.CreateTempFile();
      return this.CreateStorage( newStorageFile );
    }

    public virtual Storage CreateNewPrefixStorage()
    {
      AbstractFile newPrefixStorageFile = this.TempFolder.CreateTempFile();
      return this.CreateStorage( newPrefixStorageFile );
    }

    public virtual CommitFile CreateNewCommitFile( AbstractFile matchingFile, AbstractFolder alternateWorkingFolder )
    {
      return new CommitFile( matchingFile, alternateWorkingFolder );
    }

    public virtual CommitFile CreateNewCommitFile( FileSystemEventsSession session, ISpannedStorage storage, UInt32 diskNumber, AbstractFolder alternateWorkingFolder )
    {
      return new CommitFile( storage.StorageFile, alternateWorkingFolder );
    }

    /// <summary>
    /// A name counts as taken if it is used by either a file or a folder, the folder form being the
    /// name followed by the separator.
    /// </summary>
    public virtual bool NewFileNameUnique( string fileName )
    {
      if( !m_itemHandlers.ContainsKey( fileName ) )
      {
        // Also append a '\' to the string, in case it's a folder.
        fileName += Xceed.Utils.Paths.Path.DirectorySeparatorString;

        if( !m_itemHandlers.ContainsKey( fileName ) )
          return true;
      }

      return false;
    }

    public void Refresh( FileSystemEventsSession session )
    {
      this.Refresh( session, false );
    }

    /// <summary>
    /// Reloads the index only when the archive file's size or last write time differs from what was
    /// recorded at the last read or rebuild. It does nothing while references are held, because the
    /// handlers are still in use.
    /// </summary>
    public virtual void Refresh( FileSystemEventsSession session, bool forceRefresh )
    {
      lock( m_lock )
      {
        // Don't allow refresh when the handler is owned by one or more items.
        if( m_references > 0 )
          return;
      }

      // The initial size is -1, which is not 0, so the first refresh always reads the contents.
      bool forceContentsRefresh = ( m_refreshedSize != 0 ) | forceRefresh;

      try
      {
        if( ((FileSystemItem)m_mainFile).Exists )
        {
          ((FileSystemItem)m_mainFile).Refresh();

          if( !forceRefresh )
          {
            if( ((FileSystemItem)m_mainFile).HasLastWriteDateTime )
              forceContentsRefresh = ( m_refreshedLastWriteDateTime != ((FileSystemItem)m_mainFile).LastWriteDateTime )
                || ( m_refreshedSize != m_mainFile.Size );
            else
              forceContentsRefresh = ( m_refreshedSize != m_mainFile.Size );
          }
        }
      }
      catch
      {
        // If the file can't be read, the read below will open it again, throwing the exception
      }

      try
      {
        if( forceContentsRefresh )
        {
          this.ResetContents();

          m_mainStorage = this.CreateStorage( m_mainFile );

          Stream source = null;

          FileSystemEvents emptySession = FileSystemEvents.Empty;
          FileShare share = FileShare.Read;
          FileOptions option = FileOptions.RandomAccess;

          // A missing or empty file is treated as an archive with no entries and is not opened.
          if( ((FileSystemItem)m_mainFile).Exists && m_mainFile.Size != 0 )
          {
            try
            {
              source = m_mainFile.OpenRead( emptySession, null, share, option );
            }
            catch( FileSystemNotSupportedException )
            {
              try
              {
                // Some file systems do not support shared reads, so a second attempt is made with
                // an exclusive share.
                share = FileShare.None;
                source = m_mainFile.OpenRead( emptySession, null, share, option );
              }
              catch
              {
                // Errors from reopening with a reduced share option are passed on to the caller.
                throw;
              }
            }
          }

          // The size is recorded as 0 so a later refresh notices once the file gains content.
          if( source == null )
          {
            m_refreshedSize = 0;

            if( ((FileSystemItem)m_mainFile).HasLastWriteDateTime )
              m_refreshedLastWriteDateTime = ((FileSystemItem)m_mainFile).LastWriteDateTime;
          }
          else
          {
            source = this.CreateNewStorageStream( session, m_mainStorage, source, false );
            source = this.OnPreparingRefreshStream( session, share, source );

            // To allow for seeking, we put the stream inside a seekable wrapper.
            if( !source.CanSeek )
              source = new ForwardSeekableStream( source );

            try
            {
              m_mainStorage.ReadItems( session, source );

              m_refreshedSize = m_mainFile.Size;

              if( ((FileSystemItem)m_mainFile).HasLastWriteDateTime )
                m_refreshedLastWriteDateTime = ((FileSystemItem)m_mainFile).LastWriteDateTime;
            }
            finally
            {
              source.Close();
            }
          }
        }
      }
      catch( IOException vIOException )
      {
        throw new FileSystemIOException( (FileSystemItem)m_mainFile, vIOException );
      }
    }

    /// <summary>
    /// Holds the handler's lock until the returned token is disposed. Callers must dispose it on
    /// the same thread.
    /// </summary>
    public IDisposable AcquireLockToken()
    {
      return new LockToken( m_lock );
    }

    /// <summary>
    /// The first user triggers OnFirstReference and a refresh before taking its reference, because
    /// Refresh is skipped while references are held.
    /// </summary>
    public virtual void BeginUpdate( FileSystemEventsSession session )
    {
      bool refreshNeeded = false;

      lock( m_lock )
      {
        refreshNeeded = m_references == 0;
      }

      if( refreshNeeded )
      {
        this.OnFirstReference( session );
        this.Refresh( session );
      }

      this.AddReference();
    }

    public virtual void EndUpdate( FileSystemEventsSession session )
    {
      this.ReleaseReference( session );
    }

    /// <summary>
    /// When the main storage cannot be updated in place, the item's changes go to a slave storage.
    /// Rebuild merges these and then cleans them up.
    /// </summary>
    public Storage FindStorageForUpdate( StorageItem item )
    {
      Storage storage = this.MainStorage;

      if( !storage.CanUpdateInPlace )
        storage = storage.FindSlaveStorage( item );

      return storage;
    }

    #endregion

    #region Protected methods

    protected abstract Storage CreateStorage( AbstractFile file );

    protected abstract StorageItemHandler CreateItemHandler( StorageItem item );

    protected abstract StorageItemHandler CreateItemHandler( string fullName, bool exists );

    protected abstract StorageItemHandler CreateRootItemHandler();

    /// <summary>
    /// Clears everything except a fresh root handler, which GetItem's parent recursion relies on.
    /// </summary>
    protected virtual void ResetContents()
    {
      m_mainStorage = null;
      m_itemHandlers.Clear();

      // just reinstanciate the root item.
      StorageItemHandler root = this.CreateRootItemHandler();
      m_itemHandlers.Add( root.FullName, root );
    }

    protected virtual void Rebuild()
    {
      this.Rebuild( null );
    }

    protected virtual void Rebuild( FileSystemEventsSession session )
    {
      try
      {
        m_mainStorage.Update( session );
      }
      finally
      {
        m_mainStorage.CleanUpSlaveStorages();
      }
    }

    protected void CheckRebuilding()
    {
      lock( m_lock )
      {
        if( m_rebuilding )
          throw new FileSystemInternalException( "Cannot read archive while it's being updated.", m_mainFile );
      }
    }

    /// <summary>
    /// replaceExisting is true only when a folder collides with a file. In that case the existing
    /// file is renamed and re-keyed, including in its parent's child list. Otherwise the new item
    /// is renamed.
    /// </summary>
    protected virtual DuplicateItemAction OnDuplicateItem( StorageItemHandler existingItemHandler, StorageItemHandler newItemHandler, bool replaceExisting )
    {
      // Folders are never replaced, since items with the same name are simply combined.
      if( existingItemHandler.IsFolder && newItemHandler.IsFolder )
        return DuplicateItemAction.Replace;

      if( replaceExisting )
      {
        // We want to replace the existing file with a folder with the same name,
        // so we need to rename the file item to a unique name.
        string currentFullName = existingItemHandler.FullName;
        existingItemHandler.ForceFullName( existingItemHandler.GetNextUniqueFullName() );

        // after changing the item's full name, we need to do some housekeeping:
        // Change it's key (not the parent), and change its entry in the parent's cache of childs.
        this.GetItem( existingItemHandler.ParentFullName, false ).RenameChild( existingItemHandler, currentFullName, existingItemHandler.FullName );
        this.RenameItem( existingItemHandler, currentFullName, existingItemHandler.FullName );

        return DuplicateItemAction.Rename;
      }
      else
      {
        // We want to rename the new item we aim to add, because there is already an 
        // existing item with the same name.
        string newUniqueName = string.Empty;
        if( newItemHandler.IsFolder )
        {
          // The new item is a folder, so its unique name is derived from the already existing item.
          newUniqueName = existingItemHandler.GetNextUniqueFullName();
        }
        else
        {
          // The new item is not a folder, and the other one is.
          // If its for example a manifest file and a folder was added after
          // this manifest, then there are two items with the same name in the
          // stotage. The newer might be renamed by someone outside of the storage.
          newUniqueName = newItemHandler.GetNextUniqueFullName();
        }

        newItemHandler.ForceFullName( newUniqueName );

        return DuplicateItemAction.Rename;
      }
    }

    protected virtual Stream OnPreparingRefreshStream( FileSystemEventsSession session, FileShare share, Stream stream )
    {
      return stream;
    }

    protected virtual void OnFirstReference( FileSystemEventsSession session )
    {
    }

    protected virtual void OnFinalRelease( FileSystemEventsSession session )
    {
    }

    protected virtual void OnFinalReleaseCompleted( FileSystemEventsSession session )
    {
    }

    #endregion

    #region Private fields

    private static AbstractFolder mg_defaultTempFolder = new DiskFolder( System.IO.Path.GetTempPath() );

    private AbstractFile m_mainFile;
    private Storage m_mainStorage;
    private long m_references;
    private bool m_modified;
    private bool m_rebuilding;
    private IDictionary<string, StorageItemHandler> m_itemHandlers;
    private object m_lock = new object();
    private DateTime m_refreshedLastWriteDateTime = DateTime.MaxValue;
    private long m_refreshedSize = -1;
    private AbstractFolder m_tempFolder = mg_defaultTempFolder;

    #endregion

    #region LockToken nested class

    private class LockToken : IDisposable
    {
      public LockToken( object locked )
      {
        if( locked == null )
          throw new ArgumentNullException( "locked" );

        m_lock = locked;
        System.Threading.Monitor.Enter( locked );
      }

      void IDisposable.Dispose()
      {
        System.Threading.Monitor.Exit( m_lock );
      }

      private object m_lock;
    }

    #endregion
  }
}
