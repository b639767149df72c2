using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BelveNor
{
    /// <summary>
    /// Each entry carries a reference count: adding an existing key counts up, Remove(key) counts
    /// down and drops the entry only at its last reference. Example: Add(k, a), Add(k, b) leaves b
    /// with count 2; the first Remove(k) leaves b with count 1, the second removes k.
    /// </summary>
    public class RefCountDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, Tuple<TValue, int>> Intern = new Dictionary<TKey, Tuple<TValue, int>>();

        public TValue this[TKey key]
        {
            get => Intern[key].Item1;
            // Replaces the value but keeps the count; a missing key throws KeyNotFoundException
            // rather than being added.
            set => Intern[key] = new Tuple<TValue, int>(value, Intern[key].Item2);
        }

        public ICollection<TKey> Keys
            => Intern.Keys;

        public ICollection<TValue> Values
            => Intern.Values.Select(s => s.Item1).ToArray();

        public int Count
            => Intern.Count;

        public bool IsReadOnly
            => false;

        public void Add(TKey key, TValue value)
        {
            // Adding an existing key replaces its value as well as increasing the count.
            lock (Intern)
                if (!Intern.ContainsKey(key)) Intern.Add(key, new Tuple<TValue, int>(value, 1));
                else
                    Intern[key] = new Tuple<TValue, int>(value, Intern[key].Item2 + 1);
        }

        /// <summary>Increases Referencecount</summary>
        public void Add(KeyValuePair<TKey, TValue> item)
            => Add(item.Key, item.Value);


        /// <summary>Will Throw Exception</summary>
        public void Clear()
            => throw new Exception("Clear ist nicht möglich da noch Referenzen Existieren können, von denen der Aufrufer nichts weiß. Wenn Sicher ist das die Items nicht mehr gebraucht werden ForceClear() benutzen.");

        /// <summary>Clears the Dictionary, use with care!</summary>
        public void ForceClear()
            => Intern.Clear();


        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            lock (Intern)
                return Intern.ContainsKey(item.Key) && EqualityComparer<TValue>.Default.Equals(Intern[item.Key].Item1, item.Value);
        }

        public bool ContainsKey(TKey key)
            => Intern.ContainsKey(key);


        public struct KeyLock : IDisposable
        {
            private Action? _dispose;

            public void Dispose()
            {
                // A second Dispose of the same instance does nothing because _dispose is cleared.
                // Each copy of this struct holds its own delegate, so disposing two copies removes
                // two references.
                lock (_dispose ?? new object())
                {
                    _dispose?.Invoke();
                    _dispose = null;
                }
            }

            public static implicit operator bool(KeyLock d) 
                => d._dispose != null;

            internal KeyLock(RefCountDictionary<TKey, TValue>? parent, TKey key)
            {
                // Without a parent the lock is inert: it converts to false and Dispose does
                // nothing. With one, Dispose releases the one reference that Lock added.
                _dispose = parent != null ? () => parent.Remove(key) : null;
            }
        }

        /// <summary>Ermöglich das Zugriff auf den internen Dictionary Index wird der Dictionaryzugriff (innerhalb des gültigkeitsbereiches) exclusiv<br/>
        /// Damit kann u.a. genutzt werden um Deklarativ den Rèferenzcounterzuzgriff zu steuern</summary>
        /// <remarks>
        /// Doesn't increases Reference-Count by catching the value<br/>
        /// Increases Reference-Count if the value wasn'T found before<br/>
        /// Will Keep/NOT remove a Value just because it goes out of scope<br/>
        /// <br/>
        /// Will not increase Reference-Count if the value is found within as operator is false<br/>
        /// Will <b>never</b> decrease Reference-Count if the value is missing as operator is true
        /// </remarks>
        public KeyLock Lock(TKey key)
            => new KeyLock(this.ContainsKeyIncRefCount(key, out _) ? this : null, key);


        /// <summary>
        /// Returns true and IncsRefCount if the Key exists, but false with the Value is set to default( aka. null) is the Key doesn't exists.
        /// </summary>
        public bool ContainsKeyIncRefCount(TKey key, out TValue value)
        {
            // A found key gains a reference that the caller must release with Remove(key), as
            // KeyLock does on Dispose.
            lock (Intern)
                if (Intern.ContainsKey(key))
                {
                    var r = Intern[key];
                    Intern[key] = new Tuple<TValue, int>(r.Item1, r.Item2 + 1);
                    value = r.Item1;
                    return true;
                }

            value = default(TValue)!; //Needs an Instanceable Via new or Default
            return false;
        }

        /// <summary>WillThrow Exception</summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
            => throw new Exception("CopyTo ist möglich da die Referenzen kein Zugriff auf die Kopie haben.");


        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
            => Intern.Select(kv => new KeyValuePair<TKey, TValue>(kv.Key, kv.Value.Item1)).GetEnumerator();


        /// <summary>Reduzes the Reference counter, returns <br/>
        /// true if the Reference was reduced or the entry removed.<br/>
        /// false if there wasn'T any reference matching the key.
        /// </summary>
        public bool Remove(TKey key)
        {
            lock (Intern)
                if (Intern.ContainsKey(key))
                {
                    var r = Intern[key];
                    // A count above 1 only counts down; at 1 the entry itself is removed.
                    if (r.Item2 > 1)
                    {
                        Intern[key] = new Tuple<TValue, int>(r.Item1, r.Item2 - 1);
                        return true;
                    }
                    else
                        return Intern.Remove(key);
                }
            return false;
        }


        /// <summary>Removes the entry regardless of the Reference counter, returns <br/>
        /// true if the entry was removed.<br/>
        /// false if there wasn'T any reference matching the item.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Monitor locks are reentrant, so Contains taking the same lock again does not block.
            // The entry is removed whatever its count, but only if the stored value equals
            // item.Value.
            lock (Intern)
                if (Contains(item))
                    return Intern.Remove(item.Key);
            return false;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            // Reads without changing the count.
            if (Intern.TryGetValue(key, out var r))
            {
                value = r.Item1;
                return true;
            }
            value = default(TValue)!; //Needs an Instanceable Via new or Default
            return false;
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            => Intern.Select(kv => new KeyValuePair<TKey, TValue>(kv.Key, kv.Value.Item1)).GetEnumerator();

    }
}
