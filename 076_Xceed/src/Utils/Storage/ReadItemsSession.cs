/*
 * Holds the key-to-item map passed along to each item's read calls.
 */
using System.Collections.Generic;

namespace Xceed.Utils.Storage
{
  internal class ReadItemsSession
  {
    public IDictionary<StorageKey, StorageItem> Items;

    public ReadItemsSession()
    {
    }
  }
}
