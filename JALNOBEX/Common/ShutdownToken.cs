using System;
using System.Threading;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Signals that the application is going down: Shutdown raises Shuttingdown once with the
    /// reason and releases every Wait.
    /// </summary>
    public class ShutdownToken
    {
        public enum ShutdownType
        {
            Stop,
            Restart,
            AutoRestart
        }

        private readonly ManualResetEventSlim shutdownEvent = new ManualResetEventSlim(false);
        private int inShutdown;

        public event Action<ShutdownType> Shuttingdown;

        public bool InShutdown
        {
            get { return Volatile.Read(ref inShutdown) != 0; }
        }

        /// <summary>
        /// Only the first call has an effect; later calls are ignored.
        /// </summary>
        public void Shutdown(ShutdownType shutdownType = ShutdownType.Stop)
        {
            if (Interlocked.Exchange(ref inShutdown, 1) != 0)
                return;

            try
            {
                Shuttingdown?.Invoke(shutdownType);
            }
            finally
            {
                shutdownEvent.Set();
            }
        }

        /// <summary>
        /// Blocks until Shutdown has been called.
        /// </summary>
        public void Wait()
        {
            shutdownEvent.Wait();
        }
    }
}
