/*
 * Public gzip archive folder that adds batch updates, temp-folder settings and a way to write the
 * archive's whole content out to a single file. The static properties forward to handler-wide
 * settings, so they affect every archive in the process, while TempFolder and PendingActionCount
 * read this archive's handler. CopyFilesTo lists every archived file into an events session, opens
 * the destination only when there is something to write, and then streams each entry into it in
 * turn while reporting progress. Errors go to the session, which decides whether to throw, retry
 * or give up quietly.
 */
using System;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Storage;

namespace Xceed.GZip
{
  public class GZipArchive : GZippedFolder, IBatchUpdateable
  {
    public GZipArchive( AbstractFile gzipFile )
      : base( gzipFile )
    {
    }

    public GZipArchive( FileSystemEvents events, object userData, AbstractFile gzipFile )
      : base( events, userData, gzipFile )
    {
    }

    internal GZipArchive( GZipStorageHandler handler )
      : base( handler )
    {
    }

    protected override IBatchUpdateable BatchUpdateable
    {
      get
      {
        // The archive itself is the batch-update target that the base class uses.
        return this;
      }
    }

    public static bool AllowMultipleFiles
    {
      get
      {
        return GZipStorageHandler.AllowMultipleFiles;
      }

      set
      {
        GZipStorageHandler.AllowMultipleFiles = value;
      }
    }

    public static AbstractFolder DefaultTempFolder
    {
      get
      {
        return StorageHandler.DefaultTempFolder;
      }

      set
      {
        StorageHandler.DefaultTempFolder = value;
      }
    }

    public AbstractFolder TempFolder
    {
      get
      {
        return GZipHandler.TempFolder;
      }

      set
      {
        GZipHandler.TempFolder = value;
      }
    }

    public long PendingActionCount
    {
      get
      {
        // Returns the handler's ReferenceCount; no separate count of actions is kept here.
        return GZipHandler.ReferenceCount;
      }
    }

    public void CopyFilesTo( AbstractFile destinationFile, bool overwrite )
    {
      // FileSystemEvents.Empty lets the copy run without caller-supplied event handlers.
      FileSystemEvents events = FileSystemEvents.Empty;
      this.CopyFilesTo( events, null, destinationFile, overwrite );
    }

