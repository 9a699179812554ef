/*
 * Holds a key together with the stack trace captured when it was set, plus a map from string names
 * to reader-writer locks.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace JALNOBEX.Common.Locks
{
    internal class Memento
    {
        public string StackTrace { get; private set; }
        public string Key { get; private set; }

        public void CurrentStackDefaultLog(string key)
        {
            // Passing true includes file and line details where symbols are available.
            StackTrace = new StackTrace(true).ToString();
            Key = key;
        }

        public ConcurrentDictionary<string, ReaderWriterLockSlim> Locks { get; } = new ConcurrentDictionary<string, ReaderWriterLockSlim>();
    }
}
