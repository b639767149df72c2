/*
 * Builds the CWD command that changes the server's working folder. It holds the folder name and a
 * link flag; the flag is stored and copied but is not part of the command text.
 */
using System;

namespace Xceed.Ftp.Engine
{
    internal class ChangeFolderFtpCommand : FtpCommand
    {
        private bool m_link;
        private string m_folder = string.Empty;

        public ChangeFolderFtpCommand( string folder )
        {
            // Only null is rejected; an empty folder gives "CWD " with no argument.
            if( folder == null )
                throw new ArgumentNullException( "folder" );
            m_folder = folder;
        }

        public ChangeFolderFtpCommand( string folder, bool link )
            : this( folder )
        {
            m_link = link;
        }

        protected ChangeFolderFtpCommand( ChangeFolderFtpCommand template )
            : base( template )
        {
            m_folder = template.m_folder;
            m_link = template.m_link;
        }

        public string Folder
        {
            get
            {
                return m_folder;
            }
        }

        public bool Link
        {
            get
            {
                return m_link;
            }
        }

        public override BaseFtpCommand GetCopy()
        {
            return new ChangeFolderFtpCommand( this );
        }

        public override string ToString()
        {
            // For example, "/pub" gives "CWD /pub".
            return "CWD " + m_folder;
        }
    }
}
