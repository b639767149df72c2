/*
 * Public entry point that extracts a tar file into a folder in a single pass. It verifies the
 * license and turns the params filters into Filter objects. It then builds an events session and a
 * storage handler bound to the tar file. The handler's Refresh does the extraction while the
 * destination folder is held in an AutoBatchUpdate scope.
 */
using System;
using Xceed.FileSystem;
using Xceed.Tar;
using Xceed.Tar.Streaming;
using Xceed.Utils.Streams;

namespace Xceed.Tar.Streaming
{
  public static class StreamingTar
  {
    public static void Untar( AbstractFile tarFile,
                              AbstractFolder destinationFolder,
                              bool replaceExistingFiles,
                              params Object[] filters )
    {
      // Passes the empty events object and null userData, so callers supply only the paths, the
      // overwrite flag and the filters.
      Untar( FileSystemEvents.Empty, null, tarFile, destinationFolder, replaceExistingFiles, filters );
    }

    public static void Untar( FileSystemEvents events,
                              Object userData,
                              AbstractFile tarFile,
                              AbstractFolder destinationFolder,
                              bool replaceExistingFiles,
                              params Object[] filters )
    {
      Licenser.VerifyLicense( FeatureID.QuickTar );

      Filter[] actualFilters = Filter.GetFiltersFromParams( filters );

      StreamingTarEventsSession eventsSession = new StreamingTarEventsSession( events, tarFile, userData );
      StreamingTarStorageHandler storageHandler = new StreamingTarStorageHandler( eventsSession, tarFile );

      using( new AutoBatchUpdate( destinationFolder ) )
      {
        storageHandler.Refresh( eventsSession, destinationFolder, replaceExistingFiles, actualFilters );
      }
    }
  }
}
