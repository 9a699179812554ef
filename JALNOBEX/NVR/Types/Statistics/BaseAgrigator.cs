using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Statistics
{
    /// <summary>
    /// Anything that yields one numeric sample when asked at a given time.
    /// </summary>
    public interface BaseAgrigator
    {
        double GetSample(DateTime utcNow);
    }
}
