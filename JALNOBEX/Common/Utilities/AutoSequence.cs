using System.Threading;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Thread-safe running number: Inc returns 1, 2, 3... and Reset starts again.
    /// </summary>
    public class AutoSequence
    {
        private int value;

        public int Inc()
        {
            return Interlocked.Increment(ref value);
        }

        public void Reset()
        {
            Interlocked.Exchange(ref value, 0);
        }
    }
}
