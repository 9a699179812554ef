using System.Threading;
using System;

namespace JALNOBEX.NVR.Types.Statistics
{
    /// <summary>
    /// Measures a rate in kilobits per second. SetBits adds whole kilobits and starts the window
    /// when the total is empty. GetSample divides the total by the time since the window started
    /// and then empties it, returning 0 before any SetBits.
    /// </summary>
    public class BitRateAgrigator : BaseAgrigator
    {
        private int total = 0;
        private DateTime lastSetTime = DateTime.MinValue;

        public double GetSample(DateTime utcNow)
        {
            if (lastSetTime == DateTime.MinValue)
            {
                return 0.0;
            }

            // Elapsed time comes from the clock, not from utcNow; 1500 kbits after 2000 ms gives
            // 1500 * 1000 / 2000 = 750.
            double result = total * 1000 / (DateTime.UtcNow - lastSetTime).TotalMilliseconds;
            Interlocked.Exchange(ref total, 0);
            return result;
        }

        public void SetBits(int bits)
        {
            if (lastSetTime == DateTime.MinValue || total == 0)
            {
                lastSetTime = DateTime.UtcNow;
            }
            AddBits(bits);
        }

        public void SetBits(DateTime utcNow, int bits)
        {
            if (lastSetTime == DateTime.MinValue || total == 0)
            {
                lastSetTime = utcNow;
            }
            AddBits(bits);
        }

        private void AddBits(int bits)
        {
            // Amounts below 1000 bits still count as 1 kilobit; for example, 500 bits adds 1.
            int kbits = bits / 1000;
            if (kbits <= 0)
            {
                kbits = 1;
            }
            Interlocked.Add(ref total, kbits);
        }
    }
}
