using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Streams;
using Xceed.Utils.Storage;
using Xceed.Utils.StringResources;

namespace Xceed.Utils.Storage
{
  /// <summary>
  /// Stream spread over the disks of one storage, exposing its inner stream and its transient flag.
  /// </summary>
  internal interface ISpannedStream : IPassThroughStream, ITransientStream
  {
    // The session attached to this spanned stream.
    FileSystemEventsSession Session
    {
      get;
    }

    // The storage containing this spanned stream.
    ISpannedStorage Storage
    {
      get;
    }

    // Indicates if this stream can or not break the data it writes on several disks.
    bool AllowBreak
    {
      get;
      set;
    }

    void WriteNoBreak( Stream outerStream, byte[] buffer, int offset, int count );

    // Locks the stream on the disk to prevent it from being changed until it is unlocked.
    void Lock( long lockCount );

    // The currently selected disk for this stream.
    uint DiskNumber
    {
      get;
    }

    // Change to a specified disk/volume.
    void ChangeDisk( uint diskNumber, DiskRequiredReason reason );
  }
}
