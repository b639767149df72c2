/*
 * Defines the base for one entry in a storage. It holds the entry's StorageKey location and a
 * StorageItemState. Subclasses supply the name, the header size, and how to read a header, skip
 * data and write a header. The base class provides empty footer and data defaults, plus
 * size-checked header and footer writers for rewriting an entry in place.
 */
using System;
using System.IO;

using Xceed.Utils;
using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
  internal abstract class StorageItem
  {
    #region Constructors

    protected StorageItem( Storage storage )
      : this( storage, new StorageKey() )
    {
    }

    /// <summary>
    /// Ties the item to a storage: the key's Storage is set and the state becomes UpToDate, while
    /// the storage-less constructors leave the state at Unassigned.
    /// </summary>
    protected StorageItem( Storage storage, StorageKey location )
      : this( location )
    {
      if( storage == null )
        throw new ArgumentNullException( "storage" );

      m_location.Storage = storage;
      m_state = StorageItemState.UpToDate;
    }

    protected StorageItem()
      : this( new StorageKey() )
    {
    }

    protected StorageItem( StorageKey location )
    {
      // Every constructor ends here, so an item never has a null location.
      if( location == null )
        throw new ArgumentNullException( "location" );

      m_location = location;
    }

    #endregion

    #region Public properties

    public abstract long CurrentHeaderSize
    {
      get;
    }

    public abstract string FullName
    {
      get;
      set;
    }

    public abstract bool RequiresUpdateOnMove
    {
      get;
    }

    public virtual long CurrentFooterSize
    {
      get
      {
        return this.Location.FooterSize;
      }
    }

    public virtual StorageKey Location
    {
      get
      {
        return m_location;
      }
    }

    public virtual StorageItemState State
    {
      get
      {
        return m_state;
      }
      set
      {
        m_state = value;
      }
    }

    public virtual bool AllowsUpdateInPlace
    {
      get
      {
        return true;
      }
    }

    public virtual bool ForcedLocation
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsPrefixItem
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsPersistent
    {
      get
      {
        return true;
      }
    }
    #endregion

    #region Public methods

    public abstract long ReadHeader( ReadItemsSession readItemsSession, Stream source );

    public abstract long SkipData( ReadItemsSession readItemsSession, Stream source );

    public abstract long WriteHeader( Stream dest );

    public virtual uint DiskNumber()
    {
      return 0u;
    }

    public virtual long ReadFooter( ReadItemsSession readItemsSession, Stream source )
    {
      return 0;
    }
    
    /// <summary>
    /// For in-place updates, the rewritten header must fill exactly the old header's bytes; for
    /// example, writing 46 bytes where 50 were expected throws rather than shifting the data that
    /// follows.
    /// </summary>
    public virtual void WriteHeader( Stream dest, long size )
    {
      long vBytesWritten = this.WriteHeader( dest );
      if( vBytesWritten != size )
        throw new FileSystemInternalException( string.Format ( "A header update in-place of {0} bytes did not write the expected {1} bytes.", vBytesWritten, size ) );
    }

    public virtual long WriteEmptyData( Stream dest )
    {
      return 0;
    }

    public virtual void WriteFooter( Stream dest, long size )
    {
      long vBytesWritten = this.WriteFooter( dest );
      if( vBytesWritten != size )
        throw new FileSystemInternalException( string.Format( "A footer update in-place of {0} bytes did not write the expected {1} bytes.", vBytesWritten, size ) );
    }

    /// <summary>
    /// By default no footer is written and 0 is returned, so WriteFooter(dest, size) succeeds only
    /// when size is 0 unless a subclass overrides this.
    /// </summary>
    public virtual long WriteFooter( Stream dest )
    {
      return 0;
    }

    #endregion

    #region Private fields

    private StorageKey m_location;
    /// <summary>
    /// Stays Unassigned until a storage-taking constructor or the State setter changes it.
    /// </summary>
    private StorageItemState m_state = StorageItemState.Unassigned;

    #endregion
  }
}
