/*
 * Carries system-wide settings: whether HTTPS is used, the stream port range and a hardware flag,
 * all set once in the constructor with private setters.
 */
using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Common
{
    public class SystemGeneralData
    {
        public SystemGeneralData(bool isHttps, Range<int> streamPortRange, bool isValnebexHw)
        {
            this.IsHttps = isHttps;
            this.StreamPortRange = streamPortRange;
            this.IsValnebexHW = isValnebexHw;
        }

        public bool IsHttps{get; private set;}
        public Range<Int32> StreamPortRange { get; private set; }
        public bool IsValnebexHW { get; private set; }
    }
}
