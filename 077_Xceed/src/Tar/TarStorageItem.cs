/*
 * Holds the metadata of one tar entry and converts it to and from a single header block.
 * ReadHeader decodes one block field by field, falls back to defaults for some unreadable octal
 * fields, compares the checksum and rebuilds a full name that starts with the platform separator.
 * WriteHeader does the reverse: it splits that full name into the name and prefix fields and
 * patches the checksum in last. The FullName setter computes the split point once and keeps it in
 * m_fullNameSplitIndex, so a name that fits neither field is rejected when it is assigned. IDs and
 * device numbers are kept as octal strings and converted when accessed.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using Xceed.FileSystem;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Tar
{
  internal class TarStorageItem : StorageItem
  {
    #region Private Constants

    /// <summary>
    /// Sum of the six field lengths before the checksum: 100 + 8 + 8 + 8 + 12 + 12 = 148.
    /// ComputeChecksum and WriteHeader both rely on it.
    /// </summary>
    private static readonly Int32 HeaderChecksumOffset = 148;

    /// <summary>
    /// Field lengths in header order. They add up to 512, one full block, so WriteHeader fills the
    /// block exactly when every field is padded to its length.
    /// </summary>
    private static readonly Int32 NameLength = 100;
    private static readonly Int32 PermissionsLength = 8;
    private static readonly Int32 UserIDLength = 8;
    private static readonly Int32 GroupIDLength = 8;
    private static readonly Int32 SizeLength = 12;
    private static readonly Int32 LastModifiedDateTimeLength = 12;
    private static readonly Int32 HeaderChecksumLength = 8;
    private static readonly Int32 HeaderTypeLength = 1;
    private static readonly Int32 LinkNameLength = 100;
    private static readonly Int32 MagicFieldLength = 8;
    private static readonly Int32 UserNameLength = 32;
    private static readonly Int32 GroupNameLength = 32;
    private static readonly Int32 DeviceMajorNumberLength = 8;
    private static readonly Int32 DeviceMinorNumberLength = 8;
    private static readonly Int32 PrefixLength = 155;
    private static readonly Int32 HeaderFillingLength = 12;

    /// <summary>
    /// ReadHeader keeps the GNUTarMagic and EmptyMagic values as read but cuts any other 8-byte
    /// magic to the length of USTarMagic, dropping its last two bytes before it is compared.
    /// </summary>
    private static readonly string USTarMagic = "ustar\x00";
    private static readonly string GNUTarMagic = "ustar  \x00";
    private static readonly string EmptyMagic = "\x00\x00\x00\x00\x00\x00\x00\x00";

    #endregion

    #region Private Members

    /// <summary>
    /// Set only by ReadHeader; see IsEmpty.
    /// </summary>
    private Boolean m_emptyHeader = false;
    /// <summary>
    /// Result of the last checksum comparison in ReadHeader. A mismatch is recorded, not thrown.
    /// </summary>
    private Boolean m_checksumValid = false;

    private String m_name = String.Empty;
    private Permission m_permissions = Permission.ReadByOwner | Permission.WriteByOwner | Permission.ReadByGroup | Permission.ReadByOther;

    private String m_userID; // Octal number as string representation without '\0' terminator.
    private String m_groupID; // Octal number as string representation without '\0' terminator.

    /// <summary>
    /// m_size counts the entry's data bytes. m_expectedSize is what WriteHeader puts in the size
    /// field for data entries, and the item handler brings it back in line with m_size after data
    /// is written.
    /// </summary>
    private Int64 m_size = 0x0;
    private Int64 m_expectedSize = 0x0;

    private DateTime m_modifyTime = DateTime.MinValue;
    private Int32 m_headerChecksum = 0x0;
    
    private HeaderType m_headerType = Xceed.Tar.HeaderType.File;
    private String m_linkName = String.Empty; // Needs to be guaranteed at most 100 bytes with no terminator.

    /// <summary>
    /// WriteHeader always writes USTarMagic whatever this holds. Only ReadHeader reads and checks
    /// this field.
    /// </summary>
    private String m_magicField = TarStorageItem.USTarMagic;

    private String m_userName = String.Empty;
    private String m_groupName = String.Empty;

    private String m_deviceMajorNumber; // Octal number as string representation without '\0' terminator.
    private String m_deviceMinorNumber; // Octal number as string representation without '\0' terminator.

    /// <summary>
    /// Scratch values that WriteHeader fills from FullName on every call.
    /// </summary>
    private String m_prefix = String.Empty;

    /// <summary>
    /// Only the FullName setter changes these two, and it changes them together. A split index of
    /// -1 means no full name has been assigned yet, as after the parameterless constructor.
    /// </summary>
    private String m_fullName = String.Empty;
    private Int32 m_fullNameSplitIndex = -1;
    #endregion

    #region Constructors

    public TarStorageItem( TarStorage storage, string fullName )
      : base( storage )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The full name cannot be empty.", "fullName" );

      // The setter throws ArgumentException when the name cannot be split between the prefix and
      // name fields.
      this.FullName = fullName;

      // A trailing separator makes the item a directory; any other name starts as a regular file.
      this.HeaderType = ( fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) ? Xceed.Tar.HeaderType.Directory : Xceed.Tar.HeaderType.File;

      this.Initialize();
    }

    /// <summary>
    /// Same checks as the storage constructor but no storage is attached; TarStorageItemHandler
    /// builds its items this way.
    /// </summary>
    public TarStorageItem( string fullName )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The full name cannot be empty.", "fullName" );

      this.FullName = fullName;

      this.HeaderType = ( fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) ? Xceed.Tar.HeaderType.Directory : Xceed.Tar.HeaderType.File;

      this.Initialize();
    }

    /// <summary>
    /// FullName stays empty and the split index stays -1 until ReadHeader or the setter assigns a
    /// name.
    /// </summary>
    public TarStorageItem()
      : base()
    {
      this.Initialize();
    }

    /// <summary>
    /// The octal string fields start at "0", so their getters return 0 and WriteHeader writes zeros
    /// until real values are set.
    /// </summary>
    private void Initialize()
    {
      m_userID = "0";
      m_groupID = "0";
      m_deviceMajorNumber = "0";
      m_deviceMinorNumber = "0";
    }

    #endregion

    #region CurrentHeaderSize Property

    /// <summary>
    /// Each entry's header takes exactly one block, which matches what ReadHeader and WriteHeader
    /// return.
    /// </summary>
    override public Int64 CurrentHeaderSize
    {
      get
      {
        return TarStorageHandler.BlockSize;
      }
    }

    #endregion

    #region RequiresUpdateOnMove Property

    override public bool RequiresUpdateOnMove
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region DataBlockCount Property

    /// <summary>
    /// Data is rounded up to whole blocks: a Size of 1000 gives (1000 + 511) / 512 = 2. Header-only
    /// types report 0 whatever Size holds, and SkipData relies on this count.
    /// </summary>
    public int DataBlockCount
    {
      get
      {
        if( !this.IsHeaderWithoutData )
        {
          return (int)( ( this.Size + ( TarStorageHandler.BlockSize - 1 ) )
            / TarStorageHandler.BlockSize );
        }


        return 0;
      }
    }

    #endregion

    #region DeviceMajorNumber Property

    public Int32 DeviceMajorNumber
    {
      get
      {
        int octal;

        // A failed conversion is ignored, so an unreadable field reads as 0.
        this.ConvertOctalToInt( m_deviceMajorNumber, out octal );
        return octal;
      }
      set
      {
        // 2097151 is octal 7777777, the widest value FormatOctal can write in the 7 digits left
        // before the terminator of an 8-byte field.
        if( ( value < 0 ) || ( value > 2097151 ) )
          throw new ArgumentOutOfRangeException( "DeviceMajorNumber", value, "The value must be between 0 and 2,097,151." );

        m_deviceMajorNumber = Xceed.Utils.Convert.ToOctal( value );
      }
    }

    #endregion

    #region DeviceMinorNumber Property

    public Int32 DeviceMinorNumber
    {
      get
      {
        int octal;

        this.ConvertOctalToInt( m_deviceMinorNumber, out octal );

        return octal;
      }
      set
      {
        if( ( value < 0 ) || ( value > 2097151 ) )
          throw new ArgumentOutOfRangeException( "DeviceMinorNumber", value, "The value must be between 0 and 2,097,151." );

        m_deviceMinorNumber = Xceed.Utils.Convert.ToOctal( value );
      }
    }

    #endregion

    #region ExpectedSize Property

    public long ExpectedSize
    {
      get
      {
        return m_expectedSize;
      }
      set
      {
        m_expectedSize = value;
      }

    }

    #endregion

    #region FullName Property

    public override string FullName
    {
      get
      {
        return m_fullName;
      }
      set
      {
        if( value == null )
          throw new ArgumentNullException( "FullName" );

        if( value.Length == 0 )
          throw new ArgumentException( "The full name cannot be empty.", "value" );

        // The name is validated before anything is stored, so a rejected name leaves both the old
        // name and the old split index in place.
        int fullNameSplitIndex = GetFullNameSplitIndex( value );
        if( fullNameSplitIndex == -1 )
          throw new ArgumentException( "The full name could not be stored." );

        m_fullNameSplitIndex = fullNameSplitIndex;

        m_fullName = value;
      }
    }

    #endregion

    #region GroupID Property

    public Int32 GroupID
    {
      get
      {
        int octal;

        this.ConvertOctalToInt( m_groupID, out octal );

        return octal;
      }
      set
      {
        if( ( value < 0 ) || ( value > 2097151 ) )
          throw new ArgumentOutOfRangeException( "GroupID", value, "The value must be between 0 and 2,097,151." );

        m_groupID = Xceed.Utils.Convert.ToOctal( value );
      }
    }

    #endregion

    #region GroupName Property

    public String GroupName
    {
      get
      {
        return m_groupName;
      }
      set
      {
        if( value == null )
          value = String.Empty;

        // One of the 32 bytes is kept for the terminator, so at most 31 characters are allowed.
        if( value.Length > TarStorageItem.GroupNameLength - 1 )
          throw new ArgumentOutOfRangeException( "GroupName", String.Format( "The field length cannot exceed {0} characters.", TarStorageItem.GroupNameLength - 1 ) );

        m_groupName = value;
      }
    }

    #endregion

    #region HeaderChecksum Property

    /// <summary>
    /// Holds the stored value after ReadHeader and the computed value after WriteHeader.
    /// </summary>
    public Int32 HeaderChecksum
    {
      get
      {
        return m_headerChecksum;
      }
      set
      {
        m_headerChecksum = value;
      }
    }

    #endregion

    #region HeaderType Property

    public HeaderType HeaderType
    {
      get
      {
        return m_headerType;
      }
      set
      {
        m_headerType = value;
      }
    }

    #endregion

    #region IsEmpty Property

    /// <summary>
    /// True for headers with no name and no prefix, and for LongFileName and LongSymbolicLinkName
    /// entries. Such headers skip ReadHeader's type and magic validation.
    /// </summary>
    public Boolean IsEmpty
    {
      get
      {
        return m_emptyHeader;
      }
    }

    #endregion

    #region IsFolder Property

    public Boolean IsFolder
    {
      get
      {
        return ( this.HeaderType == Xceed.Tar.HeaderType.Directory );
      }
    }

    #endregion

    #region IsHeaderWithoutData Property

    /// <summary>
    /// The types listed here store no data blocks after their header. This decides DataBlockCount,
    /// which size WriteHeader writes, and whether the handler refuses to open the item for writing.
    /// </summary>
    public Boolean IsHeaderWithoutData
    {
      get
      {
        switch( this.HeaderType )
        {
          case HeaderType.LinkFile:
          case HeaderType.SymbolicLink:
          case HeaderType.CharacterSpecialDevice:
          case HeaderType.BlockSpecialDevice:
          case HeaderType.Directory:
          case HeaderType.FIFOSpecialFile:
          {
            return true;
          }
          default:
          {
            return false;
          }
        }
      }
    }

    #endregion

    #region LastModifiedDateTime Property

    public DateTime LastModifiedDateTime
    {
      get
      {
        return m_modifyTime;
      }
      set
      {
        m_modifyTime = value;
      }
    }

    #endregion

    #region LinkName Property

    public string LinkName
    {
      get
      {
        return m_linkName;
      }
      set
      {
        if( value == null )
          value = String.Empty;

        if( value.Length > TarStorageItem.LinkNameLength )
          throw new ArgumentOutOfRangeException( "LinkName", String.Format( "The field length cannot exceed {0} characters.", TarStorageItem.LinkNameLength ) );

        m_linkName = value;
      }
    }
    #endregion

    #region Permissions Property

    public Permission Permissions
    {
      get
      {
        return m_permissions;
      }
      set
      {
        m_permissions = value;
      }
    }

    #endregion

    #region Size Property

    public long Size
    {
      get
      {
        return m_size;
      }
      set
      {
        // 8589934591 is octal 77777777777, eleven digits, the most the 12-byte size field holds
        // along with its terminator. ReadHeader assigns m_size directly and bypasses this check.
        if( ( value < 0 ) || ( value > 8589934591L ) )
          throw new ArgumentOutOfRangeException( "Size", value, "The value must be between 0 and 8,589,934,591." );

        m_size = value;
      }
    }

    #endregion

    #region UserID Property

    public Int32 UserID
    {
      get
      {
        int octal;

        this.ConvertOctalToInt( m_userID, out octal );

        return octal;
      }
      set
      {
        if( ( value < 0 ) || ( value > 2097151 ) )
          throw new ArgumentOutOfRangeException( "UserID", value, "The value must be between 0 and 2,097,151." );

        m_userID = Xceed.Utils.Convert.ToOctal( value );
      }
    }

    #endregion

    #region UserName Property

    public String UserName
    {
      get
      {
        return m_userName;
      }
      set
      {
        if( value == null )
          value = String.Empty;

        if( value.Length > TarStorageItem.UserNameLength - 1 )
          throw new ArgumentOutOfRangeException( "UserName", String.Format( "The field length cannot exceed {0} characters.", TarStorageItem.UserNameLength - 1 ) );

        m_userName = value;
      }
    }

    #endregion

    override public Int64 ReadHeader( ReadItemsSession readItemsSession, Stream source )
    {
      if( source == null )
        throw new ArgumentNullException( "source" );

      BinaryReader reader = new BinaryReader( source );

      // Exactly one block is read into memory, so the fields can be parsed in order and the
      // checksum computed over the same bytes.
      MemoryStream memStream
       = new MemoryStream( reader.ReadBytes( TarStorageHandler.BlockSize ) );

      memStream.Seek( 0, SeekOrigin.Begin );
      reader = new BinaryReader( memStream );

      // No bytes at all means the stream ended between entries. Returning 0 reports that nothing
      // was consumed.
      if( memStream.Length == 0 )
        return 0;

      // A block shorter than BlockSize means the archive is truncated.
      if( memStream.Length != TarStorageHandler.BlockSize )
        throw new FileSystemIOException( "Incomplete tar header. Premature end of stream reached." );

      string filename = string.Empty;
      string prefix = string.Empty;

      byte[] bBuffer = reader.ReadBytes( TarStorageItem.NameLength );
      filename = this.ParseHeaderString( bBuffer );

      // Unparsable permissions fall back to the same default as the field initializer instead of
      // failing the whole entry.
      try
      {
        bBuffer = reader.ReadBytes( TarStorageItem.PermissionsLength );
        m_permissions = (Permission)this.ConvertOctalToInt( this.ParseHeaderOctal( bBuffer ) );
      }
      catch( InvalidTarStructureException )
      {
        m_permissions = Permission.ReadByOwner | Permission.WriteByOwner | Permission.ReadByGroup | Permission.ReadByOther;
      }

      // User ID
      try
      {
        // The octal text is kept as a string and only converted when UserID is read.
        bBuffer = reader.ReadBytes( TarStorageItem.UserIDLength );
        m_userID = this.ParseHeaderOctal( bBuffer );
      }
      catch( InvalidTarStructureException )
      {
        m_userID = string.Empty;
      }

      // Group ID
      try
      {
        bBuffer = reader.ReadBytes( TarStorageItem.GroupIDLength );
        m_groupID = this.ParseHeaderOctal( bBuffer );
      }
      catch( InvalidTarStructureException )
      {
        m_groupID = string.Empty;
      }

      // File Size
      bBuffer = reader.ReadBytes( TarStorageItem.SizeLength );
      // The size conversion is not guarded, so a malformed size throws
      // InvalidTarStructureException out of ReadHeader. DataBlockCount and SkipData depend on this
      // value.
      m_size = this.ConvertOctalToLong( this.ParseHeaderOctal( bBuffer ) );
      // ExpectedSize starts equal to the stored size. The two differ only after new data is
      // written.
      m_expectedSize = m_size;

      // Last Modified Time
      bBuffer = reader.ReadBytes( TarStorageItem.LastModifiedDateTimeLength );
      var modifiedTime = this.ConvertOctalToLong( this.ParseHeaderOctal( bBuffer ) );
      m_modifyTime = DateTime.MinValue;
      // A zero or empty field leaves the time at DateTime.MinValue, which WriteHeader turns back
      // into 0.
      if( modifiedTime > 0 )
        m_modifyTime = Xceed.Utils.Dates.Dates.FromUnixDateTime( modifiedTime );

      // Checksum
      bBuffer = reader.ReadBytes( TarStorageItem.HeaderChecksumLength );
      m_headerChecksum = this.ConvertOctalToInt( this.ParseHeaderOctal( bBuffer ) );

      // Type flag
      bBuffer = reader.ReadBytes( TarStorageItem.HeaderTypeLength );
      // A NUL type flag is read as a regular file.
      if( bBuffer[ 0 ] == (byte)'\0' )
      {
        m_headerType = Xceed.Tar.HeaderType.File;
      }
      else
      {
        // Any other byte is cast directly. Values not defined in HeaderType are rejected below
        // unless the header counts as empty.
        m_headerType = (HeaderType)bBuffer[ 0 ];
      }

      // Name of linked file
      bBuffer = reader.ReadBytes( TarStorageItem.LinkNameLength );
      m_linkName = this.ParseHeaderString( bBuffer );

      // UStar indicator && Version
      bBuffer = reader.ReadBytes( TarStorageItem.MagicFieldLength );
      m_magicField = this.GetHeaderEncoding().GetString( bBuffer );
      if( ( m_magicField != TarStorageItem.GNUTarMagic ) && ( m_magicField != TarStorageItem.EmptyMagic ) )
        m_magicField = m_magicField.Substring( 0, TarStorageItem.USTarMagic.Length );

      // User Name
      bBuffer = reader.ReadBytes( TarStorageItem.UserNameLength );
      m_userName = this.ParseHeaderString( bBuffer );

      // Group Name
      bBuffer = reader.ReadBytes( TarStorageItem.GroupNameLength );
      m_groupName = this.ParseHeaderString( bBuffer );

      // Device major number
      try
      {
        bBuffer = reader.ReadBytes( TarStorageItem.DeviceMajorNumberLength );
        m_deviceMajorNumber = this.ParseHeaderOctal( bBuffer );
      }
      catch( InvalidTarStructureException )
      {
        m_deviceMajorNumber = string.Empty;
      }

      // Device minor number
      try
      {
        bBuffer = reader.ReadBytes( TarStorageItem.DeviceMinorNumberLength );
        m_deviceMinorNumber = this.ParseHeaderOctal( bBuffer );
      }
      catch( InvalidTarStructureException )
      {
        m_deviceMinorNumber = string.Empty;
      }

      // Prefix
      bBuffer = reader.ReadBytes( TarStorageItem.PrefixLength );
      // The prefix field is only used with USTarMagic; headers with GNU or empty magic ignore
      // those bytes.
      if( m_magicField == TarStorageItem.USTarMagic )
        prefix = this.ParseHeaderString( bBuffer );

      // First recompute our header's checksum.
      int computedHeaderChecksum = this.ComputeChecksum( memStream );
      m_checksumValid = ( computedHeaderChecksum == m_headerChecksum );

      // Second, fix name, prefix, and full name.
      string fullName = String.Empty;

      if( prefix.Length > 0 )
        fullName = this.FixFilename( prefix + Path.DirectorySeparatorChar + filename );
      else
        fullName = this.FixFilename( filename );

      // FixFilename reads m_headerType through IsFolder, which is why the type flag is parsed
      // first. A name ending in a separator turns a plain File into a Directory.
      if( fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) && ( m_headerType == Xceed.Tar.HeaderType.File ) )
        m_headerType = Xceed.Tar.HeaderType.Directory;

      // When both name and prefix are empty, FullName becomes the lone separator, which the setter
      // accepts. Names too long to split throw here.
      this.FullName = fullName;

      // Third, verify if the item is correctly supported and readable.
      m_emptyHeader = ( filename.Length == 0 && prefix.Length == 0 ) || m_headerType == HeaderType.LongFileName || m_headerType == HeaderType.LongSymbolicLinkName;

      // Type and magic are only validated for entries that are not empty.
      if( !m_emptyHeader )
      {
        if( !Enum.IsDefined( typeof( HeaderType ), m_headerType ) )
          throw new FileSystemNotSupportedException( "An unknown header type was encountered.", null );

        if( ( m_magicField != TarStorageItem.USTarMagic ) && ( m_magicField != TarStorageItem.GNUTarMagic ) && ( m_magicField != TarStorageItem.EmptyMagic ) )
          throw new FileSystemNotSupportedException( "An unknown tar format was encountered.", null );
      }

      memStream.Close();

      this.State = Xceed.Utils.Storage.StorageItemState.UpToDate;
      return TarStorageHandler.BlockSize;
    }

    public override Int64 SkipData( ReadItemsSession readItemsSession, Stream source )
    {
      // BlockSize is widened to Int64 before the multiply so that large entries do not overflow
      // int. For example, 3 blocks skip 1536 bytes. Seek needs a seekable source.
      Int64 skippedData = (Int64)TarStorageHandler.BlockSize * this.DataBlockCount;

      if( skippedData > 0 )
        source.Seek( skippedData, SeekOrigin.Current );

      return skippedData;
    }

    public override Int64 WriteHeader( Stream dest )
    {
      // The header is built in memory so its checksum can be computed over the complete block
      // before anything reaches dest.
      var memStream = new MemoryStream( TarStorageHandler.BlockSize );
      var writer = new BinaryWriter( memStream );

      byte[] buffer;

      try
      {
        // UnfixFilename drops the leading separator, so a split index i in FullName becomes a
        // separator at i - 1 in filename, with the name starting at i. For example, "\" + P (150
        // chars) + "\" + N (50 chars) gives split index 151, so m_prefix = P and m_name = N.
        string filename = this.UnfixFilename( this.FullName );
        m_name = string.Empty;
        m_prefix = string.Empty;

        // A split index of 0, the leading separator, means the whole path fits in the name field.
        if( m_fullNameSplitIndex - 1 > -1 )
        {

          if( m_fullNameSplitIndex <= filename.Length )
            m_name = filename.Substring( m_fullNameSplitIndex, filename.Length - m_fullNameSplitIndex );

          m_prefix = filename.Substring( 0, m_fullNameSplitIndex - 1 );
        }
        else if( filename.Length > NameLength )
        {
          // With no usable split, an over-long path goes entirely into the prefix field.
          m_prefix = filename;
        }
        else
        {
          m_name = filename;
        }

        var headerEncoding = this.GetHeaderEncoding();

        //name
        string strBuffer = string.Empty;
        strBuffer = this.FormatString( m_name, TarStorageItem.NameLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //permissions
        strBuffer = Xceed.Utils.Convert.ToOctal( (int)this.Permissions );
        strBuffer = this.FormatOctal( strBuffer, TarStorageItem.PermissionsLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //uid
        strBuffer = this.FormatOctal( m_userID, TarStorageItem.UserIDLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //gid
        strBuffer = this.FormatOctal( m_groupID, TarStorageItem.GroupIDLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //fsize
        strBuffer = Xceed.Utils.Convert.ToOctal( this.ExpectedSize );

        // Header-only types write Size. Data entries write ExpectedSize, which the handler updates
        // after data is written before marking the header for rewriting.
        if( this.IsHeaderWithoutData )
          strBuffer = Xceed.Utils.Convert.ToOctal( this.Size );

        strBuffer = this.FormatOctal( strBuffer, TarStorageItem.SizeLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //modified time
        long unixDateTime = 0;
        //if we don't set a datetime, the file prints january 1st 1970 which is odd but normal

        if( this.LastModifiedDateTime > System.DateTime.MinValue )
          unixDateTime = Xceed.Utils.Dates.Dates.ToUnixDateTimeLong( this.LastModifiedDateTime );

        strBuffer = Xceed.Utils.Convert.ToOctal( unixDateTime );
        strBuffer = this.FormatOctal( strBuffer, TarStorageItem.LastModifiedDateTimeLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //Checksum for header (header is considered to be 8 spaces, hence no value)
        strBuffer = this.FormatOctal( String.Empty, TarStorageItem.HeaderChecksumLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //typeflags
        writer.Write( (byte)this.HeaderType );

        //linkname
        strBuffer = this.FormatString( this.LinkName, TarStorageItem.LinkNameLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //ustar magic
        strBuffer = this.FormatString( TarStorageItem.USTarMagic, TarStorageItem.MagicFieldLength );
        // Always USTarMagic padded with NULs to 8 bytes, so a header read in GNU or empty format
        // is written back with this magic.
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //username
        strBuffer = this.FormatString( m_userName, TarStorageItem.UserNameLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //groupname
        strBuffer = this.FormatString( m_groupName, TarStorageItem.GroupNameLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //major number
        strBuffer = this.FormatOctal( m_deviceMajorNumber, TarStorageItem.DeviceMajorNumberLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //minor number
        strBuffer = this.FormatOctal( m_deviceMinorNumber, TarStorageItem.DeviceMinorNumberLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        // Filename prefix (if needed)
        strBuffer = this.FormatString( m_prefix, TarStorageItem.PrefixLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        //header filling
        strBuffer = this.FormatString( String.Empty, TarStorageItem.HeaderFillingLength );
        writer.Write( headerEncoding.GetBytes( strBuffer ) );

        // Checksum computation and writing
        this.HeaderChecksum = this.ComputeChecksum( memStream );
        writer.Seek( HeaderChecksumOffset, SeekOrigin.Begin );
        // For example, a sum of 5000 is octal 11610, written as "0011610" followed by a NUL.
        strBuffer = Xceed.Utils.Convert.ToOctal( this.HeaderChecksum );
        strBuffer = this.FormatOctal( strBuffer, TarStorageItem.HeaderChecksumLength );

        writer.Write( headerEncoding.GetBytes( strBuffer ) );
      }
      finally
      {
        // Closing the writer also closes memStream, but ToArray still works on a closed
        // MemoryStream.
        writer.Close();
      }

      buffer = memStream.ToArray();
      // This is normally exactly one block, because every field was padded to its length.
      // FormatString pads but never truncates, so the setters' length checks are what keep the
      // fields aligned.
      dest.Write( buffer, 0, buffer.Length );

      this.State = Xceed.Utils.Storage.StorageItemState.UpToDate;
      return buffer.Length;
    }

    /// <summary>
    /// Lets the handler test a prospective path and name without assigning them.
    /// </summary>
    public bool FullNameTooLong( string path, string name )
    {
      return ( GetFullNameSplitIndex( path + name ) == -1 );
    }

    #region Private Methods

    /// <summary>
    /// Sums the unsigned bytes of the whole header and counts the 8 checksum bytes as spaces (8 ×
    /// 32 = 256), so a block of zero bytes sums to 256.
    /// </summary>
    private Int32 ComputeChecksum( MemoryStream headerStream )
    {
      if( headerStream == null )
        throw new ArgumentNullException( "headerStream" );

      Int32 checksum = 0;
      byte[] headerBytes = headerStream.ToArray();

      for( int i = 0; i < headerBytes.Length; i++ )
      {
        if( ( i >= HeaderChecksumOffset ) && ( i < HeaderChecksumOffset + HeaderChecksumLength ) )
          checksum += Convert.ToByte( ' ' );
        else
          checksum += headerBytes[ i ];
      }

      return checksum;
    }

    /// <summary>
    /// Throwing wrapper over the try-style overload. ReadHeader catches the
    /// InvalidTarStructureException for the fields it can replace with defaults.
    /// </summary>
    private int ConvertOctalToInt( string octal )
    {
      Int32 result;
      if( !this.ConvertOctalToInt( octal, out result ) )
        throw new InvalidTarStructureException( "Cannot convert value." );

      return result;
    }

    /// <summary>
    /// Null or empty text yields 0 and success. Any exception from Convert, such as one for
    /// non-octal characters, yields false with result 0.
    /// </summary>
    private bool ConvertOctalToInt( string octal, out int result )
    {
      bool success = true;
      result = 0;

      try
      {
        if( !string.IsNullOrEmpty( octal ) )
          result = Convert.ToInt32( octal, 8 );
      }
      catch
      {
        success = false;
      }

      return success;
    }

    /// <summary>
    /// Unsigned and 64-bit variants follow the same pattern. ReadHeader uses the long form for the
    /// size and time fields.
    /// </summary>
    private UInt32 ConvertOctalToUInt( string octal )
    {
      UInt32 result;
      if( !this.ConvertOctalToUInt( octal, out result ) )
        throw new InvalidTarStructureException( "Cannot convert value." );

      return result;
    }

    private bool ConvertOctalToUInt( string octal, out uint result )
    {
      bool success = true;
      result = 0;

      try
      {
        if( !string.IsNullOrEmpty( octal ) )
          result = Convert.ToUInt32( octal, 8 );
      }
      catch
      {
        success = false;
      }

      return success;
    }

    private long ConvertOctalToLong( string octal )
    {
      Int64 result;
      if( !this.ConvertOctalToLong( octal, out result ) )
        throw new InvalidTarStructureException( "Cannot convert value." );

      return result;
    }

    private bool ConvertOctalToLong( string octal, out long result )
    {
      bool success = true;
      result = 0;

      try
      {
        if( !string.IsNullOrEmpty( octal ) )
          result = Convert.ToInt64( octal, 8 );
      }
      catch
      {
        success = false;
      }

      return success;
    }

    /// <summary>
    /// Converts a header path to the FullName form. '/' becomes the platform separator and a
    /// separator is prepended, so "docs/a.txt" becomes "\docs\a.txt".
    /// </summary>
    private String FixFilename( string filename )
    {
      string fixedFilename = filename;

      // Correctly set the dir separator. Seems to be standardized to '/' but can be fixed here too.
      fixedFilename = filename.Replace( '/', Path.DirectorySeparatorChar );

      // An absolute path keeps a visible root: "/etc/x" becomes "\.\etc\x". Directories also get a
      // trailing separator through IsFolder, so the header type must be set first.
      if( fixedFilename.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        fixedFilename = Path.DirectorySeparatorChar + "." + fixedFilename;
      else
        fixedFilename = Path.DirectorySeparatorChar + fixedFilename;

      // Fix the folder name to append a trailing Path.DirectorySeparatorChar.
      if( this.IsFolder && !fixedFilename.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
        fixedFilename += Path.DirectorySeparatorChar;

      return fixedFilename;
    }

    /// <summary>
    /// Right-aligns the octal digits in length - 1 characters with '0' and ends with one NUL, so
    /// "755" at length 8 becomes "0000755\0", and empty text becomes "0" first. Text with too many
    /// digits is replaced by `length` sevens, which fill the field with no NUL.
    /// </summary>
    private String FormatOctal( string octal, int length )
    {
      if( string.IsNullOrEmpty( octal ) )
        octal = "0";

      if( octal.Length > length - 1 )
        octal = new String( '7', length );

      octal = octal.PadLeft( length - 1, '0' );
      octal = octal.PadRight( length, '\x0' );

      return octal;
    }

    /// <summary>
    /// Pads with NULs but never truncates, so callers must keep data within length.
    /// </summary>
    private String FormatString( string data, int length )
    {
      return data.PadRight( length, '\x0' );
    }

    /// <summary>
    /// Finds the first separator in fullName that lies at most 156 characters in and leaves at most
    /// 101 characters from itself to the end, or 102 with a trailing separator. After the leading
    /// separator is dropped on write, this gives at most 155 prefix characters and 100 name
    /// characters. Returns -1 for names over 257 (or 258) characters or when no separator
    /// qualifies.
    /// </summary>
    private int GetFullNameSplitIndex( string fullName )
    {
      int fullNameSplitIndex = -1;

      int prefixLength = TarStorageItem.PrefixLength + 1; // '/' or '\' is not included in the prefix length.
      bool endsWithPathseparator = fullName.EndsWith( Path.DirectorySeparatorChar.ToString() );
      int nameMaxLength = 1 + TarStorageItem.NameLength + ( endsWithPathseparator ? 1 : 0 );
      int maxLength = prefixLength + nameMaxLength;

      if( fullName.Length <= maxLength )
      {
        int index = -1;

        // Separators are scanned left to right, so the longest name and shortest prefix that fit
        // are chosen. The scan stops once a separator lies past the prefix limit.
        while( ( ( index = fullName.IndexOf( Path.DirectorySeparatorChar.ToString(), index + 1 ) ) > -1 ) &&
               ( index <= prefixLength ) )
        {
          if( fullName.Length - index <= nameMaxLength )
          {
            fullNameSplitIndex = index;
            break;
          }
        }
      }

      return fullNameSplitIndex;
    }

    /// <summary>
    /// Reading and writing share this one encoding for every header field.
    /// </summary>
    private Encoding GetHeaderEncoding()
    {
      return Encoding.GetEncoding( 28591 );
    }

    /// <summary>
    /// Trims NULs and spaces at both ends, since octal fields may end with either; "0000755 \0"
    /// becomes "0000755".
    /// </summary>
    private String ParseHeaderOctal( byte[] buffer )
    {
      var headerEncoding = this.GetHeaderEncoding();

      return headerEncoding.GetString( buffer ).Trim( new[] { '\0', ' ' } );
    }

    /// <summary>
    /// Decodes up to the first NUL and trims whitespace. A field with no NUL, such as a full
    /// 100-character name, is decoded whole.
    /// </summary>
    private string ParseHeaderString( byte[] buffer )
    {
      var headerEncoding = this.GetHeaderEncoding();

      // Do not decode past the null terminator character (if any).
      for( int i = 0; i < buffer.Length; ++i )
      {
        if( buffer[ i ] == (byte)( '\0' ) )
          return headerEncoding.GetString( buffer, 0, i ).Trim();
      }

      return headerEncoding.GetString( buffer, 0, buffer.Length ).Trim();
    }

    /// <summary>
    /// Reverses FixFilename for writing: it drops one leading separator, turns separators into '/',
    /// and trims trailing '/'. So "\docs\sub\" becomes "docs/sub", and "\.\etc\x" becomes
    /// "./etc/x".
    /// </summary>
    private String UnfixFilename( string filename )
    {
      string fixedFilename = filename;

      if( fixedFilename.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        fixedFilename = fixedFilename.Substring( 1 ).Replace( Path.DirectorySeparatorChar, '/' );
      else
        fixedFilename = fixedFilename.Replace( Path.DirectorySeparatorChar, '/' );

      if( fixedFilename.EndsWith( "/" ) )
        fixedFilename = fixedFilename.TrimEnd( new[] { '/' } );

      return fixedFilename;
    }

    #endregion
  }
}
