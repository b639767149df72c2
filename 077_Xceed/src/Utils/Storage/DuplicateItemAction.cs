/*
 * Three possible answers when an item already exists at a target.
 */
namespace Xceed.Utils.Storage
{
  internal enum DuplicateItemAction
  {
    Replace,
    Rename,
    Skip
  }
}
