using System.Collections.Generic;

namespace BelveNor.EmawSim;

/// <summary>Adds several items to a collection (ObservableCollection included) one after the other.</summary>
internal static class CollectionHelper
{
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
            collection.Add(item);
    }
}
