/*
 * Joins one Recording to one Schedule, carrying its settings and event conditions as text along
 * with an optional Order.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class RecordingPlan
    {
        /// <summary>
        /// Unlike most rows here, the key is a long.
        /// </summary>
        public long Id { get; set; }
        public string RecordingId { get; set; }
        public string ScheduleId { get; set; }
        public string RecordingSettings { get; set; }
        public string EventRecordingConditions { get; set; }
        public Nullable<long> Order { get; set; }
    
        public virtual Recording Recording { get; set; }
        public virtual Schedule Schedule { get; set; }
    }
}
