/*
 * States of a stored item: up to date, needing an update, discarded or unassigned.
 */
namespace Xceed.Utils.Storage
{
  internal enum StorageItemState
  {
    UpToDate = 0,
    NeedUpdate = 1,
    Discarded = 2,
    Unassigned = 3
  }
}
