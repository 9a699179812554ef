/*
 * Cloneable recording period from StartTime to EndTime, with a ShortenedPeriod flag.
 */
namespace JALNOBEX.Common.Types
{
    using System;
    public interface ITimeLinedRecordingPeriod : ICloneable
    {
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
        bool ShortenedPeriod { get; set; }
    }
}
