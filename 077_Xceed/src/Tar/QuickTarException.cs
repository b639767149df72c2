/*
 * Exception thrown by QuickTar operations; it wraps file system errors as its inner exception.
 */
using System;

namespace Xceed.Tar
{
	public class QuickTarException : ApplicationException
	{
		#region CONSTRUCTORS
		public QuickTarException( string message )
			: base( message )
		{
		}

		public QuickTarException( string message, Exception inner )
			: base( message, inner )
		{
		}
		#endregion
	}
}
