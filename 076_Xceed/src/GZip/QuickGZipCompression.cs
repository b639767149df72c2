/*
 * Supplies the QuickGZip item conversion for AbstractQuickAction: a GZippedFile becomes a
 * QuickGZipItem, and any other item yields null.
 */
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;

namespace Xceed.GZip
{
  internal class QuickGZipCompression : AbstractQuickAction
  {
    protected override AbstractQuickActionItem OnGetFolderContentItemFound(FileSystemItem aFileSystemItem)
    {
      AbstractQuickActionItem item = null;

      if (aFileSystemItem is GZippedFile)
        item = new QuickGZipItem((GZippedFile)aFileSystemItem);

      return item;
    }
  }
}
