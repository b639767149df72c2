/*
 * Base class for files: size, opening read, write and create streams, and copy and move entry
 * points. Each public entry creates an events session, calls a Do* hook, and sends failures
 * through FileSystemItem.PrepareException. The stream copy is split into DoCopyToSetup,
 * DoCopyToLoop and DoCopyToComplete. DoCopyTo runs them in sequence, and FileMultiThreadItem runs
 * them as separate steps. Validation and buffer or share choices are virtual hooks that subclasses
 * can override.
 */
using System;
using System.IO;
using Xceed.FileSystem.Threading;

namespace Xceed.FileSystem
{
  public abstract partial class AbstractFile : FileSystemItem
  {
    /// <summary>
    /// The overloads below use the same values as literals: Read for reading and None for writing.
    /// </summary>
    public const FileShare DefaultReadFileShare = FileShare.Read;
    public const FileShare DefaultWriteFileShare = FileShare.None;

    /// <summary>
    /// This is a single static value shared by every instance, 65536 bytes (64 KiB) to start. The
    /// default GetStreamBufferSize returns it.
    /// </summary>
    private static int mg_defaultStreamBufferSize = 65536;

    protected AbstractFile()
    {
    }

    public long Size
    {
      get
      {
        try
        {
          return this.DoSize;
        }
        catch( Exception ex )
        {
          // If PrepareException returns true, the original exception is rethrown with its stack.
          // If it returns false, ex is thrown, possibly replaced by the call. Every catch in this
          // class follows this pattern.
          if( FileSystemItem.PrepareException( this, ref ex ) )
            throw;
          else
            throw ex;
        }
      }
    }

    protected abstract long DoSize { get; }

    protected abstract Stream DoOpenRead( FileSystemEventsSession session, FileShare share, FileOptions fileOptions );

    protected abstract Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share, FileOptions fileOptions );

    public static int DefaultStreamBufferSize
    {
      get
      {
        return AbstractFile.mg_defaultStreamBufferSize;
      }
      set
      {
        // Rejects zero and negative sizes, so a copy buffer always has at least one byte.
        if( value <= 0 )
          throw new ArgumentException( "Buffer size value cannot be <= 0" );

        AbstractFile.mg_defaultStreamBufferSize = value;
      }
    }

    /// <summary>
    /// Every OpenRead overload ends in the five-argument form. The defaults are
    /// FileSystemEvents.Empty, null userData, FileShare.Read and FileOptions.None.
    /// </summary>
    public Stream OpenRead()
    {
      return this.OpenRead( FileSystemEvents.Empty, null, FileShare.Read );
    }

    public Stream OpenRead( FileShare share )
    {
      return this.OpenRead( FileSystemEvents.Empty, null, share );
    }

    public Stream OpenRead( FileSystemEvents events, object userData )
    {
      return this.OpenRead( events, userData, FileShare.Read );
    }

    public Stream OpenRead( FileSystemEvents events, object userData, FileShare share )
    {
      return this.OpenRead( events, userData, share, FileOptions.None );
    }

