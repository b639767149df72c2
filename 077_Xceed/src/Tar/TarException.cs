/*
 * Base exception for tar errors. The constructors chain to the four-argument form, passing null
 * for any missing item or inner exception. Message adds the host tar file's full name when one is
 * known.
 */
using System;
using Xceed.FileSystem;

namespace Xceed.Tar
{
	public class TarException : FileSystemException
	{
		#region CONSTRUCTORS
		public TarException( string message )
			: this( message, ( FileSystemItem )null, ( Exception )null )
		{
		}

		public TarException( string message, Exception inner )
			: this( message, ( FileSystemItem )null, inner )
		{
		}

		public TarException( string message, FileSystemItem item )
			: this( message, item, ( Exception )null )
		{
		}

		public TarException( string message, FileSystemItem item, Exception inner )
			: base( message, item, inner )
		{
		}
		#endregion

		#region PROPERTIES
		public override string Message
		{
			get
			{
				string message = base.Message;

				// Adds a new line and "Tar file: " followed by the host file name; if building
				// that text throws, the plain base message is returned.
				if( base.Item != null && base.Item.HostFile != null )
				{
					try
					{
						return message + Xceed.Utils.Environment.XceedEnvironment.NewLine + "Tar file: " + base.Item.HostFile.FullName;
					}
					catch
					{
						// Fall back to the base message.
					}
				}

				return message;
			}
		}
		#endregion
	}
}
