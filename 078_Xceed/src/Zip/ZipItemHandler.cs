using System;
using System.IO;
using Xceed.Compression;
using Xceed.Compression.Formats;
using Xceed.FileSystem;
using Xceed.Utils.Encryption;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Paths;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  /// <summary>
  /// Item handler for one archive entry; all metadata is read from and written to its ItemHeader.
  /// </summary>
  internal sealed class ZipItemHandler : StorageItemHandler
  {
    public ZipItemHandler( ZipHandler zipHandler, ItemHeader header )
      : base( zipHandler, header )
    {
      if( zipHandler == null )
        throw new ArgumentNullException( "zipHandler" );

      if( header == null )
        throw new ArgumentNullException( "header" );

      m_zipHandler = zipHandler;
      m_header = header;
    }

    /// <summary>
    /// An entry counts as existing only when the full name is one character long, which is the root
    /// path.
    /// </summary>
    public ZipItemHandler( ZipHandler zipHandler, string fullName )
      : this( zipHandler, fullName, ( fullName.Length == 1 ) ) // path is only "/"
    {
    }

    public ZipItemHandler( ZipHandler zipHandler, string fullName, bool exists )
      : base( zipHandler, exists )
    {
      if( zipHandler == null )
        throw new ArgumentNullException( "zipHandler" );

      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      m_zipHandler = zipHandler;
      m_item = m_header = new ItemHeader( fullName );
      m_isRootFolder = ( fullName.Length == 1 );

      // Only names ending with the separator are folders, and they take the handler's default
      // folder persistence.
      if( fullName.EndsWith( Xceed.Utils.Paths.Path.DirectorySeparatorString ) )
        m_folderPersistent = ( zipHandler.DefaultFolderPersistence != 0 );
    }

    public override bool IsRootFolder
    {
      get
      {
        return m_isRootFolder;
      }
    }

    protected override bool FullNameTooLong( string path, string name )
    {
      // Don't validate, ZIP can accept any kind of path.
      return false;
    }

    protected override Stream OnPreparingReadStream( FileSystemEventsSession session, FileShare share, Stream innerStream, object context )
    {
      // The context must be a non-null password string, because its Length is read when the entry
      // is encrypted.
      string decryptionPassword = ( string )context;

      // Support for file sharing for ZipF.
      innerStream = base.OnPreparingReadStream( session, share, innerStream, context );

      try
      {
        bool perform32bitsChecksumOnOutput = true;

        if( this.Encrypted == true )
        {
          if( decryptionPassword.Length == 0 )
          {
            // LastZipFile could be null if this handler was constructed from something other than a zip file or
            // buffer, but this is an else-type condition.
            throw new InvalidDecryptionPasswordException( "The decryption password is empty.", m_zipHandler.LastZipFile );
          }

          switch( m_header.EncryptionMethod )
          {
            case EncryptionMethod.Compatible:
              // Without a descriptor header the check value is the upper 16 bits of the CRC, for
              // example 0xABCD1234 gives 0xABCD; with a descriptor the stored key is used instead.
              long verifier;

              if( m_header.HasDescriptorHeader == true )
                verifier = m_header.OriginalEncryptionKey;
              else
                verifier = Crc32 >> 16;

              try
              {
                innerStream = new ZCryptStream( innerStream, decryptionPassword, m_zipHandler.DefaultPasswordTextEncoding, verifier, false );
              }
              catch( ZCryptException )
              {
                throw new InvalidDecryptionPasswordException( "The decryption password is invalid." );
              }
              break;

            case EncryptionMethod.WinZipAes:
              Licenser.VerifyLicense( FeatureID.WinZipAes );

              Rfc2898DeriveBytesManager passwordKeyGenerator = this.ZipHandler.DisposableResourceManager.ObtainResource<Rfc2898DeriveBytesManager>( 1 );
              innerStream = new AesEncryptionStream( innerStream, ZipHandler.AesAlgorithmManager, passwordKeyGenerator, decryptionPassword, m_zipHandler.DefaultPasswordTextEncoding, m_header.EncryptionStrength, false );
              // AES entries store a CRC of 0 on write, so checking the CRC on output would always
              // fail.
              perform32bitsChecksumOnOutput = false;
              break;

            default:
              throw new FileSystemNotSupportedException( "Unsupported encryption method '" + m_header.EncryptionMethod.ToString() + "'.", null );
          }
        }

        CompressionMethod compressionMethod;

        try
        {
          // LZMA entries need a dedicated decompressor.
          if( this.CompressionMethod != CompressionMethod.LZMA )
          {
            compressionMethod = this.CompressionMethod;

            if( m_header.UseUnsafeCompressionMethodVersions == true )
            {
              // Adding 1000 selects the unsafe variant of the same method. The write path uses the
              // same offset, so both sides must change together.
              compressionMethod = ( CompressionMethod )( ( int )compressionMethod + 1000 );
            }

            innerStream = new CompressedStream( innerStream, compressionMethod, this.CompressionLevel );
          }
          else
          {
            long compressedLength = this.CompressedSize;
            long originalLength = this.UncompressedSize;

            // This entry used an LZMA EOS marker and it was compressed using WinZipAES, so we pass -1 as the size
            // to read until the end of the stream, which is right after the marker.
            if( ( m_header.UsesLZMAEndOfStreamMarker == true )
                && ( m_header.Encrypted == true )
                && ( m_header.EncryptionMethod == EncryptionMethod.WinZipAes ) )
            {
              // With an end-of-stream marker under AES, the stored sizes are not trusted and -1
              // makes the decoder read up to the marker.
              compressedLength = -1;
              originalLength = -1;
            }

            var decompressor = DecompressorFactory.CreateLzmaDecompressor( compressedLength, originalLength, LZMAHeaderType.ZIP );
            innerStream = new CompressedStream( innerStream, decompressor );
          }
        }
        catch( ArgumentException ex )
        {
          // LastZipFile could be null if this handler was constructed from something other than a zip file or
          // buffer, but this is an else-type condition.
          throw new InvalidZipStructureException( "The file is compressed with an unknown compression method.", m_zipHandler.LastZipFile, ex );
        }

        // The checksum stream compares the data against the CRC recorded in the header as it is
        // read, so corrupted or wrongly decrypted data gets detected.
        if( perform32bitsChecksumOnOutput == true )
        {
          return new ChecksumStream( innerStream, ChecksumType.CRC32, ( int )this.Crc32 );
        }
        else
        {
          return innerStream;
        }
      }
      catch
      {
        throw;
      }
    }

    protected override Stream OnPreparingWriteStream( FileSystemEventsSession session, Stream stream, bool openStorageOnly )
    {
      stream = base.OnPreparingWriteStream( session, stream, openStorageOnly );

      // A raw storage stream bypasses licensing, encryption and compression entirely.
      if( openStorageOnly == true )
        return stream;

      // When opening a stream, we check the correct license for the compression method,
      // to avoid for example compressing a whole archive before realizing we use a compression method
      // that is not in our license.
      if( m_header.CompressionMethod == ZipCompressionMethod.Deflated64 )
      {
        Licenser.VerifyLicense( FeatureID.Deflate64 );
      }
      else if( m_header.CompressionMethod == ZipCompressionMethod.BWT
               || m_header.CompressionMethod == ZipCompressionMethod.BZip2 )
      {
        Licenser.VerifyLicense( FeatureID.BZip2_BWT );
      }
      else if( m_header.CompressionMethod == ZipCompressionMethod.PPMd )
      {
        Licenser.VerifyLicense( FeatureID.PPMd );
      }

      CompressedStream compressedStream = null;
      Stream resultStream = stream;

      try
      {
        if( this.EncryptionPassword.Length > 0 )
        {
          switch( m_header.EncryptionMethod )
          {
            case EncryptionMethod.Compatible:
              // Compatible encryption with TouchFile set stamps the current time before the stream
              // is created, so the header written afterwards carries these dates.
              if( this.TouchFile == true )
              {
                m_header.LastModifiedDateTime = DateTime.Now;
                m_header.LastAccessedDateTime = m_header.LastModifiedDateTime;
              }

              resultStream = new ZCryptStream( stream, this.EncryptionPassword, m_zipHandler.DefaultPasswordTextEncoding, ( long )m_header.EncryptionKey, true );
              break;

            case EncryptionMethod.WinZipAes:
              Licenser.VerifyLicense( FeatureID.WinZipAes );

              Rfc2898DeriveBytesManager passwordKeyGenerator = this.ZipHandler.DisposableResourceManager.ObtainResource<Rfc2898DeriveBytesManager>( 1 );
              resultStream = new AesEncryptionStream( stream, ZipHandler.AesAlgorithmManager, passwordKeyGenerator, this.EncryptionPassword, m_zipHandler.DefaultPasswordTextEncoding, m_header.EncryptionStrength, true );
              break;

            default:
              throw new FileSystemNotSupportedException( "Unsupported encryption method '" + m_header.EncryptionMethod.ToString() + "'.", null );
          }
        }

        CompressionMethod compressionMethod;

        if( m_header.CompressionMethod == ZipCompressionMethod.LZMA )
        {
          // LZMA output always carries an end-of-stream marker. The read path depends on this when
          // it gets -1 sizes under AES.
          m_header.UsesLZMAEndOfStreamMarker = true;

          var compressor = CompressorFactory.CreateLzmaCompressor( m_header.CompressionLevel, LZMAHeaderType.ZIP );
          compressedStream = new CompressedStream( resultStream, compressor );
        }
        else
        {
          compressionMethod = this.CompressionMethod;

          if( m_header.UseUnsafeCompressionMethodVersions == true )
          {
            compressionMethod = ( CompressionMethod )( ( int )compressionMethod + 1000 );
          }

          compressedStream = new CompressedStream( resultStream, compressionMethod, m_header.CompressionLevel );
        }
      }
      catch( Exception ex )
      {
        // On failure, the outermost stream that was built is closed. The compressed stream owns
        // the chain below it, so the raw stream is closed directly only when no compressed stream
        // exists yet.
        if( compressedStream != null )
          compressedStream.Close();
        else
        {
          if( stream != null )
            stream.Close();
        }

        // LastZipFile could be null if this handler was constructed from something other than a zip file or
        // buffer, but this is an else-type condition.
        if( ex is CompressionException )
          throw new ZipIOException( "An exception occurred in the compression engine.", m_zipHandler.LastZipFile, ex );
        else
          throw;
      }

      // The loop walks backwards so that RemoveAt does not shift entries that have not been
      // visited yet. Unknown headers are kept as they are, while known headers with no registered
      // handler are dropped.
      for( int i = m_header.ExtraHeaders.Count; i-- > 0; )
      {
        ExtraHeader extraHeader = m_header.ExtraHeaders[ i ];

        if( extraHeader is UnknownExtraHeader )
          continue;

        if( ZipHandler.AvailableExtraHeaders.Find( extraHeader.Signature ) == null )
          m_header.ExtraHeaders.RemoveAt( i );
      }

      return compressedStream;
    }

    public ZipHandler ZipHandler
    {
      get
      {
        return m_zipHandler;
      }
    }

    public override bool IsFolder
    {
      get { return m_header.IsFolder; }
    }

    public FileAttributes FileAttributes
    {
      get
      {
        return m_header.FileAttributes;
      }

      set
      {
        // A change cannot turn a file into a folder or a folder into a file; such a change throws.
        ValidateFileAttributes( value );

        if( m_header.FileAttributes != value )
        {
          m_header.FileAttributes = value;

          // Changing any metadata on a folder makes it persistent, so the folder is written to the
          // archive even when it is empty.
          if( this.IsFolder == true )
            this.FolderPersistent = true;

          this.RequiresUpdate();
        }
      }
    }

    public DateTime CreationDateTime
    {
      get
      {
        return m_header.CreationDateTime;
      }

      set
      {
        if( m_header.CreationDateTime != value )
        {
          m_header.CreationDateTime = value;

          if( this.IsFolder == true )
            this.FolderPersistent = true;

          this.RequiresUpdate();
        }
      }
    }

    public DateTime LastModifiedDateTime
    {
      get { return m_header.LastModifiedDateTime; }
      set
      {
        if( CannotSetLastModifiedDateTime() )
          return;
        SetLastModifiedDateTimeCore( value );
      }
    }

    public void ValidateFileAttributes( FileAttributes attributes )
    {
      if( ( ( attributes & FileAttributes.Directory ) == 0 ) && ( this.IsFolder == true ) )
        throw new ArgumentException( "A folder can't be turned into a file." );

      if( ( ( attributes & FileAttributes.Directory ) != 0 ) && ( this.IsFolder == false ) )
        throw new ArgumentException( "A file can't be turned into a folder." );
    }

    /// <summary>
    /// For a non-folder entry with Compatible encryption and a descriptor header, the modification
    /// time cannot change, since the read path takes its password verifier from the header.
    /// </summary>
    public bool CannotSetLastModifiedDateTime()
    {
      return ( !IsFolder && Encrypted && EncryptionMethod == EncryptionMethod.Compatible && m_header.HasDescriptorHeader );
    }

    /// <summary>
    /// Like the other setters, this one calls RequiresUpdate when the value changes.
    /// </summary>
    public void SetLastModifiedDateTimeCore( DateTime value )
    {
      if( m_header.LastModifiedDateTime != value )
      {
        m_header.LastModifiedDateTime = value;
        if( this.IsFolder == true )
          this.FolderPersistent = true;

        this.RequiresUpdate();
      }
    }

    public void GetMetadata( ref DateTime? creationDateTime, ref DateTime? lastWriteDateTime, ref DateTime? lastAccessDateTime, ref FileAttributes? attributes, ref string comment )
    {
      creationDateTime = m_header.CreationDateTime;
      lastWriteDateTime = m_header.LastModifiedDateTime;
      lastAccessDateTime = m_header.LastAccessedDateTime;
      attributes = m_header.FileAttributes;
      comment = m_header.FileComment;
    }

    public void SetMetadata( DateTime? creationDateTime, DateTime? lastWriteDateTime, DateTime? lastAccessDateTime, FileAttributes? attributes, string comment )
    {
      bool needsUpdate = false;

      // Each Has flag follows whether a value was supplied, so passing null clears the flag. A
      // null lastWriteDateTime leaves the time untouched, and a null comment is ignored.
      if( ( m_header.HasCreationDateTime = creationDateTime.HasValue ) == true )
      {
        if( m_header.CreationDateTime.Equals( creationDateTime.Value ) == false )
        {
          m_header.CreationDateTime = creationDateTime.Value;
          needsUpdate = true;
        }
      }

      if( lastWriteDateTime.HasValue == true )
      {
        if( (m_header.LastModifiedDateTime.Equals( lastWriteDateTime.Value ) == false )
          && (!CannotSetLastModifiedDateTime()))
        {
          m_header.LastModifiedDateTime = lastWriteDateTime.Value;
          needsUpdate = true;
        }
      }

      if( ( m_header.HasLastAccessDateTime = lastAccessDateTime.HasValue ) == true )
      {
        if( m_header.LastAccessedDateTime.Equals( lastAccessDateTime.Value ) == false )
        {
          m_header.LastAccessedDateTime = lastAccessDateTime.Value;
          needsUpdate = true;
        }
      }

      if( comment != null && m_header.FileComment.Equals( comment ) == false )
      {
        m_header.FileComment = comment;
        needsUpdate = true;
      }

      // The attributes are validated only when they actually differ, so passing the current value
      // back never throws.
      if( attributes.HasValue && m_header.FileAttributes != attributes.Value )
      {
        this.ValidateFileAttributes( attributes.Value );

        m_header.FileAttributes = attributes.Value;
        needsUpdate = true;
      }

      if( needsUpdate == true )
      {
        if( this.IsFolder == true )
          this.FolderPersistent = true;

        this.RequiresUpdate();
      }
    }

    public bool TouchFile
    {
      get
      {
        return m_touchFile;
      }
      set
      {
        m_touchFile = value;
      }
    }

    public DateTime LastAccessDateTime
    {
      get
      {
        return m_header.LastAccessedDateTime;
      }

      set
      {
        if( m_header.LastAccessedDateTime != value )
        {
          m_header.LastAccessedDateTime = value;

          if( this.IsFolder == true )
            this.FolderPersistent = true;

          this.RequiresUpdate();
        }
      }
    }

    public CompressionLevel CompressionLevel
    {
      get
      {
        return m_header.CompressionLevel;
      }

      set
      {
        m_header.CompressionLevel = value;
      }
    }

    public CompressionMethod CompressionMethod
    {
      get
      {
        return ( CompressionMethod )m_header.CompressionMethod;
      }

      set
      {
        // When opening a stream, we check the correct license for the compression method,
        // to avoid for example compressing a whole archive before realizing we use a compression method
        // that is not in our license.
        if( value == Xceed.Compression.CompressionMethod.Deflated64 )
        {
          Licenser.VerifyLicense( FeatureID.Deflate64 );
        }
        else if( value == Xceed.Compression.CompressionMethod.BZip2
          || value == Xceed.Compression.CompressionMethod.BWT )
        {
          Licenser.VerifyLicense( FeatureID.BZip2_BWT );
        }
        else if( value == Xceed.Compression.CompressionMethod.PPMd )
        {
          Licenser.VerifyLicense( FeatureID.PPMd );
        }

        m_header.CompressionMethod = ( ZipCompressionMethod )( ushort )value;
      }
    }

    public uint Crc32
    {
      get
      {
        return m_header.Crc32;
      }

      set
      {
        m_header.Crc32 = value;
      }
    }

    public long CompressedSize
    {
      get
      {
        return m_header.CompressedSize;
      }
      set
      {
        m_header.CompressedSize = value;
      }
    }

    public long UncompressedSize
    {
      get
      {
        return m_header.UncompressedSize;
      }

      set
      {
        m_header.UncompressedSize = value;
      }
    }

    public ulong CompressedSizeUnsigned
    {
      get
      {
        return m_header.CompressedSizeUnsigned;
      }
      set
      {
        m_header.CompressedSizeUnsigned = value;
      }
    }

    public ulong UncompressedSizeUnsigned
    {
      get
      {
        return m_header.UncompressedSizeUnsigned;
      }

      set
      {
        m_header.UncompressedSizeUnsigned = value;
      }
    }

    public string FileComment
    {
      get
      {
        return m_header.FileComment;
      }

      set
      {
        if( m_header.FileComment != value )
        {
          m_header.FileComment = value;

          if( this.IsFolder == true )
            this.FolderPersistent = true;

          this.RequiresUpdate();
        }
      }
    }

    public bool Encrypted
    {
      get
      {
        return m_header.Encrypted;
      }
    }

    public EncryptionMethod EncryptionMethod
    {
      get
      {
        return m_header.EncryptionMethod;
      }
    }

    public int EncryptionStrength
    {
      get
      {
        return m_header.EncryptionStrength;
      }
    }

    public string EncryptionPassword
    {
      get
      {
        return m_encryptionPassword;
      }

      set
      {
        m_encryptionPassword = value;
      }
    }

    public bool FolderPersistent
    {
      get
      {
        return m_folderPersistent;
      }
      set
      {
        if( m_folderPersistent != value )
        {
          m_folderPersistent = value;
          this.RequiresUpdate();
        }
      }
    }

    public uint DiskNumber
    {
      get
      {
        return m_header.LocalHeaderDisk;
      }
    }

    public ExtraHeaderList ExtraHeaders
    {
      get
      {
        return m_header.ExtraHeaders;
      }
    }

    public bool LanguageEncoding
    {
      get
      {
        return m_header.LanguageEncoding;
      }

      set
      {
        m_header.LanguageEncoding = value;
      }
    }

    public bool UnicodeOnNonASCIIOnly
    {
      get
      {
        return m_header.UnicodeOnNonASCIIOnly;
      }

      set
      {
        m_header.UnicodeOnNonASCIIOnly = value;
      }
    }

    public bool HasLastAccessDateTime
    {
      get
      {
        return m_header.HasLastAccessDateTime;
      }
      set
      {
        m_header.HasLastAccessDateTime = value;
      }
    }

    public bool HasCreationDateTime
    {
      get
      {
        return m_header.HasCreationDateTime;
      }
      set
      {
        m_header.HasCreationDateTime = value;
      }
    }

    // internal methods
    public Stream OpenRead( FileSystemEventsSession session, FileShare share, string decryptionPassword, bool useUnsafeCompressionMethodVersions )
    {
      try
      {
        // The flag is set before the base open because OnPreparingReadStream reads it.
        m_header.UseUnsafeCompressionMethodVersions = useUnsafeCompressionMethodVersions;
        return base.OpenRead( session, share, decryptionPassword );
      }
      catch( CompressionException ex )
      {
        throw new ZipIOException( "An exception occurred in the compression engine.", m_zipHandler.LastZipFile, ex );
      }
      // The binary reader can throw an IOException if we are not able to read the next fixed sized header, so we
      // wrap it in a ZipIOException.
      catch( IOException ex )
      {
        throw new ZipIOException( null, ex );
      }
    }

    public Stream OpenWrite( FileSystemEventsSession session, FileShare share, bool create, Xceed.FileSystem.AbstractFile sourceFileHint,
                             bool openStorageStreamOnly, Stream outputStream, CompressionMethod compressionMethod, CompressionLevel compressionLevel,
                             string encryptionPassword, EncryptionMethod encryptionMethod, int encryptionStrength, TextEncoding textEncoding,
                             UnicodeUsagePolicy unicodeUsagePolicy, bool useUnsafeCompressionMethodVersions )
    {
      // Folders have no data stream, so opening one for writing is an internal error.
      if( this.IsFolder == true )
        throw new FileSystemInternalException( "An unexpected attempt was made to open a folder for writing.", m_zipHandler.LastZipFile );

      if( openStorageStreamOnly == false )
      {
        // We normalize the params after the event are fired because it is possible
        // that we are creating a new entry (since no storage/entry is yet associated)
        // and since some events can alter the params, doing it here will make sure those params are "normalized".
        // ex: a OnFileEventCallback can set the CompressionMethod to Deflated but the given CompressionLevel could be Stored.

        CompressedStream.WillUseCompression( ref compressionMethod, ref compressionLevel );

        // New data is written with a descriptor header, because the CRC and the sizes are only
        // known once writing has finished.
        m_header.HasDescriptorHeader = true;

        // We set the size to 0 because we don't know the real value at this time. The correct
        // size is known after the item's data has been stored. A Zip64 extra header might be
        // added during that storing operation if the size of the item is large and cause the
        // central header to be somewhat different from the local header.

        m_header.UncompressedSizeUnsigned = 0; // forces the backend to write the Zip64 extra header if the size is such.
        m_header.CompressedSizeUnsigned = 0; // same
        m_header.Crc32 = 0; // no checksum is known at this time

        // Mark the header as not having Zip64 extra header until it is possible that one is added.
        m_header.HasZip64ExtraHeader = false;
      }

      // Using the sourceFileHint when creating a new Storage is an optional optimization.
      // By providing it, we can determine if we must write the Zip64 extra header in the Local Item Header.

      // If what is sent as parameter is indeed a file (AbstractFile) AND we are really
      // writing to a storage (!openStorageStreamOnly) then we try to get the size from the sourceFileHint.
      // This is just an optim, because if the sourceFileHint is a large file (>8Gig), then a Zip64
      // extra field WILL be written in the Local File Header and the Central Directory Header.
      if( sourceFileHint != null && openStorageStreamOnly == false )
      {
        try
        {
          long sourceFileSize = sourceFileHint.Size;

          // sourceFileHint may have a negative size (if building a spanned archive while dynamically adding bytes to pipe
          // from standard input); this is OK and will be handled at the zero "uncompressed size, compressed data" signature
          // level
          if( sourceFileSize >= 0 )
            m_header.UncompressedSize = sourceFileSize;
        }
        catch
        {
          // continue with 0, this is just an optim at this point.
        }
      }

      if( openStorageStreamOnly == false )
      {
        this.EncryptionPassword = encryptionPassword;

        m_header.CompressionMethod = ( ZipCompressionMethod )( ushort )compressionMethod;
        m_header.CompressionLevel = compressionLevel;
        // Encryption is turned on only when the password is non-empty; a null password throws
        // here.
        m_header.Encrypted = ( encryptionPassword.Length > 0 );
        m_header.EncryptionMethod = encryptionMethod;
        m_header.EncryptionStrength = encryptionStrength;

        m_header.LanguageEncoding = textEncoding == TextEncoding.Unicode;
        m_header.UnicodeOnNonASCIIOnly = unicodeUsagePolicy == UnicodeUsagePolicy.NonASCIIOnly;
        m_header.UseLocalMachineOEMCodePageForFilenames = m_zipHandler.UseLocalMachineOEMCodePageForFilenames;
        m_header.UnknownCharacterFallbackConversion = m_zipHandler.UnknownCharacterFallbackConversion;

        m_header.UseUnsafeCompressionMethodVersions = useUnsafeCompressionMethodVersions;
      }

      Stream nativeWriteStream = base.OpenWrite( session, create, openStorageStreamOnly, outputStream );

      if( openStorageStreamOnly == false )
      {
        // This is important: even if the OnNativeArchiveWrite() event handler required the actual
        // size of the file and if that was the only way given by the handler, queried the size,
        // we still MUST reset the size to 0 so that a Zip64 extra header will be written in the local
        // item header and the central directory header -if needed- during the upcoming storing operation.
        m_header.UncompressedSize = 0;
      }

      return nativeWriteStream;
    }

    public void WriteCentralHeader( ISpannedStorage storage, Stream stream, EndHeader endHeader )
    {
      if( stream == null )
        throw new ArgumentNullException( "stream" );

      if( endHeader == null )
        throw new ArgumentNullException( "endHeader" );

      int centralHeaderSize;
      long centralHeaderOffset = m_header.WriteCentralHeader( stream, out centralHeaderSize );

      // This disk number is captured just before it is compared with the same value, so the check
      // never differs. CentralHeadersCurrentDisk is therefore not reset here.
      uint localCentralDirectoryDisk = storage.CurrentDiskNumber;
      // The first central header fixes the central directory offset and its disk; every header
      // then adds its own size and counts.
      if( endHeader.CentralHeadersTotal == 0 ) // first Central Header
      {
        endHeader.CentralDirectoryOffset = centralHeaderOffset;
        endHeader.CentralDiskNumber = storage.CurrentDiskNumber;
      }
      else if( storage.CurrentDiskNumber != localCentralDirectoryDisk )
      {
        endHeader.CentralHeadersCurrentDisk = 0;
      }
      endHeader.CentralDirectorySize += ( uint )centralHeaderSize;
      endHeader.CentralHeadersCurrentDisk++;
      endHeader.CentralHeadersTotal++;
    }

    // protected methods
    protected override void OnCreated( bool createdForImmediateWrite )
    {
      // A MinValue modification time means no date was ever set, so all three timestamps are set
      // to the same current time.
      if( this.LastModifiedDateTime == DateTime.MinValue )
      {
        // All three must be the same so the client can set any 
        // these timestamps and get the right result when using SetAttributes.
        DateTime now = DateTime.Now;
        m_header.LastModifiedDateTime = now;
        m_header.CreationDateTime = now;
        m_header.LastAccessedDateTime = now;
      }

      // Entries that are not written straight away get no descriptor and take the handler's
      // default text encoding.
      if( createdForImmediateWrite == false )
      {
        m_header.HasDescriptorHeader = false;

        m_header.LanguageEncoding = m_zipHandler.DefaultTextEncoding == TextEncoding.Unicode;
        m_header.UnicodeOnNonASCIIOnly = m_zipHandler.DefaultDefaultUnicodeUsagePolicy == UnicodeUsagePolicy.NonASCIIOnly;
        m_header.UseLocalMachineOEMCodePageForFilenames = m_zipHandler.UseLocalMachineOEMCodePageForFilenames;
        m_header.UnknownCharacterFallbackConversion = m_zipHandler.UnknownCharacterFallbackConversion;
      }

      base.OnCreated( createdForImmediateWrite );
    }

    protected override void OnDeleted()
    {
      base.OnDeleted();
    }

    protected override bool IsPersistent()
    {
      // A folder is persistent only when it exists and is marked as persistent.
      if( this.IsFolder == true )
        return ( ( this.Exists == true )
                 && ( this.FolderPersistent == true ) );
      else
        return base.IsPersistent();
    }

    // internal event handlers
    private void OnReadingFromStreamEvent( object sender, DataNotifyStreamArgs args )
    {
    }

    protected override void OnWritingToStream( NotifyStream stream, DataNotifyStreamArgs args )
    {
      OnWritingToStream( stream, args, false );
    }

    private void OnWritingToStream( NotifyStream stream, DataNotifyStreamArgs args, bool cannotIgnore )
    {
      NotifyStreamWriteContext context = ( NotifyStreamWriteContext )args.UserData;

      // The CRC and the uncompressed size build up from the plain data as each chunk is written.
      // For example, two writes of 100 bytes bring the size from 0 to 200.
      ItemHeader localHeader = m_header;

      // When encrypting a zip file with AES, the CRC is not encrypted and is set it to 0.
      if( localHeader.Encrypted == false
          || ( localHeader.Encrypted == true && localHeader.EncryptionMethod != EncryptionMethod.WinZipAes ) )
      {
        localHeader.Crc32 = ChecksumStream.CalculateCrc32( args.Buffer, args.Offset, args.Count, localHeader.Crc32 );
      }

      localHeader.UncompressedSize += ( uint )args.Count;
    }

    protected override void OnClosingWriteStream( NotifyStream stream, NotifyStreamWriteContext notifyStreamWriteContext )
    {
      this.TouchFile = true;
    }

    // fields

    private ZipHandler m_zipHandler;
    private ItemHeader m_header;
    private bool m_isRootFolder;
    private bool m_folderPersistent = true;

    private string m_copyTemplate = string.Empty;
    private bool m_touchFile = true;
    private string m_encryptionPassword = string.Empty;
  }
}