    public Stream OpenRead( FileSystemEvents events, object userData, FileShare share, FileOptions fileOptions )
    {
      // This check is outside the try, so the ArgumentNullException does not go through
      // PrepareException.
      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        var session = events.CreateSession( this, userData );
        // Sets the session's current item to this file before the hook opens the stream.
        session.CurrentItem = this;

        return this.DoOpenRead( session, share, fileOptions );
      }
      catch( Exception ex )
      {
        if( FileSystemItem.PrepareException( this, ref ex ) )
          throw;
        else
          throw ex;
      }
    }

    /// <summary>
    /// The OpenWrite overloads default to FileShare.None, FileOptions.None, no source hint,
    /// openPhysicalStreamOnly false and no output stream.
    /// </summary>
    public Stream OpenWrite( bool overwrite )
    {
      return this.OpenWrite( FileSystemEvents.Empty, null, overwrite, FileShare.None );
    }

    public Stream OpenWrite( bool overwrite, FileShare share )
    {
      return this.OpenWrite( FileSystemEvents.Empty, null, overwrite, share );
    }

    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite )
    {
      return this.OpenWrite( events, userData, overwrite, FileShare.None );
    }

    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, FileShare share )
    {
      return this.OpenWrite( events, userData, overwrite, share, FileOptions.None );
    }

    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, FileShare share, FileOptions fileOptions )
    {
      return this.OpenWrite( events, userData, overwrite, null, share, fileOptions );
    }

    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, AbstractFile sourceFileHint, FileShare share, FileOptions fileOptions )
    {
      return this.OpenWrite( events, userData, overwrite, sourceFileHint, share, fileOptions, false, null );
    }

    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, AbstractFile sourceFileHint, FileShare share, FileOptions fileOptions, bool openPhysicalStreamOnly, Stream outputStream )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        var session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        // Only files that implement IFileOperationSourceHint receive sourceFileHint,
        // openPhysicalStreamOnly and outputStream. Other files get the plain DoOpenWrite, and
        // those arguments are dropped.
        var hint = this as IFileOperationSourceHint;
        if( hint == null )
          return this.DoOpenWrite( session, overwrite, share, fileOptions );
        else
          return hint.DoOpenWrite( session, overwrite, sourceFileHint, share, fileOptions, openPhysicalStreamOnly, outputStream );
      }
      catch( Exception ex )
      {
        if( FileSystemItem.PrepareException( this, ref ex ) )
          throw;
        else
          throw ex;
      }
    }

    public Stream CreateWrite()
    {
      return this.CreateWrite( FileSystemEvents.Empty, null, FileShare.None );
    }

    public Stream CreateWrite( FileShare share )
    {
      return this.CreateWrite( FileSystemEvents.Empty, null, share );
    }

    public Stream CreateWrite( FileSystemEvents events, object userData )
    {
      return this.CreateWrite( events, userData, FileShare.None );
    }

    public Stream CreateWrite( FileSystemEvents events, object userData, FileShare share )
    {
      return this.CreateWrite( events, userData, share, FileOptions.None );
    }

    public Stream CreateWrite( FileSystemEvents events, object userData, FileShare share, FileOptions fileOptions )
    {
      return this.CreateWrite( events, userData, null, share, fileOptions );
    }

    public Stream CreateWrite( FileSystemEvents events, object userData, AbstractFile sourceFileHint, FileShare share, FileOptions fileOptions )
    {
      return this.CreateWrite( events, userData, sourceFileHint, share, fileOptions, false, null );
    }

    public Stream CreateWrite( FileSystemEvents events, object userData, AbstractFile sourceFileHint, FileShare share, FileOptions fileOptions, bool openPhysicalStreamOnly, Stream outputStream )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        // Unlike OpenRead and OpenWrite, this does not set CurrentItem. It reports a new item with
        // no pair, builds the parent folder if missing, reports processing, and then creates the
        // file.
        var session = events.CreateSession( this, userData );

        using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
        {
          session.OnNewItemToProcess( null, null );

          var parentFolder = this.ParentFolder;
          // BuildAndListCreate runs only when the parent is missing, so the file is never created
          // in a folder that does not exist.
          if( !parentFolder.Exists )
            parentFolder.BuildAndListCreate( session );

          session.OnProcessingNewItem( this, null, false );

          try
          {
            var hint = this as IFileOperationSourceHint;
            if( hint == null )
              return this.DoCreateWrite( session, share, fileOptions );
            else
              return hint.DoCreateWrite( session, sourceFileHint, share, fileOptions, openPhysicalStreamOnly, outputStream );
          }
          finally
          {
            // Runs after the stream has been obtained or creation has failed. Completion is
            // reported before any data is written to the returned stream.
            session.OnCompletion();
          }
        }
      }
      catch( Exception ex )
      {
        if( FileSystemItem.PrepareException( this, ref ex ) )
          throw;
        else
          throw ex;
      }
    }

    public FileSystemItem CopyTo( AbstractFile destinationFile, bool replaceIfExists )
    {
      return this.CopyTo( FileSystemEvents.Empty, null, destinationFile, replaceIfExists );
    }

    /// <summary>
    /// The destination is checked for null before events. A null destination throws even if events
    /// is also null.
    /// </summary>
    public FileSystemItem CopyTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
    {
      if( destinationFile == null )
        throw new ArgumentNullException( "destinationFile" );

      if( events == null )
        throw new ArgumentNullException( "events" );

      // The session is created outside the try, so failures from CreateSession skip
      // PrepareException.
      var session = events.CreateSession( this, userData );

      try
      {
        // Copying batches updates only on the destination, while MoveTo below batches both the
        // source and the destination.
        using( new AutoBatchUpdate( destinationFile.BatchUpdateable, events, userData ) )
        {
          // Registers the source and destination pair with the session before ListCopyTo runs.
          session.OnNewItemToProcess( this, destinationFile );
          return this.ListCopyTo( session, replaceIfExists );
        }
      }
      catch( Exception ex )
      {
        if( FileSystemItem.PrepareException( this, ref ex ) )
          throw;
        else
          throw ex;
      }
    }

    public FileSystemItem MoveTo( AbstractFile destinationFile, bool replaceIfExists )
    {
      return this.MoveTo( FileSystemEvents.Empty, null, destinationFile, replaceIfExists );
    }

    public FileSystemItem MoveTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
    {
      if( destinationFile == null )
        throw new ArgumentNullException( "destinationFile" );

      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        var session = events.CreateSession( this, userData );

        using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
        using( new AutoBatchUpdate( destinationFile.BatchUpdateable, events, userData ) )
        {
          session.OnNewItemToProcess( this, destinationFile );
          return this.ListMoveTo( session, replaceIfExists );
        }
      }
      catch( Exception ex )
      {
        if( FileSystemItem.PrepareException( this, ref ex ) )
          throw;
        else
          throw ex;
      }
    }

    /// <summary>
    /// Runs setup, loop and completion synchronously on the calling thread with no output stream.
    /// </summary>
    protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles )
    {
      Stream sourceStream;
      AbstractFile destinationFile;
      Stream destinationStream;
      bool created;
      byte[] buffer;
      int bufferOffset;
      int bufferSize;
      this.DoCopyToSetup( session, destination, replaceExistingFiles, null, out sourceStream, out destinationFile, out destinationStream, out created, out buffer, out bufferOffset, out bufferSize );

      Exception exception = null;

      try
      {
        // Passing true makes the loop rethrow, so the finally still closes both streams.
        // DoCopyToComplete is then skipped, so the finally deletes a file created by the setup
        // once both streams are closed.
        this.DoCopyToLoop( session, destination, replaceExistingFiles, sourceStream, destinationFile, destinationStream, created, buffer, bufferOffset, bufferSize, true, out exception );
      }
      finally
      {
        if( sourceStream != null )
          sourceStream.Close();

        if( destinationStream != null )
          destinationStream.Close();

        if( exception != null && created )
        {
          try
          {
            destinationFile.Delete();
          }
          catch
          {
          }
        }
      }

      // Reached only when the loop succeeded, because a failure rethrows out of the try. So this
      // only applies the properties.
      this.DoCopyToComplete( session, destination, replaceExistingFiles, destinationFile, created, exception == null, exception );
    }

    public void DoCopyToSetup( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles, Stream outputStream, out Stream sourceStream, out AbstractFile destinationFile, out Stream destinationStream, out bool created, out byte[] buffer, out int bufferOffset, out int bufferSize )
    {
      // The cast assumes the destination is a file. BuildList turns a folder destination into a
      // file before this point.
      destinationFile = (AbstractFile)destination;

      bool exists;
      bool destinationExists;
      this.ValidateDoCopyToContext( destinationFile, replaceExistingFiles, false, out exists, out destinationExists );

      created = false;
      sourceStream = null;
      destinationStream = null;
      buffer = null;

      try
      {
        var fileShareRead = this.GetAutomaticReadFileShare();
        // Opens the source with SequentialScan, using the share mode from this file's
        // GetAutomaticReadFileShare hook.
        sourceStream = this.OpenRead( session.Events, session.UserData, fileShareRead, FileOptions.SequentialScan );

        destinationStream = null;
        session.Events.BeginSubOperation();

        try
        {
          var fileShareWrite = destinationFile.GetAutomaticWriteFileShare();
          // An existing destination is opened for writing, and replaceExistingFiles is passed as
          // overwrite. A missing one is created, and created records that this copy made it.
          if( destinationExists )
          {
            destinationStream = destinationFile.OpenWrite( session.Events, session.UserData, replaceExistingFiles, this, fileShareWrite, FileOptions.None, false, outputStream );
          }
          else
          {
            destinationStream = destinationFile.CreateWrite( session.Events, session.UserData, this, fileShareWrite, FileOptions.None, false, outputStream );
            created = true;
          }
        }
        finally
        {
          session.Events.EndSubOperation();
        }

        bufferOffset = 0;
        // The buffer size comes from the destination's hook, not the source's, and the offset is
        // always 0.
        bufferSize = destinationFile.GetStreamBufferSize( session, sourceStream, destinationStream, destinationFile );
        buffer = new byte[ bufferSize ];
      }
      catch
      {
        // Cleanup closes the destination, then the source, and swallows their errors. Then it
        // deletes a file this setup created, so the original exception is what gets rethrown.
        if( destinationStream != null )
        {
          try
          {
            destinationStream.Close();
          }
          catch
          {
          }

          destinationStream = null;
        }

        if( sourceStream != null )
        {
          try
          {
            sourceStream.Close();
          }
          catch
          {
          }

          sourceStream = null;
        }

        if( created )
        {
          try
          {
            destinationFile.Delete();
          }
          catch
          {
          }
        }

        throw;
      }
    }

    /// <summary>
    /// Copies in chunks until Read returns 0, writing each chunk before reporting it. For a
    /// 150000-byte file with a 65536-byte buffer, reads return 65536, 65536, 18928 and then 0.
    /// Progress is reported as 65536 after the second read, 65536 after the third, and 18928 after
    /// the loop, for a total of 150000. An empty source writes and reports nothing.
    /// </summary>
    public void DoCopyToLoop( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles, Stream sourceStream, AbstractFile destinationFile, Stream destinationStream, bool created, byte[] buffer, int bufferOffset, int bufferSize, bool throwException, out Exception exception )
    {
      exception = null;

      try
      {
        // Progress for a chunk is reported only after the next read returns data. The last chunk
        // is reported once the loop ends.
        int lastRead = 0;

        int currentRead;
        while( ( currentRead = sourceStream.Read( buffer, bufferOffset, bufferSize ) ) > 0 )
        {
          if( lastRead > 0 )
          {
            session.OnBytesProcessed( lastRead );
          }

          lastRead = currentRead;
          destinationStream.Write( buffer, bufferOffset, currentRead );
        }

        if( lastRead > 0 )
        {
          session.OnBytesProcessed( lastRead );
        }
      }
      catch( IOException ex )
      {
        // An IOException is wrapped with this source as the item. Other exceptions are kept as
        // they are.
        exception = new FileSystemIOException( "An I/O exception occurred while copying the data from the item to its destination.", this, ex );
        // throw exception throws the new wrapper, while the bare throw below keeps the original
        // stack.
        if( throwException )
          throw exception;
      }
      catch( Exception ex )
      {
        exception = ex;
        if( throwException )
          throw;
      }
    }

    /// <summary>
    /// On failure, a destination created by the setup is deleted and its deletion errors are
    /// ignored. Then any exception is wrapped and thrown. A failure with a null exception simply
    /// returns, and only success applies properties.
    /// </summary>
    public void DoCopyToComplete( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles, AbstractFile destinationFile, bool created, bool success, Exception exception )
    {
      if( !success )
      {
        if( created )
        {
          try
          {
            destinationFile.Delete();
          }
          catch
          {
          }
        }
      }

      if( exception != null )
        throw new FileSystemIOException( "An exception was thrown in a background thread. See the InnerException(s) for details", this, exception );

      if( !success )
        return;

      session.Events.BeginSubOperation();
      try
      {
        // Properties are applied after the data is written and the destination is closed.
        destinationFile.ApplyPropertiesFrom( session.Events, session.UserData, this );
        // Both hooks run: first the destination's ApplyPropertiesFrom with this file, then this
        // file's ApplyPropertiesTo with the destination.
        this.ApplyPropertiesTo( session.Events, session.UserData, destinationFile );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    /// <summary>
    /// The default creation refuses an existing file. It calls DoCreate and then opens with
    /// overwrite true, since the file now exists.
    /// </summary>
    protected virtual Stream DoCreateWrite( FileSystemEventsSession session, FileShare share, FileOptions fileOptions )
    {
      //  Cannot overwrite an already existing item.
      if( this.Exists )
        throw new ItemAlreadyExistsException( this );

      session.Events.BeginSubOperation();
      try
      {
        //  Create the new file.
        this.DoCreate( session );

        return this.DoOpenWrite( session, true, share, fileOptions );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    //  Forward a copy/move operation
    protected internal override void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Xceed.FileSystem.Filter[] filters )
    {
      // With a folder as the destination, the target becomes a file of the same name inside that
      // folder.
      if( destination is AbstractFolder )
      {
        destination = ( (AbstractFolder)destination ).GetFile( this.Name );
      }

      // The pair is queued only when the file matches every filter.
      if( Xceed.FileSystem.Filter.IsItemMatchingAll( this, filters ) )
        session.OnNewItemToProcess( this, destination );
    }

    /// <summary>
    /// The default ignores its arguments and returns the shared static size. DoCopyToSetup calls it
    /// on the destination file.
    /// </summary>
    protected virtual int GetStreamBufferSize( FileSystemEventsSession session, Stream sourceStream, Stream destinationStream, FileSystemItem destinationFile )
    {
      return AbstractFile.DefaultStreamBufferSize;
    }

    protected virtual FileShare GetAutomaticReadFileShare()
    {
      return FileShare.Read;
    }

    protected virtual FileShare GetAutomaticWriteFileShare()
    {
      return FileShare.None;
    }

    /// <summary>
    /// The instance hook forwards to the static check, passing its allowAppend argument through.
    /// </summary>
    protected virtual void ValidateDoCopyToContext( AbstractFile destinationFile, bool replaceExistingFiles, bool allowAppend, out bool exists, out bool destinationExists )
    {
      AbstractFile.ValidateDoCopyToContext( this, destinationFile, replaceExistingFiles, allowAppend, out exists, out destinationExists );
    }

    protected virtual void ValidateDoCopyToContextAsDestination( FileSystemItem source, bool sourceExists, bool replaceExistingFiles, out bool destinationExists )
    {
      // allowAppend is always false here, so an existing destination is accepted only when
      // replaceExistingFiles is true.
      AbstractFile.ValidateDoCopyToContextAsDestination( source, sourceExists, this, replaceExistingFiles, false, out destinationExists );
    }

    protected static void ValidateDoCopyToContext( FileSystemItem source, AbstractFile destinationFile, bool replaceExistingFiles, bool allowAppend, out bool exists, out bool destinationExists )
    {
      // exists becomes true only when the method does not throw here. The check order is: the
      // source exists, the source is not the destination, then the destination's own hook.
      if( !( exists = source.Exists ) )
        throw new ItemDoesNotExistException( source );

      if( source.IsSameAs( destinationFile ) )
        throw new FileSystemNotSupportedException( "Cannot copy a file onto itself.", source );

      // The destination's virtual hook runs, so a destination subclass can change the rules for
      // accepting a copy.
      destinationFile.ValidateDoCopyToContextAsDestination( source, exists, replaceExistingFiles, out destinationExists );
    }

    protected static void ValidateDoCopyToContextAsDestination( FileSystemItem source, bool sourceExists, AbstractFile destinationFile, bool replaceExistingFiles, bool allowAppend, out bool destinationExists )
    {
      // A missing destination passes with destinationExists false. An existing one needs replace
      // or append allowed, and it is refused if it is read-only even when replacing.
      if( destinationExists = destinationFile.Exists )
      {
        if( !replaceExistingFiles && !allowAppend )
          throw new ItemAlreadyExistsException( destinationFile );

        if( ( destinationFile.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
          throw new ItemIsReadOnlyException( destinationFile );
      }
    }
  }
}
