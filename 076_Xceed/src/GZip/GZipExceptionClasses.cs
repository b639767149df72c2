/*
 * Base exception for gzip errors, plus the exception raised when a gzip file's structure cannot be
 * read. GZipException routes every constructor to the four-argument base and adds the host file's
 * full name to Message when the item has a host file. InvalidGZipStructureException supplies a
 * default message and records the gzip file as the item.
 */
using System;
using Xceed.Utils.Environment;
using Xceed.FileSystem;

namespace Xceed.GZip
{
  public abstract class GZipException : FileSystemException
  {
    public GZipException( string message )
      : this( message, null, null )
    {
    }

    public GZipException( string message, Exception inner )
      : this( message, null, inner )
    {
    }

    public GZipException( string message, FileSystemItem item )
      : this( message, item, null )
    {
    }

    public GZipException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }

    public override string Message
    {
      get
      {
        // When there is no item or no host file, the base message is returned unchanged.
        string message = base.Message;
        // Add the name of the gzip file, if any.
        if( ( base.Item != null ) && ( base.Item.HostFile != null ) )
        {
          try
          {
            return message + XceedEnvironment.NewLine + "GZip file: " + base.Item.HostFile.FullName;
          }
          catch { } // Exception thrown if the item was already deleted.
        }
        return message;
      }
    }
  }

  public class InvalidGZipStructureException : GZipException
  {
    private const string DefaultMessage
      = "The internal structure of the gzip file is invalid. The file may be corrupted, or it may not be a gzip file.";

    public InvalidGZipStructureException( AbstractFile gzipFile )
      : this( DefaultMessage, gzipFile )
    {
    }

    public InvalidGZipStructureException( string message, AbstractFile gzipFile )
      : base( message, gzipFile )
    {
    }

    /// <summary>
    /// The item is left null here, so Message has no gzip-file line.
    /// </summary>
    internal InvalidGZipStructureException( string message )
      : base( message )
    {
    }
  }
}
