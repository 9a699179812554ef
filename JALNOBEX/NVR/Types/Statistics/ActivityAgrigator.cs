/*
 * Reports what percentage of active/inactive reports were active since the sample was last read.
 * GetSample takes the value and leaves -1 in its place, and returns 0 if no report came in
 * between. The next SetActive sees -1 and starts a new count.
 */
using System;
using System.Threading;
using JALNOBEX.NVR.Types.Analytics;

namespace JALNOBEX.NVR.Types.Statistics
{
    public class ActivityAgrigator : BaseAgrigator
    {
        private int totalActive = 0;
        private int count = 0;
        private float sample = 0;

        public double GetSample(DateTime utcNow)
        {
            float result = Interlocked.Exchange(ref sample, -1.0f);
            return result < 0.0f ? 0.0f : result;
        }

        public void SetActive(DateTime utcNow, bool active)
        {
            if (sample < 0)
            {
                //Start new sample
                this.count = 0;
                this.totalActive = 0;
            }
            Interlocked.Increment(ref this.count);
            if (active)
            {
                Interlocked.Increment(ref this.totalActive);
            }
            // For example, reports of true, false, true give 100 * 2 / 3, about 66.7.
            Interlocked.Exchange(ref this.sample, 100f * totalActive / count);
        }
    }
}
