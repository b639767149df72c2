using System.Collections.ObjectModel;

namespace Raldero.Infrastructure.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Puts an item that was edited in place back at its own index, so that bound views get a
        /// Replace notification and show its new values. An item not in the list is left out.
        /// </summary>
        public static void RefreshItem<T>(this ObservableCollection<T> list, T item)
        {
            int index = list.IndexOf(item);
            if (index >= 0) list[index] = item;
        }
    }
}
