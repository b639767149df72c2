/*
 * Signals a tar file whose internal structure cannot be read. The single-argument constructor
 * supplies a default message about corruption or a non-tar file, and all three constructors pass
 * the message, and the file when given, to TarException.
 */
using Xceed.FileSystem;

namespace Xceed.Tar
{
	public class InvalidTarStructureException : TarException
	{
		#region CONSTRUCTORS
		public InvalidTarStructureException( AbstractFile tarFile )
			: this( InvalidTarStructureException.DefaultMessage, tarFile )
		{
		}

		public InvalidTarStructureException( string message, AbstractFile tarFile )
			: base( message, tarFile )
		{
		}

		internal InvalidTarStructureException( string message )
			: base( message )
		{
		}
		#endregion

		#region PRIVATE CONSTANTS
		private const string DefaultMessage = "The internal structure of the tar file is invalid. "
			+ "The file may be corrupted, or it may not be a tar file.";
		#endregion
	}
}
