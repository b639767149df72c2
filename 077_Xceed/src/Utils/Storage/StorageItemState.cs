/*
 * Four states for a storage item; the default value is UpToDate.
 */
namespace Xceed.Utils.Storage
{
  internal enum StorageItemState
  {
    UpToDate,
    NeedUpdate,
    Discarded,
    Unassigned
  }
}
