using System;

namespace JALNOBEX.Recording.Common.TimeSegments
{
    /// <summary>
    /// Keeps the segment a recording file is writing, so its end can move as frames arrive.
    /// </summary>
    public class TimeSegmentHolder
    {
        private TimeSegment segment;

        public TimeSegmentHolder(TimeSegment segment)
        {
            this.segment = segment;
        }

        public TimeSegment Segment => this.segment;

        public void Update(DateTime end)
        {
            this.segment.UpdateEnd(end);
        }
    }
}
