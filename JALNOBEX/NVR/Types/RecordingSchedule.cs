/*
 * A recording schedule with an enabled flag, its plans and a retention period. The retention
 * period is shown both as a TimeSpan and as an ISO 8601 duration string.
 */
using System;
using System.Xml;

namespace JALNOBEX.NVR.Types
{
    public class RecordingSchedule
    {
        public Guid RecordingId { get; set; }
        public bool Enabled { get; set; }
        public RecordingPlan[] Plans { get; set; }
        public TimeSpan MaxRetention { get; set; }
        public string MaxRetentionIso
        {
            get
            {
                // XmlConvert writes an xs:duration, so a one-day retention becomes "P1D".
                return XmlConvert.ToString(MaxRetention);
            }
            set
            {
                // A malformed duration string makes XmlConvert throw FormatException before
                // MaxRetention is assigned.
                MaxRetention = XmlConvert.ToTimeSpan(value);
            }
        }
    }
}
