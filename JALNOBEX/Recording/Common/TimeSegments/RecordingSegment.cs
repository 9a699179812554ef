using System;

namespace JALNOBEX.Recording.Common.TimeSegments
{
    /// <summary>
    /// A time segment read from a segment file name, with the media file it belongs to.
    /// </summary>
    public class RecordingSegment
    {
        public RecordingSegment(TimeSegment segmentInfo, string mediaFileName)
        {
            this.SegmentInfo = segmentInfo;
            this.MediaFileName = mediaFileName;
        }

        public TimeSegment SegmentInfo { get; }

        public string MediaFileName { get; }

        public DateTime Start => this.SegmentInfo.Start;

        public DateTime End => this.SegmentInfo.End;

        public override string ToString()
        {
            return $"{this.Start:O} .. {this.End:O}";
        }
    }
}
