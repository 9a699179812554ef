/*
 * Plain data holder for a recording task's start and end times, source and recording identifiers,
 * and track number.
 */
using System;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingTaskInfo
    {
        public DateTime TaskStartTime { set; get; }
        public DateTime TaskEndTime { set; get; }
        public string SourceUuid { set; get; }
        public string RecordingUuid { set;get; }
        public Int64 TrackId { set; get; }
    }
}
