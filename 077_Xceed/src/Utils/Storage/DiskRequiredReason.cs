/*
 * Reasons passed with a request to change to another disk.
 */
namespace Xceed.Utils.Storage
{
  internal enum DiskRequiredReason
  {
    Reading,
    Updating,
    DiskFull,
    SplitSizeReached,
    Deleting,
    MovingExistingItems,
    Renaming
  }
}
