/*
 * Renames a remote file by running a rename-from command and then a rename-to command as one
 * sequence; both are required, and copies are made through the base class.
 */
using System;
using Xceed;
using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class RenameFileFtpCommandSequence : FtpCommandSequence
	{
		public RenameFileFtpCommandSequence( RenameFromFtpCommand fromCommand,
			RenameToFtpCommand toCommand )
			: base( new BaseFtpCommand[] { fromCommand, toCommand } )
		{
			if ( fromCommand == null )
				throw new ArgumentNullException( "fromCommand" );
			if ( toCommand == null )
				throw new ArgumentNullException( "toCommand" );
		}

		protected RenameFileFtpCommandSequence( RenameFileFtpCommandSequence template )
			: base( template )
		{
		}

		public override BaseFtpCommand GetCopy()
		{
			return new RenameFileFtpCommandSequence(this);
		}
	}
}
