/*
 * Builds the APPE command that appends local data to a remote file. The local side comes from the
 * base store command: an existing file object, a path, a readable stream, or no source at all.
 * This class adds only the remote name, and every public constructor rejects that name when it is
 * null or empty.
 */
using System;
using System.IO;
using Xceed.FileSystem;

namespace Xceed.Ftp.Engine
{
    internal class AppendFileFtpCommand : BaseStoreFileFtpCommand
    {
        private string m_remoteFilename = string.Empty;

        public AppendFileFtpCommand( AbstractFile localFile, string remoteFilename )
            : base( localFile )
        {
            if( remoteFilename == null )
                throw new ArgumentNullException( "remoteFilename" );
            if( remoteFilename.Length == 0 )
                throw new ArgumentException( "The remote filename cannot be empty.", "remoteFilename" );

            m_remoteFilename = remoteFilename;
        }

        public AppendFileFtpCommand( string localFilename, string remoteFilename )
            : base( localFilename )
        {
            if( remoteFilename == null )
                throw new ArgumentNullException( "remoteFilename" );
            if( remoteFilename.Length == 0 )
                throw new ArgumentException( "The remote filename cannot be empty.", "remoteFilename" );

            m_remoteFilename = remoteFilename;
        }

        public AppendFileFtpCommand( Stream source, string remoteFilename )
            : base( source )
        {
            if( remoteFilename == null )
                throw new ArgumentNullException( "remoteFilename" );
            if( remoteFilename.Length == 0 )
                throw new ArgumentException( "The remote filename cannot be empty.", "remoteFilename" );

            m_remoteFilename = remoteFilename;
        }

        /// <summary>
        /// Without a local source the base keeps no file, so its ProcessData returns false and
        /// sends no data.
        /// </summary>
        public AppendFileFtpCommand( string remoteFilename )
        {
            if( remoteFilename == null )
                throw new ArgumentNullException( "remoteFilename" );
            if( remoteFilename.Length == 0 )
                throw new ArgumentException( "The remote filename cannot be empty.", "remoteFilename" );

            m_remoteFilename = remoteFilename;
        }

        protected AppendFileFtpCommand( AppendFileFtpCommand template )
            : base( template )
        {
            m_remoteFilename = template.m_remoteFilename;
        }

        /// <summary>
        /// Overrides the base default of an empty string so callers can read the target name.
        /// </summary>
        public override string RemoteFilename
        {
            get
            {
                return m_remoteFilename;
            }
        }

        public override BaseFtpCommand GetCopy()
        {
            return new AppendFileFtpCommand( this );
        }

        public override string ToString()
        {
            // For example, "log.txt" gives "APPE log.txt".
            return "APPE " + m_remoteFilename;
        }
    }
}
