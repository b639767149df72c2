/*
 * A closable blocking priority queue that is consumed by enumeration. Add pushes an item into a
 * heap keyed by its Priority and releases one permit. MoveNext or MoveNextAsync waits for a
 * permit, then pops the next item. Every GetEnumerator call returns the same enumerator, so there
 * is one shared consumer and each item is delivered once. After Close, readers drain what remains,
 * and the next move on an empty heap returns false and disposes the enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;

using Raldero.Infrastructure.Threading;

namespace Raldero.Infrastructure.Collections
{
    #region Priority Heaps
    public class ReaderBlockHeapEnumeration<T> :
        IEnumerable<ReaderBlockHeapEnumeration<T>.IPriority>,
        IEnumerable,
        IDisposable
        where T : System.IComparable
    {
        private class ReaderBlockEnumerator :
            NonBlockingOneReaderHeap<IPriority, T>,
            IEnumerator<ReaderBlockHeapEnumeration<T>.IPriority>,
            IAsyncEnumerator<IPriority>,
            IDisposable
        {
            #region Fields

            private ReaderBlockHeapEnumeration<T>.IPriority _current;
            private bool _Closing;
            #endregion
            #region Properties
            public ReaderBlockHeapEnumeration<T>.IPriority Current => _current;

            object IEnumerator.Current => IEnumerator_Current;

            private object IEnumerator_Current => _current;

            public bool Closing
            {
                // Also reports closing once the inherited disposal flag is set, so Add refuses
                // items after disposal.
                get => _Closing || disposedValue;
                set
                {
                    _Closing = value;
                    // Closing an empty queue releases one extra permit to wake a reader blocked in
                    // MoveNext. That reader pops nothing, sees Closing with Count 0 and returns
                    // false. With items left, readers drain them and stop at the next empty check.
                    if (value && this.Count == 0)
                    {
                        blockitSafe.Wait();
                        blockit.Release();
                    }
                }
            }
            #endregion

            public ReaderBlockEnumerator()
                : base()
            {
            }

            public void Reset()
            {
                throw new NotImplementedException("Can't Reset Enumeration");
            }

            #region Blocking Queue Implementation
            public bool Add(IPriority item)
            {
                if (!Closing)
                {
                    // The item is pushed before its permit is released, so the woken reader
                    // normally finds it ready to pop.
                    this.Push(item, item.Priority);
                    while (true)
                        try
                        {
                            // Takes one slot from blockitSafe, which starts at int.MaxValue, so
                            // outstanding permits in blockit never exceed its maximum. An
                            // interrupt retries the wait so the pushed item still gets its permit.
                            blockitSafe.Wait();
                            break;
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        { }
                        catch { throw; }
                    blockit.Release();
                    return true;
                }
                return false;
            }

            private SemaphoreSlim blockitSafe = new SemaphoreSlim(int.MaxValue, int.MaxValue);
            /// <summary>
            /// Counts items added but not yet claimed. For example, two Adds leave it at 2 and
            /// blockitSafe at int.MaxValue minus 2. One MoveNext then brings them to 1 and
            /// int.MaxValue minus 1.
            /// </summary>
            private SemaphoreSlim blockit = new SemaphoreSlim(0, int.MaxValue);

            [System.Diagnostics.DebuggerStepThrough]
            public bool MoveNext()
            {
                // Exits at once, without waiting, when the queue is closed and drained.
                if (Closing && this.Count == 0)
                {
                    Dispose();
                    return false;
                }
                while (true)
                    try
                    {
                        blockit.Wait();
                        break;
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    { }
                blockitSafe.Release();
                // Pop may report no item, so the loop retries until one arrives or the queue is
                // closed and empty.
                while (!this.Pop(out _current))
                    if (Closing && this.Count == 0)
                    {
                        Dispose();
                        return false;
                    }
                return true;
            }
            #endregion

            [System.Diagnostics.DebuggerStepThrough]
            public async Task<bool> MoveNextAsync()
            {
                if (Closing && this.Count == 0)
                {
                    Dispose();
                    return false;
                }
                while (true)
                    try
                    {
                        using (new Threading.SafeThreadName())
                        {
                            // Same protocol as MoveNext, but the wait is asynchronous, so no
                            // thread is held while the queue is empty.
                            await blockit.WaitAsync();
                            break;
                        }
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    { }

                blockitSafe.Release();
                while (!this.Pop(out _current))
                    if (Closing && this.Count == 0)
                    {
                        Dispose();
                        return false;
                    }
                return true;
            }
        }

        #region Fields
        private bool disposedValue;
        private ReaderBlockEnumerator _Enumerator = new ReaderBlockEnumerator();
        #endregion
        #region Properties
        #endregion

        public bool Add(ReaderBlockHeapEnumeration<T>.IPriority item)
        {
            // After Dispose the enumerator is null, and Add returns false instead of throwing.
            return this._Enumerator?.Add(item) ?? false;
        }
        public ReaderBlockHeapEnumeration<T>.IPriority PeekNext()
        {
            return this._Enumerator.Peek();
        }
        public IEnumerator<ReaderBlockHeapEnumeration<T>.IPriority> GetEnumerator()
        {
            // Returns the single shared enumerator, not a new one. A second foreach competes for
            // the same items and cannot restart, since Reset throws.
            return _Enumerator;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }

        private IEnumerator IEnumerable_GetEnumerator()
        {
            return _Enumerator;
        }

        public long Count()
        {
            return _Enumerator.Count;
        }
        public void Close()
        {
            _Enumerator.Closing = true;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _Enumerator.Dispose();
                    _Enumerator = null;
                }
            }
            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        public interface IPriority
        {
            /// <summary>
            /// Add reads this value as the heap key when it pushes the item.
            /// </summary>
            T Priority { get; set; }
        }
    }

    #endregion
}
