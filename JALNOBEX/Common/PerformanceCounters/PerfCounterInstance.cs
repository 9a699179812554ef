using System;
using System.Diagnostics;

namespace JALNOBEX.Common.PerformanceCounters
{
    /// <summary>
    /// A value that can be counted.
    /// </summary>
    public interface IPerfCounter
    {
        void Update(long value);

        void Increment(long by = 1);
    }

    /// <summary>
    /// Counts nothing; stands in where no counter is wanted.
    /// </summary>
    public class NullPerfCounter : IPerfCounter
    {
        public void Update(long value)
        {
        }

        public void Increment(long by = 1)
        {
        }
    }

    /// <summary>
    /// One counter of a category for one instance (a stream, a recording, "Total"). When the
    /// category is disabled it counts nothing. With removeInstance, Dispose removes the instance
    /// from the category.
    /// </summary>
    public class PerfCounterInstance : IPerfCounter, IDisposable
    {
        private readonly bool removeInstance;
        private PerformanceCounter counter;

        public PerfCounterInstance(PerfCountersBase category, string counterName, string instanceName, bool removeInstance = false)
        {
            this.removeInstance = removeInstance;
            counter = category.CreateCounter(counterName, instanceName);
        }

        public void Update(long value)
        {
            var c = counter;
            if (c != null)
                c.RawValue = value;
        }

        public void Increment(long by = 1)
        {
            counter?.IncrementBy(by);
        }

        public void Dispose()
        {
            var c = counter;
            counter = null;
            if (c == null)
                return;

            try
            {
                if (removeInstance)
                    c.RemoveInstance();
            }
            catch (NotImplementedException)
            {
                // Mono keeps counter instances without removal; the instance ends with the process.
            }
            finally
            {
                c.Dispose();
            }
        }
    }
}
