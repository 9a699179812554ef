/*
 * Row for one schedule whose Periods are stored as text; RecordingPlan rows link it to recordings,
 * and that collection starts empty in the constructor.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Schedule
    {
        public Schedule()
        {
            this.RecordingPlan = new HashSet<RecordingPlan>();
        }
    
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Periods { get; set; }
        public long Type { get; set; }
        public bool Enable { get; set; }
    
        public virtual ICollection<RecordingPlan> RecordingPlan { get; set; }
    }
}
