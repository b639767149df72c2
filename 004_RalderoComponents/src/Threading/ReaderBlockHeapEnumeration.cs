using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Raldero.Components.Threading
{
    public class ReaderBlockHeapEnumeration<T> : IEnumerable<ReaderBlockHeapEnumeration<T>.IPriority>, IDisposable
        where T : IComparable
    {
        /// <summary>
        /// The item's sort key; the heap reads it once when the item is added.
        /// </summary>
        public interface IPriority
        {
            T Priority
            {
                get;
                set;
            }
        }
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
            _Enumerator.Closing = true;
        }
        private bool disposedValue = false;

        public bool Add(IPriority item)
        {
            return _Enumerator?.Add(item) ?? false;
        }
        public IPriority PeekNext()
        {
            // Returns the current front item without removing it; the caller still has to check it
            // is not cancelled.
            return _Enumerator.Peek();
        }

        private ReaderBlockEnumerator _Enumerator = new ReaderBlockEnumerator();
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<IPriority> GetEnumerator()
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

        class ReaderBlockEnumerator : NonBlockingOneReaderHeap<IPriority, T>, IAsyncEnumerator<IPriority>, IEnumerator<IPriority>
        {
            /// <summary>
            /// Same slot and signal counting as the plain enumeration; items come out in priority
            /// order instead of arrival order.
            /// </summary>
            private SemaphoreSlim blockitSafe = new SemaphoreSlim(int.MaxValue, int.MaxValue);
            private SemaphoreSlim blockit = new SemaphoreSlim(0, int.MaxValue);
            private IPriority _current;
            /// <summary>
            /// Gets the element in the collection at the current position of the enumerator.
            /// </summary>
            /// <returns>The element in the collection at the current position of the enumerator.</returns>
            public IPriority Current => _current;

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


            public bool Add(IPriority item)
            {
                if (!Closing) {
                    // The key is read once here; changing Priority later does not reorder the item
                    // in the heap.
                    Push(item, item.Priority);
                    while (true) {
                        try {
                            // An interrupted wait is retried so the signal below is never lost for
                            // an item already pushed.
                            blockitSafe.Wait();
                            break;
                        } catch (ThreadInterruptedException) {
                            continue;
                        } catch {
                            throw;
                        }
                    }
                    // One signal per pushed item, so every Add lets exactly one MoveNext proceed.
                    blockit.Release();
                    return true;
                }
                return false;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public bool MoveNext()
            {
                if (Closing && this.Count == 0) {
                    Dispose();
                    return false;
                }
                while (true) {
                    try {
                        // Interrupts are retried so a waiting reader keeps waiting instead of
                        // failing.
                        blockit.Wait();
                        break;
                    } catch (ThreadInterruptedException) {
                        continue;
                    }
                }
                blockitSafe.Release();
                // Retried until an item is popped, because the signal can precede visibility of
                // the push.
                while (!this.Pop(ref _current)) {
                    if (Closing && this.Count == 0) {
                        Dispose();
                        return false;
                    }
                }
                return true;
            }
            public async ValueTask<bool> MoveNextAsync()
            {
                if (Closing && this.Count == 0) {
                    Dispose();
                    return false;
                }
                while (true) {
                    try {
                        // Restores the thread name after the await, since the continuation may run
                        // on a different pool thread.
                        using var dummy = new SafeThreadName();
                        await blockit.WaitAsync();
                        break;
                    } catch (ThreadInterruptedException) {
                        continue;
                    }
                }
                blockitSafe.Release();
                while (!this.Pop(ref _current)) {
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
