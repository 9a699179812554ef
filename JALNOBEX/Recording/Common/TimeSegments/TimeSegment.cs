using System;
using JALNOBEX.Recording.Common.Files;

namespace JALNOBEX.Recording.Common.TimeSegments
{
    /// <summary>
    /// One stretch of continuous recording on a track: its timeline sequence, start and end, and
    /// the contiguous-time stamp the frames of the stretch share. A value type; TimeSegmentHolder
    /// keeps one that grows.
    /// </summary>
    public struct TimeSegment
    {
        /// <summary>
        /// Separates the media file prefix from the segment part in segment file names.
        /// </summary>
        public const char DatesSeparator = '_';

        public TimeSegment(ulong timeLineSequence, DateTime start, DateTime contiguesTime)
            : this(timeLineSequence, start, start, contiguesTime)
        {
        }

        public TimeSegment(ulong timeLineSequence, DateTime start, DateTime end, DateTime contiguesTime)
        {
            this.TimeLineSequence = timeLineSequence;
            this.Start = start;
            this.End = end;
            this.ContiguesTime = contiguesTime;
        }

        public ulong TimeLineSequence { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public DateTime ContiguesTime { get; private set; }

        public void UpdateEnd(DateTime end)
        {
            this.End = end;
        }

        /// <summary>
        /// True when some of the segment lies strictly inside min..max.
        /// </summary>
        public bool Overlaps(DateTime min, DateTime max)
        {
            return this.Start < max && this.End > min;
        }

        /// <summary>
        /// Cuts the segment to min..max.
        /// </summary>
        public void Trim(DateTime min, DateTime max)
        {
            if (this.Start < min)
                this.Start = min;
            if (this.End > max)
                this.End = max;
        }

        /// <summary>
        /// The segment part of a segment file name: "sequence.start.milliseconds.end", the times
        /// of day in FilesUtils.TimeFormat (PathBuilder reads the sequence, start and end back).
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", this.TimeLineSequence, this.Start.ToString(FilesUtils.TimeFormat),
                (long)(this.End - this.Start).TotalMilliseconds, this.End.ToString(FilesUtils.TimeFormat));
        }
    }
}
