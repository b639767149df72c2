using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Raldero.Components.Threading
{
    /// <summary>
    /// Blocking single-reader enumeration: MoveNext waits until an item is added or the enumeration
    /// is closed. GetEnumerator always returns the same enumerator.
    /// </summary>
    public class ReaderBlockEnumeration<T> : IEnumerable<T>, IDisposable
    {
        /// <summary>
        /// The number of items inside
        /// </summary>
        /// <returns></returns>
        public long Count()
        {
            return _Enumerator.Count;
        }
        /// <summary>
        /// This will make the enumeration return no more values. 
        /// Make sure to return all items as a current. 
        /// This is synchronized at the current entry after the last one.
        /// </summary>
        public void Close()
        {
            // Closing on an empty queue posts one extra signal so a blocked MoveNext wakes and
            // returns false.
            _Enumerator.Closing = true;
        }
        private bool disposedValue = false;

        public bool Add(T item)
        {
            // After disposal the enumerator is null and Add returns false.
            return _Enumerator?.Add(item) ?? false;
        }

        private ReaderBlockEnumerator _Enumerator = new ReaderBlockEnumerator();
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator()
        {
            return _Enumerator;
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        private IEnumerator IEnumerable_GetEnumerator()
        {
            return _Enumerator;
        }

        /// <summary>
        /// Disposes the specified disposed.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                if (disposing) {
                    _Enumerator.Dispose();
                    _Enumerator = null;
                }
            }
            disposedValue = true;
        }
        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) oben ein.
            Dispose(true);
        }

        class ReaderBlockEnumerator : NonBlockingOneReaderQueue<T>, IEnumerator<T>
        {
            /// <summary>
            /// blockitSafe counts free slots and blockit counts signalled items; each Add takes a
            /// slot and posts a signal, each MoveNext takes a signal and frees a slot.
            /// </summary>
            private SemaphoreSlim blockitSafe = new SemaphoreSlim(int.MaxValue, int.MaxValue);
            private SemaphoreSlim blockit = new SemaphoreSlim(0, int.MaxValue);
            private T _current;
            /// <summary>
            /// Gets the element in the collection at the current position of the enumerator.
            /// </summary>
            /// <returns>The element in the collection at the current position of the enumerator.</returns>
            public T Current => _current;

            /// <summary>
            /// Gets the inumerator object
            /// </summary>
            /// <returns></returns>
            object IEnumerator.Current => IEnumerator_Current;
            /// <summary>
            /// Gets the inumerator object
            /// </summary>
            /// <returns></returns>
            private object IEnumerator_Current => _current;

            private bool _Closing = false;
            public bool Closing {
                // Also reports closed after disposal, so Add refuses items from then on.
                get => _Closing || disposedValue;
                set {
                    _Closing = value;
                    if (value && Count == 0) {
                        blockitSafe.Wait();
                        blockit.Release();
                    }
                }
            }
            /// <summary>
            /// Resets this instance.
            /// </summary>
            /// <exception cref="NotImplementedException"></exception>
            public void Reset()
            {
                throw new NotImplementedException("Can't Reset Enumeration");
            }


            public bool Add(T item)
            {
                // The item is queued before it is signalled, so a woken reader finds it.
                if (!Closing) {
                    var new_added = Enqueue(item);
                    if (!new_added)
                        return false;
                    blockitSafe.Wait();
                    blockit.Release();
                    return true;
                }
                return false;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public bool MoveNext()
            {
                // Once closed and drained the enumerator disposes itself; further MoveNext calls
                // return false without blocking.
                if (Closing && this.Count == 0) {
                    Dispose();
                    return false;
                }
                blockit.Wait();
                blockitSafe.Release();
                // A signal may arrive before the item is visible, so the dequeue is retried until
                // it succeeds or the queue is closed and empty.
                while (!this.Dequeue(ref _current)) {
                    if (Closing && this.Count == 0) {
                        Dispose();
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
