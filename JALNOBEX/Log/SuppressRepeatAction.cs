using System;

namespace JALNOBEX.Log
{
    /// <summary>
    /// Runs an action at most once in each time-out window: a call that comes before the window
    /// since the last run has passed is a repeat and is dropped.
    /// </summary>
    public class SuppressRepeatAction
    {
        private readonly TimeSpan timeOut;
        private readonly object sync = new object();
        private DateTime lastRun = DateTime.MinValue;

        public SuppressRepeatAction(TimeSpan timeOut)
        {
            this.timeOut = timeOut;
        }

        public void Suppress(Action action)
        {
            lock (sync)
            {
                DateTime now = DateTime.UtcNow;
                if (now - lastRun < timeOut)
                    return;
                lastRun = now;
            }
            action();
        }
    }
}
