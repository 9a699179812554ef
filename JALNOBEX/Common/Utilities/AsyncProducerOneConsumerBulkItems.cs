using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Bounded FIFO queue for many producers and one consumer that takes items in bulks: GetAsync
    /// copies up to a given count of the oldest items into the caller's array, waiting up to a
    /// timeout for the first one. When full, Add drops the oldest item, so the newest always
    /// gets in. After Dispose, GetAsync throws ObjectDisposedException.
    /// </summary>
    public class AsyncProducerOneConsumerBulkItems<T> : IDisposable
    {
        private readonly object locker = new object();
        private readonly Queue<T> items = new Queue<T>();
        private readonly SemaphoreSlim signal = new SemaphoreSlim(0, 1);
        private readonly int maxQueueMessagesCount;
        private volatile bool disposed;

        public AsyncProducerOneConsumerBulkItems(int maxQueueMessagesCount)
        {
            if (maxQueueMessagesCount <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxQueueMessagesCount));

            this.maxQueueMessagesCount = maxQueueMessagesCount;
        }

        public int Count
        {
            get { lock (locker) return items.Count; }
        }

        public void Add(T item)
        {
            lock (locker)
            {
                if (disposed)
                    return;

                if (items.Count >= maxQueueMessagesCount)
                    items.Dequeue();
                items.Enqueue(item);

                // One pending signal is enough to wake the consumer.
                if (signal.CurrentCount == 0)
                    signal.Release();
            }
        }

        /// <summary>
        /// Returns how many items were copied into buffer; 0 when the timeout passed with the
        /// queue empty.
        /// </summary>
        public async Task<int> GetAsync(T[] buffer, int maxItems, TimeSpan timeout)
        {
            var count = Math.Min(maxItems, buffer.Length);
            while (true)
            {
                if (disposed)
                    throw new ObjectDisposedException(GetType().Name);

                lock (locker)
                {
                    if (items.Count > 0)
                    {
                        var taken = 0;
                        while (taken < count && items.Count > 0)
                            buffer[taken++] = items.Dequeue();
                        return taken;
                    }
                }

                if (!await signal.WaitAsync(timeout).ConfigureAwait(false))
                {
                    if (disposed)
                        throw new ObjectDisposedException(GetType().Name);
                    return 0;
                }
            }
        }

        public void Dispose()
        {
            lock (locker)
            {
                if (disposed)
                    return;
                disposed = true;
                items.Clear();
                if (signal.CurrentCount == 0)
                    signal.Release();
            }
        }
    }
}
