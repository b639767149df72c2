/*
 * Wraps a remote FTP file as a quick-action item. The base constructor receives the file first,
 * and only then is null rejected.
 */
using System;
using Xceed.FileSystem.Quick;
using Xceed.Utils.Diagnostics;

namespace Xceed.Ftp
{
    public class QuickFtpItem : AbstractQuickActionItem
    {
        internal QuickFtpItem( FtpFile ftpFile )
            : base( ftpFile )
        {
            if( ftpFile == null )
                throw new ArgumentNullException( "ftpFile" );
        }
    }
}
