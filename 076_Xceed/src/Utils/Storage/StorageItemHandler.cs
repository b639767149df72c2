/*
 * Tracks one file or folder of a storage. It keeps the folder's children, whether the item exists,
 * and the state of an open write. Create, Delete, the open calls and RenameTo each bracket their
 * work with AddReference and ReleaseReference on the owning handler. They then push the item to
 * its storage through RequiresUpdate. Subclasses hook in through the virtual On* methods. Write
 * streams are layered as a TransientStream, then the subclass hook, then a NotifyStream whose
 * close event finishes the write and clears the open flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Paths;
using Xceed.Utils.Streams;
using System.Collections;

namespace Xceed.Utils.Storage
{
  abstract class StorageItemHandler
  {
    private StorageHandler m_handler;
    protected StorageItem m_item;
    /// <summary>
    /// Keyed by child full name and compared without case, so names differing only in case collide.
    /// </summary>
    private IDictionary<string, StorageItemHandler> m_children = new SortedDictionary<string, StorageItemHandler> ( StringComparer.OrdinalIgnoreCase );
    private bool m_exists;

    /// <summary>
    /// These four fields hold progress between calls to GetNextUniqueFullName. An index of zero
    /// means the name has not been split yet.
    /// </summary>
    private string m_duplicatePath;
    private string m_duplicateName;
    private string m_duplicateExtension;
    private int m_duplicateIndex;
    /// <summary>
    /// Set only while a wrapped, non-storage-only write stream is open. It blocks a second such
    /// open until the stream's close event clears it.
    /// </summary>
    private bool m_openForWriting;

    /// <summary>
    /// Passed as the NotifyStream user data so the close handler can dispose the underlying storage
    /// stream.
    /// </summary>
    protected class NotifyStreamWriteContext
    {
      public Stream StorageStream;
      public bool OpenPhysicalMediaOnly;
      public Stream OutputStream;
    }

    protected StorageItemHandler ( StorageHandler handler, StorageItem item )
    {
      if ( handler == null )
        throw new ArgumentNullException ( "handler" );
      if ( item == null )
        throw new ArgumentNullException ( "item" );

      m_handler = handler;
      m_item = item;
      m_exists = true;
    }

    /// <summary>
    /// Leaves m_item unset. Members that read Item, FullName or Location need it to be assigned
    /// some other way.
    /// </summary>
    protected StorageItemHandler ( StorageHandler handler, bool exists )
    {
      if ( handler == null )
        throw new ArgumentNullException ( "handler" );

      m_handler = handler;
      m_exists = exists;
    }

    public bool Exists
    {
      get
      {
        return m_exists;
      }
    }

    public string FullName
    {
      get
      {
        return m_item.FullName;
      }
    }

    public StorageHandler Handler
    {
      get
      {
        return m_handler;
      }
    }

    public abstract bool IsFolder
    {
      get;
    }

    public abstract bool IsRootFolder
    {
      get;
    }

    public StorageItem Item
    {
      get
      {
        return m_item;
      }
    }

    public string Name
    {
      get
      {
        // Trimming first makes a folder name work: "a\b\" gives "b".
        return Path.GetFileNameSimple ( this.FullName.TrimEnd ( Path.DirectorySeparatorChar ) );
      }
    }

    public virtual string ParentFullName
    {
      get
      {
        return GetParentFullName ( this.FullName );
      }
    }

    public bool Persistent
    {
      get
      {
        return m_item.Location.Storage != null;
      }
    }

    public long StorageOffset
    {
      get
      {
        return m_item.Location.Offset;
      }
    }

    public static string GetParentFullName ( string fullName )
    {
      // "a\b\c\" trims to "a\b\c", the directory is "a\b", and the result is "a\b\". A name with
      // no separator, such as "a", gives a lone separator.
      return Path.GetDirectoryNameSimple ( fullName.TrimEnd ( Path.DirectorySeparatorChar ) ).TrimEnd ( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorString;
    }

    /// <summary>
    /// A child with the same full name replaces the existing one. If the old child was stored, it
    /// is marked Discarded so its storage can drop it.
    /// </summary>
    public void AddChild ( StorageItemHandler child )
    {
      string childFullName = child.FullName;

      if ( m_children.ContainsKey ( childFullName ) )
      {
        StorageItemHandler existingChild = m_children [ childFullName ];

        if ( existingChild.Persistent )
          existingChild.Item.State = StorageItemState.Discarded;

        m_children.Remove ( childFullName );
      }

      m_children.Add ( childFullName, child );
    }

    public void GetChildItems ( List<StorageItemHandler> childItems, bool onlyExisting )
    {
      foreach ( StorageItemHandler child in m_children.Values )
      {
        if ( ! onlyExisting || child.Exists )
          childItems.Add ( child );
      }
    }

    public void Create ()
    {
      // m_exists is set before OnCreated and RequiresUpdate so IsPersistent sees the item as
      // existing. A failure in either step resets the flag before rethrowing.
      if ( this.Exists )
        throw new FileSystemInternalException ( "Trying to create an already existing item." );

      this.Handler.AddReference ();

      try
      {
        m_exists = true;

        this.OnCreated ( false );

        this.RequiresUpdate ();
      }
      catch
      {
        m_exists = false;

        throw;
      }
      finally
      {
        this.Handler.ReleaseReference ();
      }
    }

    /// <summary>
    /// Unlike Create, a failure here leaves m_exists false.
    /// </summary>
    public void Delete ()
    {
      if ( ! this.Exists )
        throw new FileSystemInternalException ( "Trying to delete a non-existing item." );

      this.Handler.AddReference ();

      try
      {
        m_exists = false;

        this.OnDeleted ();

        this.RequiresUpdate ();
      }
      finally
      {
        this.Handler.ReleaseReference ();
      }
    }

    public void ForceFullName ( string fullName )
    {
      m_item.FullName = fullName;
    }

    /// <summary>
    /// The first call splits "dir\report.txt" into path "dir\", base name "report" and the format
    /// "{{{0}}}.txt". The format escapes the braces, so it yields candidates such as
    /// "dir\report{2}.txt" and then "{3}". A name the handler reports as taken moves to the next
    /// index. A unique name that is too long loses one trailing character of the base name and is
    /// retried with the same index. An empty base name that is still too long throws. Indexes keep
    /// climbing across calls.
    /// </summary>
    public string GetNextUniqueFullName ()
    {
      if ( m_duplicateIndex == 0 )
      {
        string fullName = this.FullName;
        string name = this.Name;

        int index = fullName.LastIndexOf ( Path.DirectorySeparatorChar );
        m_duplicatePath = fullName.Substring ( 0, index + 1 );

        string dupName = Path.GetFileNameWithoutExtensionSimple ( name );
        string dupExtension = Path.GetExtensionSimple ( name );

        m_duplicateName = dupName;
        m_duplicateExtension = "{{{0}}}" + dupExtension;
        m_duplicateIndex = 2;
      }

      while ( true )
      {
        string localExtension = String.Format ( m_duplicateExtension, m_duplicateIndex++ );

        while ( true )
        {
          string name = m_duplicateName + localExtension;

          if ( this.Handler.NewFileNameUnique ( m_duplicatePath + name ) )
          {
            if ( this.FullNameTooLong ( m_duplicatePath, name ) )
            {
              if ( m_duplicateName.Length == 0 )
                throw new FileSystemNotSupportedException ( "Duplicate filename too long." );

              m_duplicateName = m_duplicateName.Substring ( 0, m_duplicateName.Length - 1 );
              continue;
            }

            return m_duplicatePath + name;
          }

          break;
        }
      }
    }

    public virtual Stream OpenRead ( FileSystemEventsSession session, FileShare share )
    {
      return this.OpenRead ( session, share, null );
    }

    public virtual Stream OpenRead ( FileSystemEventsSession session, FileShare share, object context )
    {
      if ( ! this.Exists )
        throw new FileSystemInternalException ( "Trying to open a non-existing item." );

      // An empty item returns Stream.Null without touching the storage or the hooks.
      if ( this.Item.Location.DataSize == 0 )
        return Stream.Null;

      this.Handler.AddReference ();

      try
      {
        this.OnPreparingStorageOpenRead ( session, share, context );

        Stream stream = this.Item.Location.Storage.OpenRead ( session, this.Item, session );

        try
        {
          // If the subclass hook throws, the storage stream is closed here so it does not leak.
          return this.OnPreparingReadStream ( session, share, stream, context );
        }
        catch
        {
          stream.Close ();

          throw;
        }
      }
      finally
      {
        this.Handler.ReleaseReference ();
      }
    }

    public Stream OpenWrite ( FileSystemEventsSession session )
    {
      return this.OpenWrite ( session, false );
    }

    public Stream OpenWrite ( FileSystemEventsSession session, bool createWrite )
    {
      return this.OpenWrite ( session, createWrite, false, null );
    }

    /// <summary>
    /// With openStorageOnly the raw storage stream is returned: no wrapping, no open-write flag,
    /// and no OnCreated call. Otherwise m_exists is set before OnCreated, as in Create. Any failure
    /// while wrapping closes the storage stream and undoes the flags. A caller-supplied
    /// outputStream replaces the storage stream, and RequiresUpdate is then not called.
    /// </summary>
    public virtual Stream OpenWrite ( FileSystemEventsSession session, bool createWrite, bool openStorageOnly, Stream outputStream )
    {
      Stream stream = outputStream;

      if ( createWrite )
      {
        if ( this.Exists )
          throw new FileSystemInternalException ( "Trying to create an already existing item." );
      }
      else if ( ! this.Exists )
        throw new FileSystemInternalException ( "Trying to open a non-existing item." );

      if ( ! openStorageOnly )
      {
        if ( m_openForWriting )
          throw new FileSystemNotSupportedException ( "Cannot open this file for writing more than once." );
      }

      this.Handler.AddReference ();

      try
      {
        if ( ! openStorageOnly )
        {
          if ( createWrite )
          {
            m_exists = true;

            this.OnCreated ( createWrite );
          }
        }

        Stream storageStream = outputStream;
        if ( outputStream == null )
        {
          // allowAdd is the inverse of createWrite. The stream is opened on the storage that
          // RequiresUpdate returns.
          storageStream = this.RequiresUpdate ( ! createWrite ).OpenWrite ( session, this.Item, createWrite );
        }

        if ( openStorageOnly )
        {
          stream = storageStream;
        }
        else
        {
          stream = new TransientStream ( storageStream );
          m_openForWriting = true;

          try
          {
            stream = this.OnPreparingWriteStream ( session, stream, openStorageOnly );

            NotifyStreamWriteContext notifyStreamWriteContext = new NotifyStreamWriteContext ();
            notifyStreamWriteContext.StorageStream = storageStream;
            notifyStreamWriteContext.OpenPhysicalMediaOnly = openStorageOnly;
            notifyStreamWriteContext.OutputStream = outputStream;

            NotifyStream notifyingStream = new NotifyStream ( stream, notifyStreamWriteContext );

            notifyingStream.WritingToStream += new WritingToStreamEventHandler ( this.NotifyStream_WritingToStream );
            notifyingStream.ClosingStream += new ClosingStreamEventHandler ( this.NotifyStream_ClosingWriteStream );

            stream = notifyingStream;
          }
          catch
          {
            if ( storageStream != null )
              storageStream.Close ();

            m_openForWriting = false;

            if ( createWrite )
              m_exists = false;

            throw;
          }
        }
      }
      finally
      {
        this.Handler.ReleaseReference ();
      }

      return stream;
    }

    public void RenameTo ( string fullName )
    {
      if ( this.FullName != fullName )
      {
        this.Handler.AddReference ();

        try
        {
          // The parent is looked up by the current name before anything changes, so it must still
          // be found under the old path.
          StorageItemHandler parent = this.Handler.GetItem ( this.ParentFullName, false );

          this.RenameTo ( parent, fullName );
        }
        finally
        {
          this.Handler.ReleaseReference ();
        }
      }
    }

    public void ReplaceChildren ( StorageItemHandler replaced )
    {
      // Copies the other handler's children into a new sorted list. The two handlers then share
      // the child objects but not the collection.
      m_children = new SortedList<string, StorageItemHandler> ( replaced.m_children, StringComparer.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Moves a child to a new key. An occupant of that key is replaced only when it is Unassigned
    /// or Discarded, otherwise the method throws. The old key is removed before that check.
    /// </summary>
    public void RenameChild ( StorageItemHandler child, string currentFullName, string newFullName )
    {
      m_children.Remove ( currentFullName );

      StorageItemHandler toReplace;
      if ( ! m_children.TryGetValue ( newFullName, out toReplace ) )
      {
        m_children.Add ( newFullName, child );
        return;
      }

      StorageItemState toReplaceState = toReplace.Item.State;

      if ( toReplaceState == StorageItemState.Unassigned || toReplaceState == StorageItemState.Discarded )
      {
        m_children [ newFullName ] = child;
        return;
      }

      throw new ItemAlreadyExistsException ( string.Format ( "RenameChild() is attempting to replace an existing child <{0}> of state '{1}' with another item. The existing child should either be not in the list or be unassigned or have been discarded.", newFullName, toReplaceState ) );
    }

    /// <summary>
    /// Renames the item first, then updates the handler's index and the parent's children. Folder
    /// children are renamed recursively to the new name plus their own name. That assumes a folder
    /// fullName ends with a separator. The children are copied first because each recursive call
    /// renames its entry in m_children while the loop runs. On failure only this item's name is
    /// restored.
    /// </summary>
    protected void RenameTo ( StorageItemHandler parent, string fullName )
    {
      string currentFullName = m_item.FullName;

      try
      {
        m_item.FullName = fullName;

        this.Handler.RenameItem ( this, currentFullName, fullName );
        parent.RenameChild ( this, currentFullName, fullName );

        SortedList<string, StorageItemHandler> children = new SortedList<string, StorageItemHandler> ( m_children, StringComparer.OrdinalIgnoreCase );

        foreach ( StorageItemHandler item in children.Values )
        {
          string itemFullName = fullName + item.Name;

          if ( item.IsFolder )
            itemFullName += Path.DirectorySeparatorChar;

          item.RenameTo ( this, itemFullName );
        }

        this.RequiresUpdate ();
      }
      catch
      {
        m_item.FullName = currentFullName;

        throw;
      }
    }

    protected virtual void OnCreated ( bool createdForImmediateWrite )
    {
    }

    protected virtual void OnDeleted ()
    {
    }

    protected virtual void OnPreparingStorageOpenRead ( FileSystemEventsSession session, FileShare share, object context )
    {
    }

    protected virtual Stream OnPreparingReadStream ( FileSystemEventsSession session, FileShare share, Stream stream, object context )
    {
      return stream;
    }

    protected virtual Stream OnPreparingWriteStream ( FileSystemEventsSession session, Stream stream, bool openStorageOnly )
    {
      return stream;
    }

    protected virtual void OnWritingToStream ( NotifyStream stream, DataNotifyStreamArgs args )
    {
    }

    protected virtual void OnClosingWriteStream ( NotifyStream stream, NotifyStreamWriteContext notifyStreamWriteContext )
    {
    }

    protected abstract bool FullNameTooLong ( string path, string name );

    /// <summary>
    /// By default an existing item is written and a deleted one is discarded.
    /// </summary>
    protected virtual bool IsPersistent ()
    {
      return this.Exists;
    }

    protected Storage RequiresUpdate ()
    {
      return this.RequiresUpdate ( true );
    }

    /// <summary>
    /// There are three cases. A persistent item is marked NeedUpdate, and if it has no storage yet
    /// the handler picks one. A non-persistent item that has a storage is marked Discarded and
    /// queued with allowAdd true. An item with neither is left alone, and null is returned.
    /// </summary>
    protected virtual Storage RequiresUpdate ( bool allowAdd )
    {
      StorageItem item = this.Item;
      Storage itemStorage = item.Location.Storage;

      if ( this.IsPersistent () )
      {
        item.State = StorageItemState.NeedUpdate;

        if ( itemStorage == null )
          itemStorage = this.Handler.FindStorageForUpdate ( item );

        itemStorage.RequiresUpdate ( item, allowAdd );
      }
      else if ( itemStorage != null )
      {
        item.State = StorageItemState.Discarded;

        itemStorage.RequiresUpdate ( item, true );
      }

      return itemStorage;
    }

    private void NotifyStream_WritingToStream ( object sender, DataNotifyStreamArgs args )
    {
      this.OnWritingToStream ( sender as NotifyStream, args );
    }

    /// <summary>
    /// The using block disposes the storage stream after OnClosingWriteStream runs. The finally
    /// clause clears m_openForWriting even if the hook throws, so the item can be opened for
    /// writing again.
    /// </summary>
    private void NotifyStream_ClosingWriteStream ( object sender, NotifyStreamArgs args )
    {
      this.Handler.AddReference ();

      NotifyStreamWriteContext notifyStreamWriteContext = ( NotifyStreamWriteContext )args.UserData;

      try
      {
        using ( notifyStreamWriteContext.StorageStream )
        {
          this.OnClosingWriteStream ( sender as NotifyStream, notifyStreamWriteContext );
        }
      }
      finally
      {
        m_openForWriting = false;

        this.Handler.ReleaseReference ();
      }
    }
  }
}
