using System;
using System.Diagnostics;
using System.Linq;
using JALNOBEX.Log;

namespace JALNOBEX.Common.PerformanceCounters
{
    /// <summary>
    /// One Windows performance counter category (multi-instance) with its counters, created on
    /// first use when missing. Where the category cannot be reached (not Windows, no rights) the
    /// category is disabled: it is logged once and its counters count nothing.
    /// </summary>
    public abstract class PerfCountersBase
    {
        private readonly ILogger logger = TenantLocator.ResolveLog("Common.PerformanceCounters");

        protected PerfCountersBase(string categoryName, string categoryHelp, params string[] counterNames)
        {
            CategoryName = categoryName;
            CounterNames = counterNames;

            try
            {
                if (!PerformanceCounterCategory.Exists(categoryName))
                {
                    var counters = new CounterCreationDataCollection(
                        counterNames.Select(name => new CounterCreationData(name, name, PerformanceCounterType.NumberOfItems64)).ToArray());
                    PerformanceCounterCategory.Create(categoryName, categoryHelp, PerformanceCounterCategoryType.MultiInstance, counters);
                }
                Enabled = true;
            }
            catch (Exception ex)
            {
                Enabled = false;
                logger.Warn($"Performance counters '{categoryName}' are not available; they are not counted. ", ex);
            }
        }

        public string CategoryName { get; private set; }

        public string[] CounterNames { get; private set; }

        /// <summary>
        /// False when the category could not be reached.
        /// </summary>
        public bool Enabled { get; private set; }

        /// <summary>
        /// A writable counter of the category for the instance, or null when the category is
        /// disabled or the counter cannot be opened.
        /// </summary>
        internal PerformanceCounter CreateCounter(string counterName, string instanceName)
        {
            if (!Enabled)
                return null;

            try
            {
                return new PerformanceCounter(CategoryName, counterName, instanceName, false)
                {
                    InstanceLifetime = PerformanceCounterInstanceLifetime.Process
                };
            }
            catch (Exception ex)
            {
                logger.Warn($"Performance counter '{CategoryName}/{counterName}/{instanceName}' cannot be opened. ", ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Counters of the incoming camera streams: bit rate, frames per second and frames pooled.
    /// </summary>
    public class PerfCountersInStream : PerfCountersBase
    {
        public PerfCountersInStream()
            : base("JALNOBEX NVR In Streams", "Incoming camera streams", "BitRate", "FPS", "FramePool")
        {
        }
    }

    /// <summary>
    /// Counters of the recorder's files: files reused, files newly made and file buffers.
    /// </summary>
    public class PerfCountersNvr : PerfCountersBase
    {
        public PerfCountersNvr()
            : base("JALNOBEX NVR", "Recorder files", "FilesReuse", "FilesNew", "FilesBuffers")
        {
        }
    }

    /// <summary>
    /// Counters of each recording: file usage, frames in the file and frames queued.
    /// </summary>
    public class PerfCountersRecording : PerfCountersBase
    {
        public PerfCountersRecording()
            : base("JALNOBEX NVR Recordings", "Recordings", "FileUsage", "FileFrames", "FrameQueue")
        {
        }
    }
}
