using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace JALNOBEX.Common.BasicThreadPool
{
    /// <summary>
    /// Threads of their own for work that runs long or blocks (file writes, storage sweeps), so it
    /// does not hold the .NET thread pool. A work item goes to an idle thread, or to a new one
    /// when all are busy; threads beyond the first ones (PreLoad) end after a minute idle. Stop
    /// lets the queued work finish and ends the threads; later work starts the pool again.
    /// </summary>
    public static class LongRuningThreadPool
    {
        private static readonly TimeSpan IdleTimeout = TimeSpan.FromMinutes(1);
        private static readonly int MinThreads = Math.Max(2, Environment.ProcessorCount);

        private static readonly object locker = new object();
        private static Pool current = new Pool();
        private static int threadNumber;

        /// <summary>
        /// One run of the pool, from its start to Stop.
        /// </summary>
        private class Pool
        {
            public readonly BlockingCollection<Tuple<WaitCallback, object>> Work = new BlockingCollection<Tuple<WaitCallback, object>>();
            public readonly List<Thread> Threads = new List<Thread>();
            public int Idle;
        }

        public static void QueueUserWorkItem(WaitCallback callback, object state = null)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));

            lock (locker)
            {
                current.Work.Add(Tuple.Create(callback, state));
                if (current.Idle == 0)
                    StartThread(current);
            }
        }

        /// <summary>
        /// Starts the first threads ahead of the work.
        /// </summary>
        public static void PreLoad()
        {
            lock (locker)
            {
                while (current.Threads.Count < MinThreads)
                    StartThread(current);
            }
        }

        public static void Stop()
        {
            Pool stopped;
            Thread[] running;
            lock (locker)
            {
                stopped = current;
                current = new Pool();
                stopped.Work.CompleteAdding();
                running = stopped.Threads.ToArray();
            }

            foreach (var thread in running)
                if (thread != Thread.CurrentThread)
                    thread.Join();
        }

        private static void StartThread(Pool pool)
        {
            var thread = new Thread(() => Worker(pool))
            {
                IsBackground = true,
                Name = "JALNOBEX: LongRuningThreadPool " + Interlocked.Increment(ref threadNumber)
            };
            pool.Threads.Add(thread);
            pool.Idle++;
            thread.Start();
        }

        private static void Worker(Pool pool)
        {
            var logger = TenantLocator.ResolveLog("Common.LongRuningThreadPool");
            try
            {
                while (true)
                {
                    Tuple<WaitCallback, object> item;
                    if (!pool.Work.TryTake(out item, IdleTimeout))
                    {
                        if (pool.Work.IsCompleted)
                            return;
                        lock (locker)
                        {
                            // Idle threads above the first ones end.
                            if (pool.Threads.Count > MinThreads)
                                return;
                        }
                        continue;
                    }

                    lock (locker)
                        pool.Idle--;
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("LongRuningThreadPool - a work item failed. ", ex);
                    }
                    finally
                    {
                        lock (locker)
                            pool.Idle++;
                    }
                }
            }
            finally
            {
                lock (locker)
                {
                    pool.Idle--;
                    pool.Threads.Remove(Thread.CurrentThread);
                }
            }
        }
    }
}
