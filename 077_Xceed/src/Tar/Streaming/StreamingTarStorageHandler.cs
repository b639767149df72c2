/*
 * Holds the extraction settings for the length of one Refresh call, so the storage's per-entry
 * handling can read them through the properties. Refresh stores the destination, the overwrite
 * flag and the filters, then runs the base refresh. CreateStorage makes that refresh read through
 * StreamingTarStorage.
 */
using Xceed.FileSystem;
using Xceed.Utils.Storage;

namespace Xceed.Tar.Streaming
{
    internal class StreamingTarStorageHandler : TarStorageHandler
    {
        public StreamingTarStorageHandler( FileSystemEventsSession session, AbstractFile tarFile )
            : base( session, tarFile )
        {
        }

        public void Refresh( FileSystemEventsSession session, AbstractFolder destinationFolder, bool replaceExistingFiles, Filter[] filters )
        {
            m_destinationFolder = destinationFolder;
            m_replaceExistingFiles = replaceExistingFiles;
            m_filters = filters;

            this.Refresh( session, true );

            // Once the call returns, the properties read null, false and null again until the next
            // Refresh.
            m_destinationFolder = null;
            m_replaceExistingFiles = false;
            m_filters = null;
        }

        // Methods
        protected override Storage CreateStorage( AbstractFile file )
        {
            return new StreamingTarStorage( this, file );
        }

        //////////////////////////////////////////////////////////////////////
        public AbstractFolder DestinationFolder
        {
            get
            {
                return m_destinationFolder;
            }
        }
        //////////////////////////////////////////////////////////////////////
        public bool ReplaceExistingFiles
        {
            get
            {
                return m_replaceExistingFiles;
            }
        }
        //////////////////////////////////////////////////////////////////////
        public Filter[] Filters
        {
            get
            {
                return m_filters;
            }
        }
        // Fields
        private AbstractFolder m_destinationFolder;
        private bool m_replaceExistingFiles;
        private Filter[] m_filters;
    }
}
