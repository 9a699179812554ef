using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Keeps the last few state entries (any object) of a component with the UTC time each was
    /// added, for status dumps; the oldest entry goes when the size is reached.
    /// </summary>
    public class HistoryDump
    {
        private readonly object locker = new object();
        private readonly Queue<KeyValuePair<DateTime, object>> entries = new Queue<KeyValuePair<DateTime, object>>();
        private readonly int size;

        public HistoryDump(int size)
        {
            this.size = Math.Max(1, size);
        }

        public void UpdateHistoryDump(object dump)
        {
            lock (locker)
            {
                if (entries.Count >= size)
                    entries.Dequeue();
                entries.Enqueue(new KeyValuePair<DateTime, object>(DateTime.UtcNow, dump));
            }
        }

        /// <summary>
        /// The entries, oldest first, each with its time.
        /// </summary>
        public object[] Dump()
        {
            lock (locker)
            {
                return entries.Select(e => new { Time = e.Key, State = e.Value }).ToArray();
            }
        }
    }
}
