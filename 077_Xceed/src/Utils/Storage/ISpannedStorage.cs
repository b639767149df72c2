using System.IO;
using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
  internal interface ISpannedStorage
  {
    // The storage's file.
    AbstractFile StorageFile
    {
      get;
    }

    // The split size of this Storage.
    ulong SplitSize
    {
      get;
    }

    // Indicates if this Storage can be spanned on several disks.
    bool AllowSpanning
    {
      get;
    }

    // The current disk number.
    uint CurrentDiskNumber
    {
      get;
    }

    // Is current disk the last one?
    bool IsOnLastDisk
    {
      get;
    }

    /// <summary>
    /// Whether CurrentDiskNumber is known, paired with HaveLastDiskNumber for the last disk.
    /// </summary>
    bool HaveCurrentDiskNumber
    {
      get;
    }

    // The last disk number.
    uint LastDiskNumber
    {
      get;
    }

    // Do we know the last disk number?
    bool HaveLastDiskNumber
    {
      get;
    }

    // Change to a given disk/volume.
    void ChangeDisk( FileSystemEventsSession session, uint diskNumber, DiskRequiredReason reason );

    /// <summary>
    /// Both the disk number and the storage file are passed by ref, so an implementation may
    /// replace either.
    /// </summary>
    void DoChangeDisk( FileSystemEventsSession session, ref uint diskNumber, DiskRequiredReason reason, ref AbstractFile storageFile );

    Stream OpenStorageFileForWriting();
    Stream OpenStorageFileForReading();
  }
}
