using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Bounded FIFO queue for many producers and one consumer that waits asynchronously in
    /// GetAsync. When the queue holds maxCount items, Add either drops the oldest item
    /// (dropOldest) or refuses the new one and returns false; Add with force always enqueues.
    /// Close ends it: the waiting and every later GetAsync throw ObjectDisposedException.
    /// </summary>
    public class AsyncProducerOneConsumer<T> : IDisposable
    {
        private readonly object locker = new object();
        private readonly Queue<T> items = new Queue<T>();
        private readonly int maxCount;
        private readonly bool dropOldest;
        private readonly ILogger logger;
        private TaskCompletionSource<T> waiter;
        private bool closed;

        public AsyncProducerOneConsumer(int maxCount, bool dropOldest = true, ILogger logger = null)
        {
            if (maxCount <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxCount));

            this.maxCount = maxCount;
            this.dropOldest = dropOldest;
            this.logger = logger ?? new NullLog();
        }

        public int Count
        {
            get { lock (locker) return items.Count; }
        }

        /// <summary>
        /// Returns false when the item was not queued: the queue is closed, or full and not
        /// dropping.
        /// </summary>
        public bool Add(T item, bool force = false)
        {
            TaskCompletionSource<T> toRelease = null;
            lock (locker)
            {
                if (closed)
                    return false;

                if (waiter != null)
                {
                    toRelease = waiter;
                    waiter = null;
                }
                else
                {
                    if (!force && items.Count >= maxCount)
                    {
                        if (!dropOldest)
                        {
                            logger.Write(LogLevel.WARN, "AsyncProducerOneConsumer<{0}> is full ({1}), item refused.", typeof(T).Name, maxCount);
                            return false;
                        }
                        items.Dequeue();
                        logger.Write(LogLevel.WARN, "AsyncProducerOneConsumer<{0}> is full ({1}), oldest item dropped.", typeof(T).Name, maxCount);
                    }
                    items.Enqueue(item);
                }
            }

            // Completed outside the lock; the consumer continues on its own thread.
            toRelease?.SetResult(item);
            return true;
        }

        /// <summary>
        /// The oldest item, waiting for one when the queue is empty. Only one call may wait at a
        /// time.
        /// </summary>
        public Task<T> GetAsync()
        {
            lock (locker)
            {
                if (closed)
                    throw new ObjectDisposedException(GetType().Name);

                if (items.Count > 0)
                    return Task.FromResult(items.Dequeue());

                if (waiter != null)
                    throw new InvalidOperationException("AsyncProducerOneConsumer has one consumer only.");

                waiter = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
                return waiter.Task;
            }
        }

        /// <summary>
        /// Drops the queued items and ends the waiting consumer with ObjectDisposedException.
        /// </summary>
        public void Close()
        {
            TaskCompletionSource<T> toRelease;
            lock (locker)
            {
                if (closed)
                    return;
                closed = true;
                items.Clear();
                toRelease = waiter;
                waiter = null;
            }
            toRelease?.SetException(new ObjectDisposedException(GetType().Name));
        }

        public void Dispose()
        {
            Close();
        }
    }
}
