/*
 * An observable collection that refuses duplicates and clears item by item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Priletra.life.data
{
    // https://docs.microsoft.com/en-us/dotnet/api/system.collections.objectmodel.observablecollection-1?view=netframework-4.8
    public class TrackableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Removes items one at a time, so each raises its own removal notification instead of a
        /// reset. The copy keeps the loop valid while the collection shrinks.
        /// </summary>
        protected override void ClearItems()
        {
            new List<T>(this).ForEach(t => Remove(t));
        }

        /// <summary>
        /// Skips an item already present by default equality, so Add and Insert never create
        /// duplicates.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (Contains(item))
            {
                return;
            }

            base.InsertItem(index, item);
        }
    }
}
