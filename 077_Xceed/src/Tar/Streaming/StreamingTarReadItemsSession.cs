/*
 * Per-read state that StreamingTarStorage creates when reading starts and casts back for each
 * entry in OnItemRead. It carries the events session and the handler that holds the destination,
 * the overwrite flag and the filters.
 */
using System.IO;
using Xceed.FileSystem;
using Xceed.Tar;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Tar.Streaming
{
    internal class StreamingTarReadItemsSession : ReadItemsSession
    {
        //////////////////////////////////////////////////////////////////////
        //Constructor for the class
        public StreamingTarReadItemsSession(StreamingTarEventsSession eventsSession, StreamingTarStorageHandler handler)
        {
            EventsSession = eventsSession;
            Handler = handler;

            // The platform separator is what OnItemRead uses to trim a leading separator and to
            // detect folder entries.
            DirectorySeparator = Path.DirectorySeparatorChar.ToString();
        }

        // Fields
        //////////////////////////////////////////////////////////////////////
        public StreamingTarEventsSession EventsSession;
        //////////////////////////////////////////////////////////////////////
        public StreamingTarStorageHandler Handler;
        //////////////////////////////////////////////////////////////////////
        public string DirectorySeparator;
    }
}
