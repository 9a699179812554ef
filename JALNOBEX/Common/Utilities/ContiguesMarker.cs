using System;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Remembers when the current run of contiguous frames began. SetOnce starts a run at the
    /// given time when none is open and stamps a frame with the run start (or the frame's own,
    /// later, run start); Set starts a new run; Reset closes the run so the next frame starts one.
    /// </summary>
    public class ContiguesMarker
    {
        private readonly object locker = new object();
        private DateTime start = DateTime.MinValue;

        /// <summary>
        /// The run start to stamp on a frame: the open run's start, or time when no run is open
        /// (which then opens one); a later contigues time the frame already carries wins.
        /// </summary>
        public DateTime SetOnce(DateTime time, DateTime contiguesTime = default(DateTime))
        {
            lock (locker)
            {
                if (start == DateTime.MinValue)
                    start = time;
                return contiguesTime > start ? contiguesTime : start;
            }
        }

        public DateTime Set(DateTime time)
        {
            lock (locker)
            {
                start = time;
                return start;
            }
        }

        public void Reset()
        {
            lock (locker)
            {
                start = DateTime.MinValue;
            }
        }
    }
}
