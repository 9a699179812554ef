using System;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// The retry policy of a stream listener: at most MaxRetries attempts, Interval apart. The
    /// listener owns it and disposes it with itself.
    /// </summary>
    public class RetryByInterval : IDisposable
    {
        public RetryByInterval(TimeSpan interval, int maxRetries)
        {
            Interval = interval;
            MaxRetries = maxRetries;
        }

        public TimeSpan Interval { get; private set; }

        public int MaxRetries { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
