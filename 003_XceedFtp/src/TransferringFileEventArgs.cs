/*
 * Carries the local and remote names of a file transfer to event handlers. Both names are fixed at
 * construction and exposed read-only.
 */
using System;

namespace Xceed.Ftp
{
    public class TransferringFileEventArgs : EventArgs
    {
        private string m_localFilename = string.Empty;
        private string m_remoteFilename = string.Empty;

        internal TransferringFileEventArgs( string localFilename, string remoteFilename )
        {
            // Null names are rejected, but empty names are accepted.
            if( localFilename == null )
                throw new ArgumentNullException( "localFilename" );
            if( remoteFilename == null )
                throw new ArgumentNullException( "remoteFilename" );

            m_localFilename = localFilename;
            m_remoteFilename = remoteFilename;
        }

        public string LocalFilename
        {
            get
            {
                return m_localFilename;
            }
        }

        public string RemoteFilename
        {
            get
            {
                return m_remoteFilename;
            }
        }
    }
}
