using System.IO;
using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
  /// <summary>
  /// Storage that may span several disks; each open call returns a new stream.
  /// </summary>
  internal interface ISpannedStorage
  {
    AbstractFile StorageFile { get; }
    /// <summary>
    /// Unsigned, so a split size can never be negative.
    /// </summary>
    ulong SplitSize { get; }
    bool AllowSpanning { get; }

    uint CurrentDiskNumber { get; }
    bool IsOnLastDisk { get; }
    bool HaveCurrentDiskNumber { get; }
    uint LastDiskNumber { get; }
    bool HaveLastDiskNumber { get; }

    void ChangeDisk(FileSystemEventsSession session, uint diskNumber, DiskRequiredReason reason);
    /// <summary>
    /// Both the disk number and the storage file may be replaced, so both are passed by ref.
    /// </summary>
    void DoChangeDisk(FileSystemEventsSession session, ref uint diskNumber, DiskRequiredReason reason, ref AbstractFile storageFile);
    /// <summary>
    /// Opens a new <see cref="Stream"/> object representing the <see cref="Storage.StorageFile"/> storage media file.
    /// Call this method when updating the storage.
    /// </summary>
    /// <returns>The <see cref="Stream"/> object representing the <see cref="Storage.StorageFile"/> storage media file.</returns>
    Stream OpenStorageFileForWriting();
    /// <summary>
    /// Opens	a new <see cref="Stream"/> object representing the <see cref="Storage.StorageFile"/> storage media file.
    /// Call this method when reading the storage.
    /// </summary>
    /// <returns>The <see cref="Stream"/> object representing the <see cref="Storage.StorageFile"/> storage media file.</returns>
    Stream OpenStorageFileForReading();
  }
}
