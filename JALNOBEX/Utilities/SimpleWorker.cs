/*
 * Runs an async action in a background loop once per trigger. The constructor starts the loop at
 * once, and each pass waits on an AsyncFifoAutoResetEvent, then runs the action with a fresh
 * cancellation token. When the action throws, onFail gets the exception and the loop pauses for
 * retryInterval before waiting for the next trigger, so a failure is not retried on its own.
 * Trigger cancels the running action or pause through Abort before signalling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Synchronization;

namespace JALNOBEX.Utilities
{
    public class SimpleWorker
    {
        private readonly TimeSpan retryInterval;
        private Func<CancellationToken, Task> action;
        private Action<Exception, CancellationToken> onFail;
        /// <summary>
        /// Replaced on each pass and disposed by its using block when the pass ends; Abort reads it
        /// from other threads.
        /// </summary>
        private volatile CancellationTokenSource cancellationSrc;
        private AsyncFifoAutoResetEvent trigger;
        private bool dispose;

        public SimpleWorker(Func<CancellationToken, Task> action, Action<Exception, CancellationToken> onFail, TimeSpan retryInterval)
        {
            this.action = action;
            this.onFail = onFail;
            this.retryInterval = retryInterval;
            trigger = new AsyncFifoAutoResetEvent();
            SystemTask.FireAndForget(Job);
        }

        public async Task Job()
        {
            while (!dispose)
            {
                await trigger.WaitAsync();
                using (cancellationSrc = new CancellationTokenSource())
                {
                    try
                    {
                        await action(cancellationSrc.Token);
                        continue;
                    }
                    catch (Exception exception)
                    {
                        try
                        {
                            onFail(exception, cancellationSrc.Token);
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    try
                    {
                        // A Trigger during this pause cancels it, so the next signalled run does
                        // not wait out the full interval.
                        await Task.Delay(retryInterval, cancellationSrc.Token);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag and wakes the loop; a loop woken from its wait still runs the action once
        /// before the loop check sees the flag and ends.
        /// </summary>
        public void Dispose()
        {
            dispose = true;
            Trigger();
        }

        public void Abort()
        {
            try
            {
                cancellationSrc?.Cancel();
            }
            catch (ObjectDisposedException)
            {
                // The last run has already finished; there is nothing to cancel.
            }
        }

        public void Trigger()
        {
            Abort();
            trigger.Set();
        }
    }
}
