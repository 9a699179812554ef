using System;
using System.Threading;

namespace JALNOBEX.NVR.Types.Statistics
{
    public interface ISampleTimer
    {
        event Action<DateTime> OnTick;
    }

    /// <summary>
    /// A one-shot timer that re-arms itself after raising OnTick, which gives a repeating tick at
    /// the given interval. Nothing fires until Start is called. It re-arms only after the handlers
    /// return, so ticks do not overlap, and each period counts from the end of the last tick.
    /// </summary>
    public class BaseTimer : ISampleTimer
    {
        private readonly Timer timer;
        private readonly TimeSpan time;
        private readonly object locker = new object();
        public event Action<DateTime> OnTick;
        public BaseTimer(TimeSpan time)
        {
            this.time = time;
            // A due time and period of -1 create the timer disabled.
            timer = new Timer((o) => OnTimer(), null, -1, -1);
        }

        private void OnTimer()
        {
            OnTick?.Invoke(DateTime.UtcNow);
            Start();
        }
        public void Start()
        {
            lock (locker)
            {
                // A period of -1 keeps it one-shot; OnTimer re-arms it after each tick.
                timer.Change((long)time.TotalMilliseconds, -1);
            }
        }

        public void Stop()
        {
            lock (locker)
            {
                timer.Change(-1, -1);
            }
        }

        public void Dispose()
        {
            lock (locker)
            {
                timer.Change(-1, -1);
                timer.Dispose();
            }
        }
    }
}
