/*
 * Groups performance counter instances into two structs: reuse and allocation counters, and
 * counters for file usage, frames in a file and queued frames.
 */
using JALNOBEX.Common.PerformanceCounters;

namespace JALNOBEX.Recording.Manager
{
    public struct NVRPerfCounters
    {
        public PerfCounterInstance reusePerfCounter;
        public PerfCounterInstance allocPerfCounter;
    }

    public struct RecordingPerfCounters
    {
        public PerfCounterInstance fileUsagePerfCounter;
        public PerfCounterInstance framesInFilePerfCounter;
        public PerfCounterInstance framesQueuePerfCounter;
    }
}
