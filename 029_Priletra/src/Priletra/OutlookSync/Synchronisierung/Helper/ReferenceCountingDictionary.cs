/*
 * Wraps a Dictionary so that each key carries a count of how often it was added. A repeated Add
 * only raises the count and keeps the first value, and Remove lowers the count, dropping the entry
 * once it reaches zero. The indexer, TryGetValue, enumeration and Values expose the stored values
 * without the counts. Add, both Remove overloads and Contains lock the inner dictionary; the other
 * members use it without a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.OutlookSync.Synchronisierung.Helper
{
    internal class ReferenceCountingDictionary<Key, Value> : IDictionary<Key, Value>
    {
        /// <summary>
        /// Holds one value with its count, which starts at 1 for the Add that created it; Decrease
        /// reports true when the count reaches zero.
        /// </summary>
        class RefCounter<T>
        {
            public T reference;

            public void Increase() { Refcount++; }
            public bool Decrease() { Refcount--; return Refcount == 0; }

            private int Refcount = 1;
        }
        private Dictionary<Key, RefCounter<Value>> intern = new Dictionary<Key, RefCounter<Value>>();

        public ICollection<Key> Keys => intern.Keys;
        /// <summary>
        /// Builds a new array on each access, so later changes to the dictionary don't show in it.
        /// </summary>
        public ICollection<Value> Values => intern.Values.Select(v => v.reference).ToArray();
        public int Count => intern.Count;
        public bool IsReadOnly => ((ICollection<KeyValuePair<Key, RefCounter<Value>>>)intern).IsReadOnly;

        public Value this[Key key]
        {
            get => intern[key].reference;
            // Replaces the value but keeps the count; a missing key throws KeyNotFoundException
            // because the inner entry is read first.
            set => intern[key].reference = value;
        }

        /// <summary>
        /// The factory runs only for a new key, so a value is not built on a repeat Add, and
        /// whatever a repeat would have supplied is ignored.
        /// </summary>
        public void Add(Key key, Func<Value> getvalue)
        {
            lock (intern)
            {
                if (intern.ContainsKey(key))
                {
                    intern[key].Increase();
                    return;
                }

                intern.Add(key, new RefCounter<Value>
                {
                    reference = getvalue()
                });
            }
        }

        public void Add(Key key, Value value)
        {
            Add(key, () => value);
        }

        public bool ContainsKey(Key key)
        {
            return intern.ContainsKey(key);
        }

        /// <summary>
        /// Returns true whenever the key exists, even if the entry stays: after two Adds, the first
        /// Remove leaves the count at 1 and the second deletes the entry.
        /// </summary>
        public bool Remove(Key key)
        {
            lock (intern)
            {
                if (intern.ContainsKey(key))
                {
                    if (intern[key].Decrease())
                        intern.Remove(key);

                    return true;
                }
                return false;
            }
        }

        public bool TryGetValue(Key key, out Value value)
        {
            if (intern.TryGetValue(key, out RefCounter<Value>? reference))
            {
                value = reference.reference;
                return true;
            }
            value = default(Value)!;
            return false;
        }

        public void Add(KeyValuePair<Key, Value> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Drops every entry at once, whatever its count.
        /// </summary>
        public void Clear()
        {
            intern.Clear();
        }

        public bool Contains(KeyValuePair<Key, Value> item)
        {
            lock (intern)
            {
                return intern.ContainsKey(item.Key) && intern[item.Key].reference.Equals(item.Value);
            }
        }

        public void CopyTo(KeyValuePair<Key, Value>[] array, int arrayIndex)
        {
            foreach (KeyValuePair<Key, Value> item in this)
                array[arrayIndex++] = item;
        }

        public bool Remove(KeyValuePair<Key, Value> item)
        {
            lock (intern)
            {
                // Counts down only when the stored value Equals the given one; a different value
                // leaves the count untouched and returns false.
                if (intern.ContainsKey(item.Key))
                    if (intern[item.Key].reference.Equals(item.Value))
                    {
                        if (intern[item.Key].Decrease())
                            intern.Remove(item.Key);

                        return true;
                    }
                return false;
            }
        }

        public IEnumerator<KeyValuePair<Key, Value>> GetEnumerator()
        {
            return intern.Select(p => new KeyValuePair<Key, Value>(p.Key, p.Value.reference)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return intern.Select(p => new KeyValuePair<Key, Value>(p.Key, p.Value.reference)).GetEnumerator();
        }
    }
}
