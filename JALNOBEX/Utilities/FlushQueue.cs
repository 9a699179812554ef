using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JALNOBEX.Utilities
{
    /// <summary>
    /// Batches items and hands them to OnFlush when the count exceeds size or timeout elapses after
    /// the first item of a batch.
    /// </summary>
    public class FlushQueue<T>
    {
        private readonly int size;
        private readonly ConcurrentQueue<T> queue;
        private readonly Timer timer;
        private volatile int timerOn;
        private volatile int purging;
        private readonly ReaderWriterLockSlim timerLockSlim;
        private TimeSpan timeout;

        public event Func<IEnumerable<T>, Task> OnFlush;

        public FlushQueue(int size, TimeSpan timeout)
        {
            this.size = size;
            this.timeout = timeout;

            queue = new ConcurrentQueue<T>();
            // Created stopped; the period is unused because InternalEnqueue arms it as a one-shot.
            timer = new Timer(this.OnTimeout, null, Timeout.Infinite, (int)timeout.TotalMilliseconds);
            timerLockSlim = new ReaderWriterLockSlim();
        }

        private void OnTimeout(object state)
        {
            Purge();
        }

        public void Enqueue(T t)
        {
            InternalEnqueue(t);
        }

        public void Enqueue(IEnumerable<T> array)
        {
            foreach (var t in array)
            {
                InternalEnqueue(t);
            }
        }

        private void InternalEnqueue(T t)
        {
            // Enqueue takes the read lock so many producers run together, while Purge's write lock
            // makes its timer disarm exclusive with the enqueue-and-arm step.
            timerLockSlim.EnterReadLock();
            try
            {
                queue.Enqueue(t);
                // Only the producer that moves timerOn from 0 to 1 arms the timer, so the timeout
                // counts from the batch's first item.
                if (Interlocked.CompareExchange(ref timerOn, 1, 0) == 0)
                {
                    timer.Change((int)timeout.TotalMilliseconds, Timeout.Infinite);
                }
            }
            finally
            {
                timerLockSlim.ExitReadLock();
            }

            if (queue.Count > size)
            {
                Purge();
            }
        }

        private void Purge()
        {
            // At most one purge runs; a purge triggered meanwhile is skipped, and items left
            // behind wait for the timer that the running purge arms again when it ends.
            if (Interlocked.CompareExchange(ref purging, 1, 0) == 0)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        var dequeue = new List<T>();
                        while (queue.TryDequeue(out var t))
                        {
                            dequeue.Add(t);
                        }

                        // using write lock before exchanging
                        timerLockSlim.EnterWriteLock();
                        try
                        {
                            // The timer is disarmed only if nothing arrived since draining;
                            // otherwise timerOn stays set and the end of the purge arms the
                            // timer for those items.
                            if (queue.IsEmpty && Interlocked.CompareExchange(ref timerOn, 0, 1) == 1)
                            {
                                timer.Change(Timeout.Infinite, Timeout.Infinite);
                            }
                        }
                        finally
                        {
                            timerLockSlim.ExitWriteLock();
                        }

                        if (dequeue.Any())
                        {
                            var onFlush = OnFlush;
                            if (onFlush != null)
                            {
                                // An exception from OnFlush loses the drained batch; finally still
                                // clears purging.
                                await onFlush(dequeue);
                            }
                        }

                    }
                    finally
                    {
                        purging = 0;
                        // Items that came after the drain may have no timer left: the one-shot
                        // timer may have fired already, into this purge or a skipped one.
                        if (!queue.IsEmpty)
                        {
                            timer.Change((int)timeout.TotalMilliseconds, Timeout.Infinite);
                        }
                    }
                });
            }
        }
    }
}
