/*
 * Plain data classes for a recording and its tracks and recording plans, which point back to it by
 * RecordingId.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.Types.MoveDevice
{
    public class Recording
    {
        /// <summary>
        /// Both collections start as empty HashSets, so code can add tracks and plans to a new
        /// Recording without creating the collections first.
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
        public string SourceId { get; set; }
        public string UserIdentifier { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string MaxRetention { get; set; }
        /// <summary>
        /// LastTimeSequence may be null, which keeps "not set" distinct from zero.
        /// </summary>
        public Nullable<long> LastTimeSequence { get; set; }
        public ICollection<Track> Track { get; set; }
        public ICollection<RecordingPlan> RecordingPlan { get; set; }
    }

    public class Track
    {
        public long Id { get; set; }
        public string RecordingId { get; set; }
        public string SourceTag { get; set; }
        public string Description { get; set; }
        public long MediaType { get; set; }
        /// <summary>
        /// State is a raw long, not a typed enum, so any value can be stored here.
        /// </summary>
        public long State { get; set; }
    }

    public class RecordingPlan
    {
        public long Id { get; set; }
        public string RecordingId { get; set; }
        public string ScheduleId { get; set; }
        public string RecordingSettings { get; set; }
        public string EventRecordingConditions { get; set; }
        /// <summary>
        /// Order may be null, which keeps "no order given" distinct from an order of zero.
        /// </summary>
        public Nullable<long> Order { get; set; }
    }
}
