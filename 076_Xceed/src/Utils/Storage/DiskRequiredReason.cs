/*
 * Reasons given when a disk change is requested, numbered 0 through 6.
 */
namespace Xceed.Utils.Storage
{
  internal enum DiskRequiredReason
  {
    Reading = 0,
    Updating = 1,
    DiskFull = 2,
    SplitSizeReached = 3,
    Deleting = 4,
    MovingExistingItems = 5,
    Renaming = 6,
  }
}
