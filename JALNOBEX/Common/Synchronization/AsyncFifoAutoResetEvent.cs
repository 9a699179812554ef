/*
 * Awaitable auto-reset event: WaitAsync consumes a stored signal or queues a completion source
 * with the caller's ExecutionContext, and Set releases the oldest queued waiter or stores one
 * signal if none waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Synchronization
{
    /// <summary>
    /// An AutoReset event releasing its waiters in first-in-first-out order.
    /// </summary>
    public class AsyncFifoAutoResetEvent
    {
        private readonly Queue<Tuple<TaskCompletionSource<bool>, ExecutionContext>> waits = new Queue<Tuple<TaskCompletionSource<bool>, ExecutionContext>>();
        /// <summary>
        /// Starts true, so the first WaitAsync completes at once.
        /// </summary>
        private volatile bool signaled = true;
        private static readonly Task completed = Task.FromResult(true);

        /// <summary>
        /// AutoReset event wait task.
        /// </summary>
        /// <returns></returns>
        public Task WaitAsync()
        {
            lock (waits)
            {
                if (signaled)
                {
                    signaled = false;
                    return completed;
                }
                else
                {
                    var tcs = new TaskCompletionSource<bool>();
                    waits.Enqueue(Tuple.Create(tcs, ExecutionContext.Capture()));
                    return tcs.Task;
                }
            }
        }

        /// <summary>
        /// Set AutoReset event.
        /// </summary>
        public void Set()
        {
            Tuple<TaskCompletionSource<bool>, ExecutionContext> toRelease = null;
            lock (waits)
                if (waits.Any())
                {
                    // Handing the signal straight to a waiter leaves signaled false, so no new
                    // WaitAsync can also pass.
                    toRelease = waits.Dequeue();
                }
                else if (!signaled)
                {
                    signaled = true;
                }

            if (toRelease != null)
            {
                // The waiter is completed on a pool task under its captured context, after the
                // lock is released, so its continuations do not run inline in Set; faults are
                // logged at debug level.
                Task.Run(() => ExecutionContext.Run(toRelease.Item2, _ => toRelease.Item1.SetResult(true), null)).LogIfFault(LogLevel.DEBUG, "AsyncFifoAutoResetEvent - Set");
            }
        }
    }
}
