using System.Threading;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// IsFirstTime is true for the first call only, whichever thread makes it.
    /// </summary>
    public class FirstTimeChecker
    {
        private int called;

        public bool IsFirstTime()
        {
            return Interlocked.Exchange(ref called, 1) == 0;
        }
    }
}
