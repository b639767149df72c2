/*
 * Extracts a tar archive entry by entry straight into a destination folder; the overrides supply
 * the item type, the per-read session and the handling of each entry read. OnItemRead expects the
 * source to sit at the entry's data. It maps the entry name to a folder or file under the
 * handler's destination and applies the header's time, owner and permission fields. It then copies
 * the data and seeks past the rest of the entry's blocks so the stream lines up with the next
 * header. Failures go to the events session, whose answer aborts, retries or skips that entry.
 */
using System;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Tar.Streaming
{
    internal class StreamingTarStorage : TarStorage
    {
        public StreamingTarStorage( TarStorageHandler handler, AbstractFile storageFile )
            : base( handler, storageFile )
        {
        }

        /// <summary>
        /// Each header becomes a streaming item, whose SkipData reports the whole block span
        /// without reading.
        /// </summary>
        protected override StorageItem CreateItem()
        {
            return new StreamingTarStorageItem();
        }


        /// <summary>
        /// Both casts require the events session built by StreamingTar and a
        /// StreamingTarStorageHandler as owner; any other type throws InvalidCastException.
        /// </summary>
        protected override ReadItemsSession CreateReadItemsSession( FileSystemEventsSession session, Stream source )
        {
            StreamingTarEventsSession streamingSession = ( StreamingTarEventsSession )session;
            StreamingTarStorageHandler streamingHandler = ( StreamingTarStorageHandler )this.Handler;
      
            return new StreamingTarReadItemsSession( streamingSession, streamingHandler );
        }

        /// <summary>
        /// Each pass of the do-while loop is one attempt. A Retry answer runs another attempt that
        /// reuses the TarredFolder or TarredFile built on the first, while a filter miss or a skip
        /// answer ends the loop. Unless an exception escapes, the padding seek at the end runs, so
        /// the stream reaches the next header even for a skipped entry.
        /// </summary>
        protected override void OnItemRead( FileSystemEventsSession unused, ReadItemsSession readItemsSession,
                                            Stream source, ISpannedStream spannedStream, StorageItem item )
        {
            StreamingTarReadItemsSession        session             = ( StreamingTarReadItemsSession )readItemsSession;
                
            StreamingTarStorageHandler          realHandler         = session.Handler;
            StreamingTarEventsSession           eventsSession       = session.EventsSession;
            StreamingTarStorageItem             tarItem             = ( StreamingTarStorageItem )item;
            string                              directorySeparator  = session.DirectorySeparator;
            AbstractFolder                      destinationFolder   = realHandler.DestinationFolder;
            bool                                replaceExistingFiles= realHandler.ReplaceExistingFiles;
            Filter[]                            filters             = realHandler.Filters;

            FileSystemEvents                    events              = eventsSession.Events;
            object                              userData            = eventsSession.UserData;

            // Counts this entry's data bytes already taken from the source; the closing seek
            // subtracts it, so it must be right on every exit from the loop.
            long totalDataCopied = 0;

            string fullPath = tarItem.FullName;
            // One leading separator is removed so the path is relative to the destination; a name
            // that still starts with a separator is then rejected by IsPathInsideFolder.
            if ( fullPath.StartsWith( directorySeparator ) )
              fullPath = fullPath.Substring( 1 );

            // Folder entries are recognized by a trailing separator alone.
            bool isFolder = fullPath.EndsWith( directorySeparator );

            FileSystemItem currentEntry = null;
            bool retry = false;
            // Lets OnProcessingNewItem fire once per entry; later attempts only move TargetItem.
            bool isFirstProcessed = true;

            do
            {
              retry = false;
              totalDataCopied = 0;

              // Paired with ReleaseReference in the finally, which runs on break, continue and
              // throw alike, so each attempt releases what it took.
              realHandler.AddReference();
              try
              {
                if( currentEntry == null )
                {
                  if( isFolder )
                    currentEntry = new TarredFolder( realHandler, tarItem.FullName );
                  else
                    currentEntry = new TarredFile( realHandler, tarItem.FullName );

                  // A filtered-out entry raises no events and copies nothing, so the padding seek
                  // skips its whole data span.
                  if( !Filter.IsItemMatchingAll( currentEntry, filters ) )
                    break;

                  eventsSession.OnNewItemToProcess( currentEntry, destinationFolder );
                  eventsSession.CurrentItem = currentEntry;
                  eventsSession.TargetItem = destinationFolder;
                }

                if( isFolder )
                {
                  AbstractFolder folder = null;

                  // The sub-operation is ended on both paths, and before the path exception is
                  // reported.
                  events.BeginSubOperation();
                  try{

                    // Absolute, drive-qualified and '..' paths are refused here, so they go
                    // through the same path-exception handling as a failed lookup.
                    if( !IsPathInsideFolder( fullPath ) )
                      throw new ArgumentException( "The item path leads outside the destination folder: " + fullPath );

                    folder = destinationFolder.GetFolder( events, userData, fullPath );

                    events.EndSubOperation();
                  }
                  catch( Exception e )
                  {
                    events.EndSubOperation();

                    eventsSession.PushSender( destinationFolder );
                    // The handler may change fullPath through the ref. Retry loops with the new
                    // path, and any answer but Abort or Retry skips the entry. Abort rethrows into
                    // the outer catch, which asks OnException in turn.
                    ItemExceptionAction exceptionAction = eventsSession.OnPathException( e, typeof( AbstractFolder ), ref fullPath );
                    eventsSession.PopSender();

                    if( exceptionAction == ItemExceptionAction.Abort )
                      throw;
                    else if( ( retry = ( exceptionAction == ItemExceptionAction.Retry ) ) )
                      continue;
                    else
                      break;
                  }

                  // On the first successful lookup the entry is announced with its resolved
                  // target; a retried attempt only points TargetItem at it.
                  if( isFirstProcessed )
                  {
                    isFirstProcessed = false;
                    eventsSession.OnProcessingNewItem( currentEntry, folder, false );
                  }
                  else
                  {
                    eventsSession.TargetItem = folder;
                  }

                  using( new AutoBatchUpdate( folder ) )
                  {
                    // Owner, group and permission fields go only to tar targets, whose time is set
                    // before Create; other targets get just the time, set in the finally after
                    // Create.
                    TarredFolder tarredFolder = folder as TarredFolder;
                    if( tarredFolder != null )
                    {
                      DateTime modTimeDate = tarItem.LastModifiedDateTime;

                      // A MinValue time is not applied, nor is any time on targets without a write
                      // time; a FileSystemNotSupportedException from the setter is ignored.
                      if( folder.HasLastWriteDateTime && modTimeDate != DateTime.MinValue )
                      {
                        try
                        {
                          folder.LastWriteDateTime = modTimeDate;
                        }
                        catch( FileSystemNotSupportedException )
                        {
                        }
                      }

                      tarredFolder.GroupID = tarItem.GroupID;
                      tarredFolder.GroupName = tarItem.GroupName;
                      tarredFolder.Permissions = tarItem.Permissions;
                      tarredFolder.UserID = tarItem.UserID;
                      tarredFolder.UserName = tarItem.UserName;
                    }

                    // An existing folder is kept; the finally still sets the time on a non-tar
                    // target if Create throws.
                    try
                    {
                      if( !folder.Exists )
                        folder.Create();
                    }
                    finally
                    {
                      if( tarredFolder == null )
                      {
                        DateTime modTimeDate = tarItem.LastModifiedDateTime;

                        if( folder.HasLastWriteDateTime && modTimeDate != DateTime.MinValue )
                        {
                          try
                          {
                            folder.LastWriteDateTime = modTimeDate;
                          }
                          catch( FileSystemNotSupportedException )
                          {
                          }
                        }
                      }
                    }
                  }
                }
                else
                {
                  AbstractFile file = null;

                  events.BeginSubOperation();
                  try
                  {
                    if( !IsPathInsideFolder( fullPath ) )
                      throw new ArgumentException( "The item path leads outside the destination folder: " + fullPath );

                    file = destinationFolder.GetFile( events, userData, fullPath );

                    events.EndSubOperation();
                  }
                  catch( Exception e )
                  {
                    events.EndSubOperation();

                    eventsSession.PushSender( destinationFolder );
                    ItemExceptionAction exceptionAction = eventsSession.OnPathException( e, typeof( AbstractFile ), ref fullPath );
                    eventsSession.PopSender();

                    if( exceptionAction == ItemExceptionAction.Abort )
                      throw;
                    else if( ( retry = ( exceptionAction == ItemExceptionAction.Retry ) ) )
                      continue;
                    else
                      break;
                  }

                  TarredFile tarredFile = file as TarredFile;

                  // An existing file is overwritten only if replaceExistingFiles is set and the
                  // file is not read-only; these exceptions reach OnException, where Retry reruns
                  // the attempt.
                  if( file.Exists )
                  {
                    if( !replaceExistingFiles )
                      throw new ItemAlreadyExistsException( file );

                    if( ( file.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                      throw new ItemIsReadOnlyException( file );
                  }

                  if( isFirstProcessed )
                  {
                    isFirstProcessed = false;
                    eventsSession.OnProcessingNewItem( currentEntry, file, true );
                  }
                  else
                  {
                    eventsSession.TargetItem = file;
                  }

                  using( new AutoBatchUpdate( file ) )
                  {
                    if( tarredFile != null )
                    {
                      DateTime modTimeDate = tarItem.LastModifiedDateTime;

                      if( file.HasLastWriteDateTime && modTimeDate != DateTime.MinValue )
                      {
                        try
                        {
                          file.LastWriteDateTime = modTimeDate;
                        }
                        catch( FileSystemNotSupportedException )
                        {
                        }
                      }

                      tarredFile.GroupID = tarItem.GroupID;
                      tarredFile.GroupName = tarItem.GroupName;
                      tarredFile.Permissions = tarItem.Permissions;
                      tarredFile.UserID = tarItem.UserID;
                      tarredFile.UserName = tarItem.UserName;
                    }

                    Stream fileStream;
                    if( file.Exists )
                    {
                      fileStream = file.OpenWrite( true );
                    }
                    else
                      fileStream = file.CreateWrite();

                    try
                    {
                      long fileSize = tarItem.Size;

                      if( fileSize > 0 ) // if fileSize is 0, don't Copy.
                      {
                        int bufferSize = AbstractFile.DefaultStreamBufferSize;

                        // Only a seekable source records where the data starts; -1 means the catch
                        // cannot rewind.
                        long dataStart = source.CanSeek ? source.Position : -1;
                        try
                        {
                          // The returned count becomes totalDataCopied; each chunk's byte count is
                          // also passed to OnBytesProcessed.
                          totalDataCopied = StreamCopy.Copy( source, fileStream, fileSize, bufferSize, delegate( long bytesWritten )
                          {
                            eventsSession.OnBytesProcessed( bytesWritten );
                          } );
                        }
                        catch
                        {
                          // Return to the start of the entry's data so a skip or retry stays aligned.
                          // A source that only seeks forward counts the bytes already read, so a
                          // skip still lands on the next header.
                          if( dataStart >= 0 )
                          {
                            try
                            {
                              source.Seek( dataStart, SeekOrigin.Begin );
                            }
                            catch( NotSupportedException )
                            {
                              // Example: data began at 2048 and the failure came at 2560, so 512
                              // bytes count as consumed and the padding seek skips only the
                              // remaining span.
                              totalDataCopied = source.Position - dataStart;
                            }
                          }
                          throw;
                        }
                      }
                    }
                    finally
                    {
                      // Runs even after a failed copy; a non-tar target gets its time only after
                      // its stream is closed.
                      fileStream.Close();
                      eventsSession.OnBytesCompleted();

                      if( tarredFile == null )
                      {
                        DateTime modTimeDate = tarItem.LastModifiedDateTime;

                        if( file.HasLastWriteDateTime && modTimeDate != DateTime.MinValue )
                        {
                          try
                          {
                            file.LastWriteDateTime = modTimeDate;
                          }
                          catch( FileSystemNotSupportedException )
                          {
                          }
                        }
                      }
                    }
                  }
                }
              }
              catch( Exception e )
              {
                // Catches any other failure in the attempt, including an Abort rethrown from a
                // path exception. Retry reruns the attempt with totalDataCopied reset to zero. Any
                // answer but Abort or Retry ends the loop, and the seek below skips what is left
                // of the entry.
                ItemExceptionAction exceptionAction = eventsSession.OnException( e );
                if( exceptionAction == ItemExceptionAction.Abort )
                  throw;

                retry = ( exceptionAction == ItemExceptionAction.Retry );
                continue;
              }
              finally
              {
                realHandler.ReleaseReference();
              }
            }
            while( retry );

            // The entry spans DataBlockCount whole blocks, and the part not yet read is skipped.
            // If BlockSize is 512, a 1000-byte entry with 2 blocks has 1000 bytes copied and 24
            // skipped; the same entry filtered out skips all 1024.
            long nPaddingByte = ( long ) TarStorageHandler.BlockSize * ( long ) tarItem.DataBlockCount - totalDataCopied;

            if ( nPaddingByte > 0 ) 
              source.Seek( nPaddingByte, SeekOrigin.Current );
        }

        /// <summary>
        /// Accepts only relative paths: null, a leading slash or backslash, a ':' as second
        /// character, or any '..' segment between either separator fails. So 'docs/a.txt' passes,
        /// while '/etc', 'C:x' and 'a/../b' do not.
        /// </summary>
        private static bool IsPathInsideFolder( string path )
        {
            if( path == null )
              return false;

            if( path.Length > 0 && ( path[ 0 ] == '/' || path[ 0 ] == '\\' ) )
              return false;

            if( path.Length > 1 && path[ 1 ] == ':' )
              return false;

            foreach( string part in path.Split( '/', '\\' ) )
            {
              if( part == ".." )
                return false;
            }

            return true;
        }
    }
}
