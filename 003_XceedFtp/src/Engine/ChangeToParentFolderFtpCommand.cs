/*
 * Builds the CDUP command, which takes no argument and moves the server's working folder up one
 * level; it holds no state beyond what the base command copies.
 */
namespace Xceed.Ftp.Engine
{
    internal class ChangeToParentFolderFtpCommand : FtpCommand
    {
        public ChangeToParentFolderFtpCommand()
        { }

        protected ChangeToParentFolderFtpCommand( ChangeToParentFolderFtpCommand template )
            : base( template )
        { }

        public override BaseFtpCommand GetCopy()
        {
            return new ChangeToParentFolderFtpCommand( this );
        }

        public override string ToString()
        {
            return "CDUP";
        }
    }
}
