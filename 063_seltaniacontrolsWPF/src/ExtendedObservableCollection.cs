/*
 * Keeps a list without duplicates that several threads may change, and batches its change notices
 * for data binding. Each write locks internList and updates it along with the outerList copy, or
 * rebuilds that copy, and then hands an event to OnCollectionChanged. Reads such as Count,
 * Contains, IndexOf and enumeration go to outerList. OnCollectionChanged merges each pending event
 * into one ChangeObject and restarts a DelayedSubProcess. That callback takes the merged event,
 * raises CollectionChanged, and then raises PropertyChanged for Count, Item and ".". The
 * non-generic IList members convert IConvertible values to a primitive or nullable-primitive T
 * before calling the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Raldero.Infrastructure.Threading;
using Raldero.Components.Threading;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Add, Insert, AddRange and the indexer setter refuse duplicates, so IndexOf and Remove act on
    /// the only copy of an item that these methods let in.
    /// </summary>
    public class ExtendedObservableCollection<T> : IList<T>, IList, INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// Master list. Every write locks it first and takes the outerList lock only inside it, so
        /// the two locks are always taken in this order.
        /// </summary>
        private readonly Collection<T> internList;
        /// <summary>
        /// Copy read by Count, Contains, IndexOf, CopyTo and the enumerator. Single-item writes
        /// change it in step with internList, while AddRange and RemoveRange replace it with a
        /// fresh copy.
        /// </summary>
        private List<T> outerList = new List<T>();

        /// <summary>
        /// Items already in the list are skipped, and the Add event lists only the items that were
        /// added.
        /// </summary>
        public void AddRange(IEnumerable<T> Items) {
            // Each item is checked and added under its own lock, so another thread may write
            // between two items.
            var added = new List<T>();
            foreach (var item in Items) {
                lock(internList) {
                    if(!internList.Contains(item)) {
                        internList.Add(item);
                        added.Add(item);
                    }
                }
            }
            // outerList is replaced by a fresh copy only once, after the loop, so readers see none
            // of the new items until then.
            lock(internList) {
                lock(outerList) {
                    outerList = internList.ToList();
                }
            }
            // The event is raised even when nothing was added, and then it carries an empty list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added));
        }

        /// <summary>
        /// Items that are not in the list are ignored, and the Remove event lists only the items
        /// that were removed.
        /// </summary>
        public void RemoveRange(IEnumerable<T> Items) {
            var removed = new List<T>();
            foreach (var item in Items) {
                lock(internList) {
                    if(internList.Contains(item)) {
                        internList.Remove(item);
                        removed.Add(item);
                    }
                }
            }
            // As in AddRange, readers keep seeing the removed items in outerList until this copy
            // replaces it.
            lock(internList) {
                lock(outerList) {
                    outerList = internList.ToList();
                }
            }
            // Raised even when no item was found, with an empty list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed));
        }

        /// <summary>
        /// The default constructor leaves outerList as the empty list from its initializer.
        /// </summary>
        public ExtendedObservableCollection() {
            CollectionChangedLater = CreateCollectionChangedLater();
            internList = new Collection<T>();
        }

        /// <summary>
        /// Unlike AddRange, the constructors keep duplicates from the initial values, because they
        /// copy the sequence as it is and raise no event.
        /// </summary>
        public ExtendedObservableCollection(IEnumerable<T> initvalues) {
            CollectionChangedLater = CreateCollectionChangedLater();
            internList = new Collection<T>(initvalues.ToList());
            outerList = internList.ToList();
        }

        /// <summary>
        /// Collection&lt;T&gt; wraps the passed List&lt;T&gt; instead of copying it. Later changes
        /// made through the caller's reference show up in internList, but not in outerList, and
        /// raise no notice.
        /// </summary>
        public ExtendedObservableCollection(List<T> initvalues) {
            CollectionChangedLater = CreateCollectionChangedLater();
            internList = new Collection<T>(initvalues);
            outerList = internList.ToList();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds the merged change that has not been raised yet. Both OnCollectionChanged and the
        /// delayed callback lock it.
        /// </summary>
        private readonly ExtendedObservableCollection<T>.ChangeObject nextchange = new ChangeObject();
        /// <summary>
        /// If the scaled gap between two events is below this many milliseconds, the delay is kept
        /// from dropping.
        /// </summary>
        private readonly int MinChangeTime = 50;
        /// <summary>
        /// Passed as the second argument of CollectionChangedLater.Start.
        /// </summary>
        private readonly int MaxChangeTime = 1000;
        private int ResetDelayTime = 2000;

        /// <summary>
        /// Null until the first event, so the first event gets a delay of zero.
        /// </summary>
        private DateTime? LastChangetime;
        /// <summary>
        /// Largest delay seen in the current burst of events. It returns to zero once a gap is long
        /// enough.
        /// </summary>
        private double LastDelay = 0;

        private readonly DelayedSubProcess CollectionChangedLater;

        /// <summary>
        /// Created in every constructor before anything else, so OnCollectionChanged can always
        /// start it.
        /// </summary>
        private DelayedSubProcess CreateCollectionChangedLater() {
            return new DelayedSubProcess(ProcessExecutionMode.Normal, () => {
                NotifyCollectionChangedEventArgs k = null;
                lock(nextchange) {
                    // The change is taken under the lock and the events are raised outside it. A
                    // change that arrives meanwhile starts a new pending batch instead of waiting
                    // for the handlers.
                    k = nextchange.GetChange();
                }
                // k is null when the pending change was already taken or was a Move, and then no
                // event is raised.
                if(k != null) {
                    CollectionChanged?.Invoke(this, k);
                    // These three property notices go out for every batch, whether or not Count
                    // changed.
                    Changed("Count");
                    Changed("Item");
                    Changed(".");
                }
            }, 0, int.MaxValue, false);
        }

        private void Changed(string propname) => OnPropertyChanged(new PropertyChangedEventArgs(propname));

        protected void OnPropertyChanged(PropertyChangedEventArgs e) {
            // Handlers run directly on the dispatcher thread and are queued with BeginInvoke from
            // any other thread, so PropertyChanged reaches them on the UI thread.
            // Application.Current must not be null.
            if(Application.Current.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                PropertyChanged?.Invoke(this, e);
            }
            else {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    PropertyChanged?.Invoke(this, e);
                }));
            }
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            lock(nextchange) {
                // The change is merged before the timer is restarted, so the callback started
                // below finds it pending.
                nextchange.AddChange(e);
            }
            // The delay grows only inside a burst. The gap since the last event is scaled by 1.5;
            // below MinChangeTime it is raised to the largest delay of the burst, otherwise the
            // burst ends and the delay is 0. Example: events 20 ms apart give 30 ms, one 10 ms
            // later gives 15 raised to 30, and one 100 ms later gives 150, so 0.
            double delaytime = 0;
            if(LastChangetime != null) {
                var diff = (DateTime.Now - LastChangetime)?.TotalMilliseconds * 1.5;
                delaytime = diff.Value;
                if(delaytime < MinChangeTime) {
                    delaytime = Math.Max(delaytime, LastDelay);
                    LastDelay = delaytime;
                }
                else {
                    LastDelay = 0;
                    delaytime = 0;
                }
            }
            // Stored after the delay is computed, so the next event measures its gap from this
            // one.
            LastChangetime = DateTime.Now;
            // The delay is rounded to whole milliseconds.
            CollectionChangedLater.Start((int)Math.Round(delaytime), MaxChangeTime);
        }

        /// <summary>
        /// Folds a series of events into one. The first event sets Action, and later Add, Remove
        /// and Replace events turn a mixed series into Replace. Items added and then removed, or
        /// removed and then added, drop out of both lists.
        /// </summary>
        private class ChangeObject
        {
            public readonly List<T> removedItems = new List<T>();
            public readonly List<T> addedItems = new List<T>();
            public NotifyCollectionChangedAction? Action;

            public void AddChange(NotifyCollectionChangedEventArgs e) {
                lock(this) {
                    // This is the first event since the last GetChange, so its items are copied as
                    // they are.
                    if(Action == null) {
                        Action = e.Action;
                        if(e.NewItems != null) {
                            addedItems.AddRange(e.NewItems.OfType<T>());
                        }
                        if(e.OldItems != null) {
                            removedItems.AddRange(e.OldItems.OfType<T>());
                        }
                    }
                    else {
                        switch(e.Action) {
                            case NotifyCollectionChangedAction.Add:
                            // An Add after an Add appends only the items not yet listed. This
                            // switch has no Reset case, so an Add after a Reset leaves the batch
                            // as Reset.
                            switch(Action) {
                                case NotifyCollectionChangedAction.Add:
                                addedItems.AddRange(e.NewItems.OfType<T>().Where(X => !addedItems.Contains(X)));
                                break;
                                case NotifyCollectionChangedAction.Remove:
                                case NotifyCollectionChangedAction.Replace:
                                // Items that were removed and now come back drop out of
                                // removedItems and are not listed as added. Example: Remove(a)
                                // then Add(a) leaves Replace with both lists empty.
                                Action = NotifyCollectionChangedAction.Replace;
                                var remitms = removedItems.Where(r => e.NewItems.Contains(r)).ToList();
                                foreach(var r in remitms) {
                                    removedItems.Remove(r);
                                }
                                addedItems.AddRange(e.NewItems.OfType<T>().Where(X => !remitms.Contains(X) && !addedItems.Contains(X)));
                                break;
                            }
                            break;
                            case NotifyCollectionChangedAction.Remove:
                            switch(Action) {
                                case NotifyCollectionChangedAction.Add:
                                case NotifyCollectionChangedAction.Replace:
                                // Mirror of the Add case: items added earlier in the batch and
                                // removed now drop out of both lists. Example: Add(a) then
                                // Remove(a) leaves Replace with both lists empty.
                                Action = NotifyCollectionChangedAction.Replace;
                                var remitms = addedItems.Where(r => e.OldItems.Contains(r)).ToList();
                                foreach(var r in remitms) {
                                    addedItems.Remove(r);
                                }
                                removedItems.AddRange(e.OldItems.OfType<T>().Where(X => !remitms.Contains(X) && !removedItems.Contains(X)));
                                break;
                                case NotifyCollectionChangedAction.Remove:
                                removedItems.AddRange(e.OldItems.OfType<T>().Where(X => !removedItems.Contains(X)));
                                break;
                            }
                            break;
                            case NotifyCollectionChangedAction.Replace:
                            switch(Action) {
                                case NotifyCollectionChangedAction.Add:
                                case NotifyCollectionChangedAction.Remove:
                                case NotifyCollectionChangedAction.Replace:
                                // Old items that were added in this batch drop out of addedItems,
                                // and new items that were removed in this batch drop out of
                                // removedItems. The rest are appended without duplicates. A
                                // Replace after a Reset matches no case and is ignored.
                                Action = NotifyCollectionChangedAction.Replace;
                                var remitms = removedItems.Where(r => e.NewItems.Contains(r)).ToList();
                                var additms = addedItems.Where(r => e.OldItems.Contains(r)).ToList();
                                foreach(var r in remitms) {
                                    removedItems.Remove(r);
                                }
                                foreach(var r in additms) {
                                    addedItems.Remove(r);
                                }
                                removedItems.AddRange(e.OldItems.OfType<T>().Where(X => !additms.Contains(X) && !removedItems.Contains(X)));
                                addedItems.AddRange(e.NewItems.OfType<T>().Where(X => !remitms.Contains(X) && !addedItems.Contains(X)));
                                break;
                            }
                            break;
                            case NotifyCollectionChangedAction.Reset:
                            // Reset drops all listed items, and later events cannot turn it back
                            // before GetChange.
                            Action = NotifyCollectionChangedAction.Reset;
                            removedItems.Clear();
                            addedItems.Clear();
                            break;
                            // Move events are ignored once a batch has started.
                            default:
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the merged event with copies of the lists, then empties the batch so the
            /// next event starts fresh. Returns null when nothing is pending or the batch is a
            /// Move.
            /// </summary>
            public NotifyCollectionChangedEventArgs GetChange() {
                lock(this) {
                    NotifyCollectionChangedEventArgs result = null;
                    if(Action != null) {
                        switch(Action.Value) {
                            case NotifyCollectionChangedAction.Add:
                            result = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedItems.ToList());
                            break;
                            case NotifyCollectionChangedAction.Remove:
                            result = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItems.ToList());
                            break;
                            case NotifyCollectionChangedAction.Replace:
                            // Uses the constructor that takes the new items and then the old
                            // items, with no index.
                            result = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, addedItems.ToList(), removedItems.ToList());
                            break;
                            case NotifyCollectionChangedAction.Reset:
                            result = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                            break;
                            case NotifyCollectionChangedAction.Move:
                            break;
                            default:
                            break;
                        }
                    }
                    addedItems.Clear();
                    removedItems.Clear();
                    Action = null;
                    return result;
                }
            }
        }

        /// <summary>
        /// A duplicate is ignored silently and raises no event. The event is raised outside this
        /// method's lock block.
        /// </summary>
        public void Add(T item) {
            bool NeedUpdate = false;
            lock(internList) {
                if(!internList.Contains(item)) {
                    internList.Add(item);
                    lock(outerList) {
                        outerList.Add(item);
                    }
                    NeedUpdate = true;
                }
            }
            if(NeedUpdate) {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            }
        }

        /// <summary>
        /// Returns false and raises no event when the item is absent.
        /// </summary>
        public bool Remove(T item) {
            bool result;
            bool NeedUpdate = false;
            lock(internList) {
                if(internList.Contains(item)) {
                    result = internList.Remove(item);
                    lock(outerList) {
                        outerList.Remove(item);
                    }
                    NeedUpdate = true;
                }
                else {
                    result = false;
                }
            }
            if(NeedUpdate) {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            }
            return result;
        }

        public void RemoveAt(int index) {
            bool NeedUpdate = false;
            object olditem = null;
            lock(internList) {
                // An index at or past Count is ignored without an exception. A negative index
                // still reaches Collection<T>.RemoveAt, which throws ArgumentOutOfRangeException.
                if(internList.Count > index) {
                    NeedUpdate = true;
                    olditem = internList[index];
                    internList.RemoveAt(index);
                    lock(outerList) {
                        outerList.RemoveAt(index);
                    }
                }
            }
            if(NeedUpdate) {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, olditem));
            }
        }

        /// <summary>
        /// Raised as an Add without an index, so listeners learn the item but not its position. A
        /// duplicate is ignored even when it is inserted at another index.
        /// </summary>
        public void Insert(int index, T item) {
            bool NeedUpdate = false;
            lock(internList) {
                if(!internList.Contains(item)) {
                    internList.Insert(index, item);
                    lock(outerList) {
                        outerList.Insert(index, item);
                    }
                    NeedUpdate = true;
                }
            }
            if(NeedUpdate) {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            }
        }

        /// <summary>
        /// Raises Reset even when the list was already empty.
        /// </summary>
        public void Clear() {
            lock(internList) {
                internList.Clear();
                lock(outerList) {
                    outerList.Clear();
                }
            }
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public T this[int index]
        {
            get { lock(internList) { return internList[index]; } }
            // The indexer setter raises a Replace notice and ignores a value that is already in the list.
            set {
                bool NeedUpdate = false;
                T olditem = default(T);
                lock(internList) {
                    // Contains also matches the value at this index itself, so assigning the item
                    // already stored there does nothing.
                    if(!internList.Contains(value)) {
                        olditem = internList[index];
                        internList[index] = value;
                        lock(outerList) {
                            outerList[index] = value;
                        }
                        NeedUpdate = true;
                    }
                }
                if(NeedUpdate) {
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, (object)value, (object)olditem));
                }
            }
        }

        /// <summary>
        /// Enumerates a snapshot copied under the lock, so changes made during a foreach neither
        /// throw nor show up in it.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            lock(outerList) {
                return outerList.ToList().GetEnumerator();
            }
        }

        /// <summary>
        /// Returns Count read after the add; for an appended item this is one more than its index.
        /// A duplicate leaves Count unchanged. A value that is neither T nor convertible returns -1
        /// instead of throwing.
        /// </summary>
        int IList.Add(object value) {
            if(value is T) {
                lock(internList) {
                    Add((T)value);
                }
                return internList.Count;
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    lock(internList) {
                        Add((T)Convert.ChangeType(value, typeof(T)));
                    }
                    return internList.Count;
                }
                else {
                    if(value == null) {
                        lock(internList) {
                            Add(default(T));
                        }
                        return internList.Count;
                    }
                    else {
                        lock(internList) {
                            Add((T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T))));
                        }
                        return internList.Count;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Public wrapper over the explicit IList.Add. Remove1, Insert1, Contains1, IndexOf1,
        /// CopyTo1 and GetEnumerator1 do the same for their members.
        /// </summary>
        public int Add1(object value) {
            return ((IList)this).Add(value);
        }

        /// <summary>
        /// Follows the same conversion rules as IList.Add. A value that fits neither branch is
        /// ignored.
        /// </summary>
        void IList.Remove(object value) {
            if(value is T) {
                Remove((T)value);
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    Remove((T)Convert.ChangeType(value, typeof(T)));
                }
                else {
                    if(value == null) {
                        Remove(default(T));
                    }
                    else {
                        Remove((T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T))));
                    }
                }
            }
        }

        public void Remove1(object value) {
            ((IList)this).Remove(value);
        }

        /// <summary>
        /// Follows the same conversion rules. An unsupported value is ignored without an event.
        /// </summary>
        void IList.Insert(int index, object value) {
            if(value is T) {
                Insert(index, (T)value);
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    Insert(index, (T)Convert.ChangeType(value, typeof(T)));
                }
                else {
                    if(value == null) {
                        Insert(index, default(T));
                    }
                    else {
                        Insert(index, (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T))));
                    }
                }
            }
        }

        public void Insert1(int index, object value) {
            ((IList)this).Insert(index, value);
        }

        /// <summary>
        /// Reads outerList, so while AddRange or RemoveRange is still looping it reports the state
        /// from before that call.
        /// </summary>
        public bool Contains(T item) {
            lock(outerList) {
                return outerList.Contains(item);
            }
        }

        public int IndexOf(T item) {
            lock(outerList) {
                return outerList.IndexOf(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex) {
            lock(outerList) {
                outerList.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Copies through a typed array first, so Array.CopyTo applies its own element type rules
        /// when the target array has another element type.
        /// </summary>
        void ICollection.CopyTo(Array array, int index) {
            lock(outerList) {
                T[] m = new T[outerList.Count];
                outerList.CopyTo(m, 0);
                m.CopyTo(array, index);
            }
        }

        public void CopyTo1(Array array, int index) {
            ((ICollection)this).CopyTo(array, index);
        }

        private object Item1_get(int index) {
            return this[index];
        }

        /// <summary>
        /// Follows the same conversion as IList.Add, but an unsupported type throws instead of
        /// being ignored.
        /// </summary>
        private void Item1_set(int index, object value) {
            if(value is T) {
                this[index] = (T)value;
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    this[index] = (T)Convert.ChangeType(value, typeof(T));
                }
                else {
                    if(value == null) {
                        this[index] = default(T);
                    }
                    else {
                        this[index] = (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)));
                    }
                }
            }
            else {
                throw new Exception("Falscher Datentyp:" + value.GetType().Name + " Erwartet:" + typeof(T).Name);
            }
        }

        /// <summary>
        /// A value that is neither T nor convertible gives false instead of an exception.
        /// </summary>
        bool IList.Contains(object value) {
            if(value is T) {
                return Contains((T)value);
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    return Contains((T)Convert.ChangeType(value, typeof(T)));
                }
                else {
                    if(value == null) {
                        return Contains(default(T));
                    }
                    else {
                        return Contains((T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T))));
                    }
                }
            }
            return false;
        }

        public bool Contains1(object value) {
            return ((IList)this).Contains(value);
        }

        /// <summary>
        /// A value that is neither T nor convertible gives -1 instead of an exception.
        /// </summary>
        int IList.IndexOf(object value) {
            if(value is T) {
                return IndexOf((T)value);
            }
            else if(value is IConvertible && (typeof(T).IsPrimitive || (Nullable.GetUnderlyingType(typeof(T)) != null && Nullable.GetUnderlyingType(typeof(T)).IsPrimitive))) {
                if(typeof(T).IsPrimitive) {
                    return IndexOf((T)Convert.ChangeType(value, typeof(T)));
                }
                else {
                    if(value == null) {
                        return IndexOf(default(T));
                    }
                    else {
                        return IndexOf((T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T))));
                    }
                }
            }
            return -1;
        }

        public int IndexOf1(object value) {
            return ((IList)this).IndexOf(value);
        }

        /// <summary>
        /// Read from outerList, so it can lag behind internList during AddRange and RemoveRange.
        /// </summary>
        public int Count { get { lock(outerList) { return outerList.Count; } } }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public IEnumerator GetEnumerator1() {
            return ((IEnumerable)this).GetEnumerator();
        }

        public bool IsSynchronized { get { return true; } }
        /// <summary>
        /// Writers lock internList, so outside code that locks SyncRoot holds the same lock the
        /// writers take.
        /// </summary>
        public object SyncRoot { get { return internList; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return ((IList)internList).IsFixedSize; } }
        /// <summary>
        /// The non-generic indexer goes through the typed indexer, so both lists are updated and a
        /// notice is raised.
        /// </summary>
        object IList.this[int index] { get => Item1_get(index); set { if(value == null && default(T) == null) { this[index] = default(T); } else { Item1_set(index, value); } } }
    }
}
