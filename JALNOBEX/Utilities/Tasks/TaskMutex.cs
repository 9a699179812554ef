using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Utilities.Tasks
{
    /// <summary>
    /// Async mutual exclusion: Lock runs one action at a time, in arrival order, without blocking a
    /// thread while waiting. With a canEnter condition, an action that arrives when it is false
    /// is not run.
    /// </summary>
    public class TaskMutex
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);
        private readonly Func<bool> canEnter;
        private readonly ILogger logger;

        public TaskMutex()
            : this(null, null)
        {
        }

        public TaskMutex(Func<bool> canEnter, ILogger logger)
        {
            this.canEnter = canEnter;
            this.logger = logger ?? new NullLog();
        }

        /// <summary>
        /// Runs the action alone; the lock is released when its task ends, also when it fails, and
        /// the failure reaches the caller.
        /// </summary>
        public async Task Lock(Func<Task> action, string name = null)
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                if (canEnter != null && !canEnter())
                {
                    logger.Write(LogLevel.WARN, "TaskMutex - {0} not run, the lock no longer accepts work.", name ?? string.Empty);
                    return;
                }

                await action().ConfigureAwait(false);
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
