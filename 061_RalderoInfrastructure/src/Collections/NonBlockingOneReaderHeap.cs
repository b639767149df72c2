namespace Raldero.Infrastructure.Collections
{
    /// <summary>
    /// Min-heap of items by key: any thread may push, one reader pops the item with the smallest
    /// key. Pop and Peek never wait; they report an empty heap instead.
    /// </summary>
    public class NonBlockingOneReaderHeap<TItem, TKey> : IDisposable
        where TKey : IComparable
    {
        private readonly PriorityQueue<TItem, TKey> Heap = new PriorityQueue<TItem, TKey>();
        protected bool disposedValue;

        public long Count
        {
            get
            {
                lock (Heap)
                    return Heap.Count;
            }
        }

        public void Push(TItem item, TKey key)
        {
            lock (Heap)
                Heap.Enqueue(item, key);
        }

        public bool Pop(out TItem item)
        {
            lock (Heap)
                return Heap.TryDequeue(out item, out _);
        }

        /// <summary>
        /// The item that Pop would return next, or default when empty.
        /// </summary>
        public TItem Peek()
        {
            lock (Heap)
                return Heap.TryPeek(out var item, out _) ? item : default;
        }

        public void Dispose()
        {
            disposedValue = true;
        }
    }
}
