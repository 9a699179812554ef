namespace JALNOBEX.Recording.Manager.Recordings
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using JALNOBEX.NVR;

    /// <summary>
    /// A queue that allow awaiting for a frame to be available.
    /// This queue is not thread save, and "TryEnqueue" and "BlockAsync" must be called from the same thread.
    /// </summary>
    internal class AsyncFramesQueue : FramesQueue
    {
        /// <summary>
        /// Shared already-finished task returned when no waiting is needed.
        /// </summary>
        private static readonly Task<bool> completed = Task.FromResult(true);

        private Timer timeOutTimer = null;
        private TaskCompletionSource<bool> waiter = new TaskCompletionSource<bool>();
        private object locker = new object();

        public AsyncFramesQueue(int maxFrames) : base(maxFrames)
        {
            // Created stopped; BlockAsync arms it for each wait.
            timeOutTimer = new Timer(OnTimeout, null, Timeout.Infinite,Timeout.Infinite);
        }

        private void SetTimer(int timeOut)
        {
            lock (locker)
            {
                timeOutTimer.Change(timeOut, Timeout.Infinite);
            }
        }

        /// <summary>
        /// At the time out the Async function returned with result 'false'.
        /// </summary>
        /// <param name="source"></param>
        public void OnTimeout(Object source)
        {
            ReleaseBlock(false);
        }

        public bool TryEnqueueAndSignal(JALNOBEX.NVR.Frame frame)
        {
            var res = TryEnqueue(frame);
            if (res)
            {
                ReleaseBlock(true);
            }
            return res;
        }

        /// <summary>
        /// Takes the waiter under the lock so only one caller completes it; the result is set on
        /// the thread pool so continuations do not run on the caller's thread.
        /// </summary>
        public void ReleaseBlock(bool res)
        {
            TaskCompletionSource<bool> consumer = null;
            lock (locker)
            {
                consumer = waiter;
                waiter = null;
            }

            if (consumer != null)
            {
                Task.Run(() => consumer.TrySetResult(res));
            }
        }

        /// <summary>
        /// Returns the finished true task at once when frames are queued or the queue is disposed;
        /// otherwise it completes with true on a new frame and false on timeout.
        /// </summary>
        public Task<bool> BlockAsync(TimeSpan timeOut)
        {
            Task<bool> task;
            if (IsEmpty == false || disposed)
            {
                return completed;
            }

            lock (locker)
            {
                // The timer is armed before the waiter is replaced, under the same lock that
                // ReleaseBlock uses.
                timeOutTimer.Change((int)timeOut.TotalMilliseconds, Timeout.Infinite);
                waiter = new TaskCompletionSource<bool>();
                task = waiter.Task;
            };

            return task;
        }

        public override void Dispose()
        {
            // Set first so any later BlockAsync returns at once instead of waiting.
            disposed = true;
            SetTimer(Timeout.Infinite);  // Stop time Out
            ReleaseBlock(true);          // release a waiting task
            while (ReleaseFrame());      // release all frames in queue
        }
    }
}
