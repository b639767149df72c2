/*
 * Contract for a pass-through, transient stream over storage that may span several disks. It
 * exposes its events session, its storage and its current disk number, and it can change disks,
 * lock, control breaks with AllowBreak, and write with WriteNoBreak.
 */
using System.IO;
using System.Security;
using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
  internal interface ISpannedStream : IPassThroughStream, ITransientStream
  {
    FileSystemEventsSession Session { get; }
    ISpannedStorage Storage { get; }

    bool AllowBreak { get; set; }
    void WriteNoBreak( Stream outerStream, byte[] buffer, int offset, int count );
    void Lock( long lockCount );
    uint DiskNumber { get; }
    void ChangeDisk( uint diskNumber, DiskRequiredReason reason );
  }
}
