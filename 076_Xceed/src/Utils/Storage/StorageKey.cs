/*
 * Records where an item sits in a storage: its disk number, its offset, and header, data and
 * footer sizes, which sum to TotalSize. The size and offset setters reject negative values. The <
 * and > operators use the non-adding comparison, so a null key or two keys at the same disk and
 * offset give false both ways.
 */
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Storage
{
  class StorageKey
  {
    #region Persistent data

    private Storage m_storage;
    private uint m_disk;
    private long m_offset;
    private long m_headerSize;
    private long m_dataSize;
    private long m_footerSize;

    #endregion

    public StorageKey ()
    {
    }

    public Storage Storage
    {
      get
      {
        return m_storage;
      }

      set
      {
        m_storage = value;
      }
    }

    public virtual uint DiskNumber
    {
      get
      {
        return m_disk;
      }

      set
      {
        m_disk = value;
      }
    }

    public virtual long Offset
    {
      get
      {
        return m_offset;
      }

      set
      {
        if ( value < 0 )
        {
          ThrowException.ThrowArgumentOutOfRangeException ( "Offset", value, "The offset cannot be negative." );
        }

        m_offset = value;
      }
    }

    public long HeaderSize
    {
      get
      {
        return m_headerSize;
      }

      set
      {
        if ( value < 0 )
        {
          ThrowException.ThrowArgumentOutOfRangeException ( "HeaderSize", value, "The header size cannot be negative." );
        }

        m_headerSize = value;
      }
    }

    public long DataSize
    {
      get
      {
        return m_dataSize;
      }

      set
      {
        if ( value < 0 )
        {
          ThrowException.ThrowArgumentOutOfRangeException ( "DataSize", value, "The data size cannot be negative." );
        }

        m_dataSize = value;
      }
    }

    public long FooterSize
    {
      get
      {
        return m_footerSize;
      }

      set
      {
        if ( value < 0 )
        {
          ThrowException.ThrowArgumentOutOfRangeException ( "FooterSize", value, "The footer size cannot be negative." );
        }

        m_footerSize = value;
      }
    }

    public long TotalSize
    {
      get
      {
        return ( m_headerSize + m_dataSize + m_footerSize );
      }
    }

    public void Clear ()
    {
      m_storage = null;
      m_disk = 0;
      m_offset = 0;
      m_headerSize = 0;
      m_dataSize = 0;
      m_footerSize = 0;
    }

    public static bool operator < ( StorageKey left, StorageKey right )
    {
      return StorageKeyComparer.Compare ( left, right ) < 0;
    }

    public static bool operator > ( StorageKey left, StorageKey right )
    {
      return StorageKeyComparer.Compare ( left, right ) > 0;
    }

    public override string ToString ()
    {
      // A key on disk 1 at offset 100 with sizes 30, 500 and 0 prints as "1:100:530".
      return string.Format ( "{0}:{1}:{2}", m_disk, m_offset, this.TotalSize );
    }
  }
}
