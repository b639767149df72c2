/*
 * Observable collection that keeps its items ordered by a caller-supplied sort function. After
 * every Add or Replace notification it re-sorts in place with Move calls. Move notifications do
 * not trigger another sort.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;

namespace Raldero.Infrastructure.Collections;

/// <summary>
/// Collection that sorts the items automatically using a sort function which orders the items. 
/// </summary>
public class AdvancedObservableCollection<T> : ObservableCollection<T>
{
    /// <summary>
    /// May be null, in which case items keep their insertion order.
    /// </summary>
    private readonly Func<IEnumerable<T>, IEnumerable<T>> SortFunction;
        
    public AdvancedObservableCollection(Func<IEnumerable<T>, IEnumerable<T>> sortFunction)
    {
        this.SortFunction = sortFunction;
    }

    /// <summary>
    /// The initial items are passed through the sort function before the base collection copies
    /// them.
    /// </summary>
    public AdvancedObservableCollection(Func<IEnumerable<T>, IEnumerable<T>> sortFunction, IEnumerable<T> items)
        : base(sortFunction != null ? sortFunction(items) : items)
    {
        this.SortFunction = sortFunction;
    }

    public void ApplySort()
    {
        if (SortFunction == null) return;

        // ToArray takes a snapshot, because the Move calls below change the collection while the
        // loop runs.
        var sortedItems = SortFunction(this.Items).ToArray();
        // The sort function must return exactly the current items; otherwise the search below runs
        // past the end. For [3,1,2] sorted ascending, this moves 1 to index 0, giving [1,3,2],
        // then 2 to index 1, giving [1,2,3].
        for (var newIndex = 0; newIndex < sortedItems.Length; newIndex++)
        {
            var item = sortedItems[newIndex];
            // Positions before newIndex are already placed, so search from newIndex onward.
            var oldIndex = newIndex;
            while (!EqualityComparer<T>.Default.Equals(this[oldIndex], item)) oldIndex++;
            if (oldIndex != newIndex)
            {
                Move(oldIndex, newIndex);
            }
        }
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnCollectionChanged(e);
        // Only these actions re-sort, so the Move notifications raised by ApplySort do not call it
        // again.
        if (e.Action is NotifyCollectionChangedAction.Add or NotifyCollectionChangedAction.Replace)
        {
            ApplySort();
        }
    }
}
