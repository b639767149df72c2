/*
 * Wraps a TarStorageItem for the storage layer and exposes its fields through properties whose
 * setters call RequiresUpdate only when a value actually changes. A write passes through
 * OpenWrite, which stamps the modification time, then OnPreparingWriteStream, which resets the
 * size. OnClosingWriteStream then measures the written bytes, pads them to a block boundary, and
 * flags the header for rewriting when the measured size differs from the one recorded. Reads are
 * wrapped in a WindowStream sized from the header. The token class only binds this handler type to
 * the generic token base.
 */
using System;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Tar
{
  internal sealed class TarStorageItemHandler : StorageItemHandler
  {
    #region Private Members

    /// <summary>
    /// True only for the handler built by the root constructor.
    /// </summary>
    private bool m_rootFolder = false;

    /// <summary>
    /// One-shot timestamp: OpenWrite uses it and resets it to MinValue.
    /// </summary>
    private DateTime m_expectedLastWriteDateTime = DateTime.MinValue;

    #endregion

    #region Constructors

    public TarStorageItemHandler( TarStorageHandler handler, TarStorageItem item )
      : base( handler, item )
    {
    }

    /// <summary>
    /// The new item starts as a directory or a file depending on whether fullName ends with a
    /// separator.
    /// </summary>
    public TarStorageItemHandler( TarStorageHandler handler, string fullName, bool exists )
      : base( handler, exists )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The fullName cannot be empty.", "fullName" );

      m_item = new TarStorageItem( fullName );
    }

    /// <summary>
    /// The root is a bare separator name, which TarStorageItem treats as a directory. It is marked
    /// UpToDate from the start.
    /// </summary>
    public TarStorageItemHandler( TarStorageHandler handler )
      : base( handler, true )
    {
      m_item = new TarStorageItem( Path.DirectorySeparatorChar.ToString() );
      m_item.State = StorageItemState.UpToDate;
      m_rootFolder = true;
    }

    #endregion

    #region Checksum Property

    public Int32 Checksum
    {
      get
      {
        return this.TarItem.HeaderChecksum;
      }
    }

    #endregion

    #region DeviceMajorNumber Property

    public Int32 DeviceMajorNumber
    {
      get
      {
        return this.TarItem.DeviceMajorNumber;
      }
      set
      {
        // Comparing first means an unchanged assignment does not trigger RequiresUpdate.
        // Out-of-range values throw from TarStorageItem before RequiresUpdate is reached.
        if( this.TarItem.DeviceMajorNumber != value )
        {
          this.TarItem.DeviceMajorNumber = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region DeviceMinorNumber Property

    public Int32 DeviceMinorNumber
    {
      get
      {
        return this.TarItem.DeviceMinorNumber;
      }
      set
      {
        if( this.TarItem.DeviceMinorNumber != value )
        {
          this.TarItem.DeviceMinorNumber = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region GroupID Property

    public Int32 GroupID
    {
      get
      {
        return this.TarItem.GroupID;
      }
      set
      {
        if( this.TarItem.GroupID != value )
        {
          this.TarItem.GroupID = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region GroupName Property

    public String GroupName
    {
      get
      {
        return this.TarItem.GroupName;
      }
      set
      {
        // Null becomes empty before the comparison, so assigning null over an empty name is not a
        // change.
        if( value == null )
          value = String.Empty;

        if( this.TarItem.GroupName != value )
        {
          this.TarItem.GroupName = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region HeaderType Property

    public HeaderType HeaderType
    {
      get
      {
        return this.TarItem.HeaderType;
      }
    }

    #endregion

    #region IsFolder Property

    override public Boolean IsFolder
    {
      get
      {
        return this.TarItem.IsFolder;
      }
    }

    #endregion

    #region IsRootFolder Property

    override public Boolean IsRootFolder
    {
      get
      {
        return m_rootFolder;
      }
    }

    #endregion

    #region LastModifiedDateTime Property

    public DateTime LastModifiedDateTime
    {
      get
      {
        return this.TarItem.LastModifiedDateTime;
      }
      set
      {
        if( this.TarItem.LastModifiedDateTime != value )
        {
          this.TarItem.LastModifiedDateTime = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region LinkName Property

    public String LinkName
    {
      get
      {
        return this.TarItem.LinkName;
      }
      set
      {
        if( value == null )
          value = String.Empty;

        if( this.TarItem.LinkName != value )
        {
          this.TarItem.LinkName = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region Permissions Property

    public Permission Permissions
    {
      get
      {
        return this.TarItem.Permissions;
      }
      set
      {
        if( this.TarItem.Permissions != value )
        {
          this.TarItem.Permissions = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region Size Property

    public long Size
    {
      get
      {
        return this.TarItem.Size;
      }
    }

    #endregion

    #region TarItem Property

    /// <summary>
    /// Null when the base item is not a TarStorageItem.
    /// </summary>
    public TarStorageItem TarItem
    {
      get
      {
        return this.Item as TarStorageItem;
      }
    }

    #endregion

    #region UserID Property

    public Int32 UserID
    {
      get
      {
        return this.TarItem.UserID;
      }
      set
      {
        if( this.TarItem.UserID != value )
        {
          this.TarItem.UserID = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region UserName Property

    public String UserName
    {
      get
      {
        return this.TarItem.UserName;
      }
      set
      {
        if( value == null )
          value = String.Empty;

        if( this.TarItem.UserName != value )
        {
          this.TarItem.UserName = value;
          this.RequiresUpdate();
        }
      }
    }

    #endregion

    #region ExpectedLastWriteDateTime Property
    public DateTime ExpectedLastWriteDateTime
    {
      get
      {
        return m_expectedLastWriteDateTime;
      }
      set
      {
        m_expectedLastWriteDateTime = value;
      }
    }
    #endregion

    #region Public Methods
    public override Stream OpenWrite( FileSystemEventsSession session, bool createWrite, bool openStorageOnly, Stream outputStream )
    {
      // Header-only types have no data blocks, so writing content to them is refused.
      if( this.TarItem.IsHeaderWithoutData )
        throw new Xceed.FileSystem.FileSystemNotSupportedException( "This is a header-only type of item. OpenWrite is not allowed.", null );

      DateTime expectedLastWriteDateTime = this.ExpectedLastWriteDateTime;
      // Cleared before use, so a later write falls back to the current time unless a new value is
      // supplied.
      this.ExpectedLastWriteDateTime = DateTime.MinValue;

      if( expectedLastWriteDateTime == DateTime.MinValue )
        expectedLastWriteDateTime = DateTime.Now;

      this.TarItem.LastModifiedDateTime = expectedLastWriteDateTime;

      return base.OpenWrite( session, createWrite, openStorageOnly, outputStream );
    }

    #endregion

    #region Overriden Protected Methods
    protected override bool FullNameTooLong( string path, string name )
    {
      return this.TarItem.FullNameTooLong( path, name );
    }

    protected override void OnCreated( bool createdForImmediateWrite )
    {
      // Set this standard value before anything else is done.
      if( this.TarItem.LastModifiedDateTime == DateTime.MinValue )
        this.TarItem.LastModifiedDateTime = System.DateTime.Now;

      base.OnCreated( createdForImmediateWrite );
    }

    protected override void OnDeleted()
    {
      // Both sizes are cleared, so DataBlockCount and the size field that WriteHeader writes drop
      // to zero.
      this.TarItem.Size = 0;
      this.TarItem.ExpectedSize = 0;

      base.OnDeleted();
    }

    protected override Stream OnPreparingReadStream( FileSystemEventsSession session, FileShare share, Stream stream, object context )
    {
      // The window given to readers is bounded by the Size read from the header.
      WindowStream readStream = new WindowStream( stream, 0, this.TarItem.Size );

      return base.OnPreparingReadStream( session, share, readStream, context );
    }

    protected override Stream OnPreparingWriteStream( FileSystemEventsSession session, Stream stream, bool openStorageOnly )
    {
      // Size is recomputed from the stream position when the write stream closes.
      this.TarItem.Size = 0;

      WindowStream writeStream = new WindowStream( stream, -1 );

      return base.OnPreparingWriteStream( session, writeStream, openStorageOnly );
    }

    protected override void OnClosingWriteStream( NotifyStream stream, StorageItemHandler.NotifyStreamWriteContext notifyStreamWriteContext )
    {
      Stream storageStream = notifyStreamWriteContext.StorageStream;

      // Bytes written = current storage position minus the item's offset and its header size.
      this.TarItem.Size = ( storageStream.Position - this.Item.Location.Offset - this.Item.Location.HeaderSize );

      // For example, a Size of 1000 gives 1000 % 512 = 488 and 512 - 488 = 24 bytes of padding. A
      // Size of 1024 gives (512 - 0) % 512 = 0, so the outer modulo avoids padding a whole extra
      // block.
      int bytesToAlignOnBlockSize = ( TarStorageHandler.BlockSize - (int)( this.TarItem.Size % TarStorageHandler.BlockSize ) ) % TarStorageHandler.BlockSize;

      // Is there a non multiple of 512 (TarStorageHandler.BlockSize) data block that must be padded?
      if( bytesToAlignOnBlockSize > 0 )
      {
        byte[] buffer = new byte[ bytesToAlignOnBlockSize ];

        storageStream.Write( buffer, 0, bytesToAlignOnBlockSize );
      }

      // WriteHeader stores ExpectedSize in the size field, so a mismatch marks the item NeedUpdate
      // so that its header is rewritten with the real size.
      if( this.TarItem.ExpectedSize != this.TarItem.Size )
      {
        this.TarItem.ExpectedSize = this.TarItem.Size;
        this.Item.State = StorageItemState.NeedUpdate;
      }

      base.OnClosingWriteStream( stream, notifyStreamWriteContext );

    }
    #endregion
  }

  internal sealed class TarStorageItemHandlerToken : StorageItemHandlerToken<TarStorageItemHandler>
  {
    #region Constructors

    public TarStorageItemHandlerToken( TarStorageItemHandler itemHandler )
      : base( itemHandler )
    {
    }

    #endregion
  }
}
