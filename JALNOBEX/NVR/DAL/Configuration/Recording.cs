/*
 * Row for one recording of a device, with its source, retention and enabled state, owning its
 * tracks and recording plans.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Recording
    {
        /// <summary>
        /// Track and RecordingPlan start empty so children can be added before the first save.
        /// </summary>
        public Recording()
        {
            this.Track = new HashSet<Track>();
            this.RecordingPlan = new HashSet<RecordingPlan>();
        }
    
        public string Id { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public long SourceType { get; set; }
        /// <summary>
        /// SourceId is a plain string with no navigation property, and SourceType is stored
        /// alongside it as a number.
        /// </summary>
        public string SourceId { get; set; }
        public string UserIdentifier { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string MaxRetention { get; set; }
        public Nullable<long> LastTimeSequence { get; set; }
    
        public virtual ICollection<Track> Track { get; set; }
        public virtual ICollection<RecordingPlan> RecordingPlan { get; set; }
        public virtual Device Device { get; set; }
    }
}