    /// <summary>
    /// Entries are written back to back into destinationFile in listing order, so several entries
    /// produce one file holding all their data. The existence and read-only checks run before any
    /// entry is read.
    /// </summary>
    public void CopyFilesTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool overwrite )
    {
      if( destinationFile == null )
        throw new ArgumentNullException( "destinationFile" );
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Destination file management.
      if( destinationFile.Exists )
      {
        if( !overwrite )
          throw new ItemAlreadyExistsException( destinationFile );

        // If the destination has read-only attribute assigned to it.
        if( ( destinationFile.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
          throw new ItemIsReadOnlyException( destinationFile );
      }

      // We do not call OpenWrite on the destination file immediatly, because it may result in destroying the existing
      // file, which we dont want to happen when an exception is throwned (because of invalid/corrupted entries, etc.)

      // Loop is used for retry
      bool retry = false;
      do
      {
        // Each retry creates a fresh session and lists the archive again, so entries already
        // copied before a failure are copied again.
        FileSystemEventsSession session = events.CreateSession( this, userData );

        try
        {
          // Fills the list with the content of the archive
          foreach( AbstractFile inZipFile in this.GetFiles( true, new object[] { } ) )
          {
            // Every entry is paired with the same destination file.
            session.OnNewItemToProcess( inZipFile, destinationFile );
          }

          // Nothing to do.
          if( session.IsEmpty )
            break;

          bool destinationIsIsNew = false;
          Stream destinationStream = null;
          // BeginSubOperation and EndSubOperation bracket the open, and the finally block makes
          // EndSubOperation run even if opening throws.
          session.Events.BeginSubOperation();

          try
          {
            if( destinationFile.Exists )
              destinationStream = destinationFile.OpenWrite( session.Events, session.UserData, true );
            else
            {
              destinationStream = destinationFile.CreateWrite( session.Events, session.UserData );
              destinationIsIsNew = true;
            }
          }
          finally
          {
            session.Events.EndSubOperation();
          }

          // If anything throws, we Dispose and delete the stream, if it was created (let the exception propagate).
          try
          {
            try
            {
              // For each concerned archived file, open it, copy it's content to the destinationFile.
              ItemPair itemPair = session.GetNextItemPair( true );

              while( itemPair != null )
              {
                try
                {
                  try
                  {
                    using( Stream readStream = ( ( AbstractFile )itemPair.current ).OpenRead( session.Events, session.UserData ) )
                    {
                      // Copy the archived file content to the destination file, 
                      // by block of AbstractFile.DefaultStreamBufferSize items.

                      byte[] buffer = new byte[ AbstractFile.DefaultStreamBufferSize ];
                      int nReadCount = 0;
                      int nByteBuffered = 0;

                      // A block is reported to OnBytesProcessed only after the next read succeeds,
                      // so the last block is never reported that way before OnBytesCompleted. For
                      // reads of 4096, 4096 and 100 bytes, 4096 is reported twice and the final
                      // 100 is not.
                      while( ( nReadCount = readStream.Read( buffer, 0, buffer.Length ) ) > 0 )
                      {
                        if( nByteBuffered > 0 )
                          session.OnBytesProcessed( nByteBuffered );

                        nByteBuffered = nReadCount;
                        destinationStream.Write( buffer, 0, nReadCount );
                      }
                    }
                  }
                  catch( IOException ex )
                  {
                    throw new FileSystemIOException( "An I/O exception occurred while copying the data from the item to its destination.", this, ex );
                  }
                }
                catch
                {
                  // Any failure while copying an entry tells the session to undo its processed
                  // bytes and then rethrows.
                  session.OnUndoBytesProcessed();
                  throw;
                }

                // Only files were listed, and the cast above would already have failed for
                // anything else, so this test passes for every pair.
                if( itemPair.current is AbstractFile )
                  session.OnBytesCompleted();

                itemPair = session.GetNextItemPair( true );
              }
            }
            finally
            {
              // The stream is closed whether the copy succeeded or not, before the delete below
              // might run.
              destinationStream.Close();
              destinationStream = null;
            }
          }
          catch
          {
            // IMPORTANT: We don't want to delete the destination file if it already existed.
            if( destinationIsIsNew )
            {
              try
              {
                destinationFile.Delete();
              }
              catch { }
            }
            throw;
          }
        }
        catch( Exception exception )
        {
          // The session picks the action: Throw rethrows, keeping the original stack when
          // PrepareException returns true and otherwise throwing the exception it may have
          // replaced; Retry repeats the loop; any other action ends the method without an error.
          ItemExceptionAction action = session.OnException( exception );
          if( action == ItemExceptionAction.Throw )
          {
            if( FileSystemItem.PrepareException( this, ref exception ) )
              throw;
            throw exception;
          }
          retry = ( ( action == ItemExceptionAction.Retry ) ? true : false );
        }
      } while( retry );
    }

    public void BeginUpdate()
    {
      // Starts a batch with no event session; EndUpdate is its counterpart.
      this.GZipHandler.BeginUpdate( null );
    }

    public void BeginUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Starts a batch with a session built from events and userData; null events are rejected
      // before the handler is called.
      this.GZipHandler.BeginUpdate( events.CreateSession( this, userData ) );
    }

    public void EndUpdate()
    {
      this.GZipHandler.EndUpdate( null );
    }

    public void EndUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Ends the batch with a new session created from events and userData.
      this.GZipHandler.EndUpdate( events.CreateSession( this, userData ) );
    }
  }
}
