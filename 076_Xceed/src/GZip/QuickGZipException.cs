/*
 * Exception for quick gzip operations that carries only a message and an optional inner exception,
 * and derives from ApplicationException, not FileSystemException.
 */
using System;
using Xceed.Utils.Environment;
using Xceed.FileSystem;

namespace Xceed.GZip
{
  public class QuickGZipException : ApplicationException
  {
    public QuickGZipException( string message )
      : base( message )
    {
    }

    public QuickGZipException( string message, Exception inner )
      : base( message, inner )
    {
    }
  }

}
