/*
 * Keeps a filtered mirror of one or more source collections. It first copies every accepted item
 * of each source that is an IList, then follows the sources' CollectionChanged events. Each change
 * is replayed on the WPF application dispatcher by editing Items directly and raising this
 * collection's own events. A Reset from any source rebuilds the mirror through ReloadMaster. Add,
 * Insert, Remove and Move calls made on the collection from outside are ignored.
 */
namespace Priletra.text.common.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    public class ObservableCollectionSlave<T> : ObservableCollection<T>
    {
        /// <summary>
        /// These are the sources being mirrored; ReloadMaster reads only those that also implement
        /// IList.
        /// </summary>
        IEnumerable<INotifyCollectionChanged> Master;
        Func<T, bool> Filter;
        
        public ObservableCollectionSlave(INotifyCollectionChanged master, Func<T, bool> filter = null)
        {
            this.Master = new[] { master };
            this.Filter = filter;
            if(filter == null) this.Filter = DefaultFilter;
            ReloadMaster();
            master.CollectionChanged += MasterCollectionChanged;
        }

        public ObservableCollectionSlave(IEnumerable<INotifyCollectionChanged> masters, Func<T, bool> filter = null)
        {
            this.Master = masters;
            this.Filter = filter;
            if (filter == null) Filter = DefaultFilter;
            ReloadMaster();
            foreach (var col in masters)
                col.CollectionChanged += MasterCollectionChanged;
        }

        bool DefaultFilter(T item)
        {
            return true;
        }

        /// <summary>
        /// Queues three dispatcher actions, each acting only on its own kind of change. The
        /// dispatcher runs same-priority work in queue order, so for a Replace the old items are
        /// removed before the new ones are added. A Reset is handled at once on the calling thread.
        /// </summary>
        void MasterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // SmartCollection.FireChanged reports edited items as Move events, so a Move
                // re-checks the filter: an item that is now rejected is removed, and an item that
                // is newly accepted is appended.
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    foreach (T item in e.NewItems)
                    {
                        if (Items.Contains(item))
                        {
                            if (!Filter(item))
                            {
                                var index = Items.IndexOf(item);
                                Items.Remove(item);
                                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
                            }
                        }
                        else if (Filter(item))
                        {
                            Items.Add(item);
                            // New items are appended rather than placed at their source position,
                            // so the order follows arrival and not the source.
                            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new T[] { item }));
                        }
                    }
                }
            }));
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
                {
                    // Removed items leave the mirror whatever the filter says.
                    foreach (T item in e.OldItems)
                    {
                        if (Items.Contains(item))
                        {
                            var index = Items.IndexOf(item);
                            Items.Remove(item);
                            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
                        }
                    }
                    // Editing Items directly bypasses ObservableCollection's own notifications, so
                    // Count and Item[] are announced here for bindings.
                    OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                }
            }));
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
                {
                    foreach (T item in e.NewItems)
                    {
                        if (Items.Contains(item))
                        {
                            if (!Filter(item))
                            {
                                var index = Items.IndexOf(item);
                                Items.Remove(item);
                                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
                            }
                        }
                        else if (Filter(item))
                        {
                            Items.Add(item);
                            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new T[] { item }));
                        }
                    }
                    OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                }
            }));
            // A Reset carries no item lists, so the whole mirror is recomputed from the sources.
            if (e.Action == NotifyCollectionChangedAction.Reset)
                ReloadMaster();
        }

        /// <summary>
        /// Empty overrides make outside Add, Insert, Remove and Move calls do nothing; this class
        /// edits Items directly instead.
        /// </summary>
        protected override void RemoveItem(int index) { }

        protected override void InsertItem(int index, T item) { }

        protected override void MoveItem(int oldIndex, int newIndex) { }

        /// <summary>
        /// Works in two passes under a lock on Items. The first pass drops every item the filter
        /// now rejects or that no IList source contains; the second appends each accepted source
        /// item not yet present. If either pass changed something, Count, Item[] and a Reset are
        /// raised later on the dispatcher; otherwise no event is raised. Example: mirror {a,b},
        /// source {b,c}, accept-all filter, so a is removed and c appended, giving {b,c}.
        /// </summary>
        public void ReloadMaster()
        {
            var NoChanges = true;
            var castedMasters = new List<IList>();
            foreach(var obj in Master.OfType<IList>())
                castedMasters.Add(obj);

            lock (Items)
            {
                // ToList takes a copy, so removing from Items inside ForEach does not disturb the
                // enumeration.
                Items.ToList().ForEach((_item) =>
                {
                    if (!Filter(_item) || castedMasters?.Any((obj) => obj.Contains(_item)) != true)
                    {
                        Items.Remove(_item);
                        NoChanges = false;
                    }
                });

                foreach (var master in castedMasters.ToArray())
                    foreach (var item in master.OfType<T>().ToArray())
                        if (Filter(item) && !Items.Contains(item))
                        {
                            Items.Add(item);
                            NoChanges = false;
                        }
            }
            if (NoChanges)
                return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }));
        }

        /// <summary>
        /// Casts every source to ObservableCollection&lt;T&gt;; a source of any other type makes
        /// building the array throw InvalidCastException.
        /// </summary>
        public IEnumerable<ObservableCollection<T>> GetMaster()
        {
            return Master.Cast<ObservableCollection<T>>().ToArray();
        }
    }
}
