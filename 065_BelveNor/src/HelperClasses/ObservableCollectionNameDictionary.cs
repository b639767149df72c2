/*
 * An observable collection of named ribbon and bar elements that also keeps a name-to-item
 * dictionary for lookup by key. Inserting an item whose name is already registered to a ribbon
 * container merges the old container's contents into the new one and replaces it in place. Unnamed
 * items are added at once and resolved later on the dispatcher by CheckDictionary, which names bar
 * items, drops items that stay unnamed and merges duplicates. Only insertion is overridden, so
 * entries of removed items stay in the dictionary and are recognized as stale through Contains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace BelveNor.HelperClasses
{
    /// <summary>Eine Collection, die die Objekte anhand ihres Namens in einem Dictionary verwaltet.</summary>
    internal class ObservableCollectionNameDictionary<T> : ObservableCollection<T>
    {
        private readonly Dictionary<string, T> ItemsDict = [];

        /// <summary>
        /// Set by each unnamed insert and cleared by the first queued CheckDictionary run, so
        /// several queued callbacks do the work only once.
        /// </summary>
        private bool NeedsCheck = false;
        /// <summary>
        /// Static counters shared by all instances, so generated names stay unique across
        /// collections.
        /// </summary>
        private static int _BarItemNr = 0;
        private static int _SeperatorNr = 0;

        protected override void InsertItem(int index, T item)
        {
            string? key = GetKey(item);
            if (string.IsNullOrWhiteSpace(key))
            {
                base.InsertItem(index, item);
                NeedsCheck = true;
                // Loaded priority runs the check after pending data binding and render work.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(CheckDictionary), System.Windows.Threading.DispatcherPriority.Loaded);
                return;
            }
            if (ItemsDict.TryGetValue(key, out var stale) && !Contains(stale)) ItemsDict.Remove(key);
            if (ItemsDict.ContainsKey(key))
            {
                // The new container receives the old one's items at its front and takes over the
                // old one's slot; the requested index is ignored and Count does not grow. A
                // duplicate of any other type reaches Add below, which throws.
                if (item is Services.RibbonManager.RibbonContainerBase neu) // Wenn eine neue Gruppe im Ribbon erkannt wird, werden die Inhalte aus dem alten eingefügt
                {
                    T old = ItemsDict[key];
                    int innerIndex = IndexOf(old);
                    int i = 0;
                    foreach (object cur in (old as Services.RibbonManager.RibbonContainerBase)!.GetItems())
                        neu.InsertObject(i++, cur);
                    ItemsDict[key] = item;
                    SetItem(innerIndex, item);
                    return;
                }
            }
            ItemsDict.Add(key, item);
            base.InsertItem(index, item);
        }

        private static string? GetKey(T item)
        {
            // An item that is neither a FrameworkContentElement nor a RibbonContainerBase throws
            // here, before it is inserted.
            if (item is System.Windows.FrameworkContentElement fce) return fce.Name;
            else if (item is Services.RibbonManager.RibbonContainerBase rcb) return rcb.Name;
            else throw new Exception("Falscher Type für das ObservableCollectionNameDictionary");
        }
        private void CheckDictionary()
        {
            if(NeedsCheck)
            {
                NeedsCheck = false;
                // Iterates a snapshot because the loop removes and replaces items.
                foreach(var item in this.ToArray())
                {
                    string? key = GetKey(item);
                    if(string.IsNullOrWhiteSpace(key))
                    {
                        if (item is DevExpress.Xpf.Bars.BarItemSeparator separator)
                            key = separator.Name = $"Separator_{Interlocked.Increment(ref _SeperatorNr)}";
                        else if (item is DevExpress.Xpf.Bars.BarItem bi)
                            key = bi.Name = $"BarItem_{Interlocked.Increment(ref _BarItemNr)}";
                    }
                    if (string.IsNullOrWhiteSpace(key)) Remove(item);
                    else if (!ItemsDict.TryGetValue(key, out var stale) || !Contains(stale)) ItemsDict[key] = item;
                    else if(!item.Equals(ItemsDict[key]))
                    {
                        var neu = ItemsDict[key];
                        var innerIndex = IndexOf(neu);
                        // A list item receives the registered item's entries at its front, is
                        // removed from its own position and then takes the registered item's slot.
                        if(item is System.Collections.IList list) // Wenn eine neue Gruppe im Ribbon erkannt wird, werden die Inhalte aus dem alten eingefügt
                        {
                            int i = 0;
                            foreach (var cur in (System.Collections.IList) neu)
                                list.Insert(i++, cur);
                            ItemsDict[key] = (T)(object) list;
                            Remove(item);
                            this[IndexOf(neu)] = item;
                        }
                        else if(Remove(item))
                        {
                            ItemsDict[key] = item;
                            this[IndexOf(neu)] = item;
                        }
                    }
                }
            }
        }

        /// <summary>Gibt das Element anhand des Schlüssels zurück</summary>
        public T this[string key] { get => ItemsDict[key]; set => ItemsDict[key] = value; }
        /// <summary>Prüft ob ein Element mit dem Schlüssel vorhanden ist</summary>
        public bool ContainsKey(string key) => ItemsDict.ContainsKey(key);
    }
}
