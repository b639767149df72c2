/*
 * Represents a storage item that has been discarded, keeping only where the original lay in
 * storage. The constructor copies the original's location into a private key. The item then
 * reports the Discarded state, an empty full name, no update on move, and a header size taken from
 * that copied key. Setting the name, and every read or write of header, data or footer, throws
 * FileSystemInternalException.
 */
using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
  internal class DiscardedStorageItem : StorageItem
  {
    private DiscardedStorageKey m_discardedLocation;

    public DiscardedStorageItem( StorageItem originalItem )
    {
      if( originalItem == null )
        throw new ArgumentNullException( "originalItem" );

      // Only the original's key values are kept, not the item itself, so this entry still
      // describes the span of storage the original occupied.
      m_discardedLocation = new DiscardedStorageKey( originalItem.Location );
    }
    
    public override long CurrentHeaderSize
    {
      get
      {
        return m_discardedLocation.HeaderSize;
      }
    }

    public override string FullName
    {
      get 
      {
        return string.Empty;
      }
      set 
      {
        throw new FileSystemInternalException();
      }
    }

    public override bool RequiresUpdateOnMove
    {
      get
      {
        return false;
      }
    }

    public override StorageKey Location
    {
      get
      {
        return m_discardedLocation;
      }
    }

    public override StorageItemState State
    {
      get
      {
        return StorageItemState.Discarded;
      }
    }

    /// <summary>
    /// A discarded item cannot be read from or written to a stream, so each of these methods throws
    /// instead of returning a byte count.
    /// </summary>
    public override long ReadHeader( ReadItemsSession session, Stream source )
    {
      throw new FileSystemInternalException();
    }

    public override long SkipData( ReadItemsSession session, Stream source )
    {
      throw new FileSystemInternalException();
    }

    public override long ReadFooter( ReadItemsSession session, Stream source )
    {
      throw new FileSystemInternalException();
    }

    public override long WriteHeader( Stream dest )
    {
      throw new FileSystemInternalException();
    }

    public override long WriteFooter( Stream dest )
    {
      throw new FileSystemInternalException();
    }

    private class DiscardedStorageKey : StorageKey
    {
      public DiscardedStorageKey( StorageKey originalKey )
      {
        if( originalKey == null )
          throw new ArgumentNullException( "originalKey" );

        // Don't copy all the attributes; do that one by one so it is easy to see what is not copied.
        this.DiskNumber = originalKey.DiskNumber;
        this.Offset = originalKey.Offset;
        this.HeaderSize = originalKey.HeaderSize;
        this.DataSize = originalKey.DataSize;
        this.FooterSize = originalKey.FooterSize;
      }
    }
  }
}
