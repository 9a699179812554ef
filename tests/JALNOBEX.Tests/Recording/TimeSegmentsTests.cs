using System;
using System.Linq;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Recording.Common.TimeSegments.Search;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The time segments a track's recording is listed by.
    /// </summary>
    public class TimeSegmentsTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5, 0, 0, 0, DateTimeKind.Utc);

        private static TimeSegment Segment(int fromMinute, int toMinute, ulong sequence = 1)
        {
            return new TimeSegment(sequence, Day.AddMinutes(fromMinute), Day.AddMinutes(toMinute), Day.AddMinutes(fromMinute));
        }

        [Fact]
        public void ARecordKeepsTheSegmentToTheMillisecond()
        {
            var segment = new TimeSegment(7, Day.AddMilliseconds(1234), Day.AddMinutes(3).AddMilliseconds(5), Day.AddMilliseconds(1000));

            var read = TimeSegmentsUtil.FromRecord(TimeSegmentsUtil.MakeRecord(segment));

            Assert.Equal(segment.TimeLineSequence, read.TimeLineSequence);
            Assert.Equal(segment.Start, read.Start);
            Assert.Equal(segment.End, read.End);
            Assert.Equal(segment.ContiguesTime, read.ContiguesTime);
        }

        [Fact]
        public void ASegmentIsTrimmedToTheSearchedRange()
        {
            var segment = Segment(10, 50);
            Assert.True(segment.Overlaps(Day.AddMinutes(40), Day.AddMinutes(60)));
            Assert.False(segment.Overlaps(Day.AddMinutes(50), Day.AddMinutes(60)));

            segment.Trim(Day.AddMinutes(20), Day.AddMinutes(30));
            Assert.Equal(Day.AddMinutes(20), segment.Start);
            Assert.Equal(Day.AddMinutes(30), segment.End);
        }

        [Fact]
        public void SegmentsOfSeveralVolumesAreMergedByStartTime()
        {
            var merged = new TimeSegmentsEnumerablesEnumerable(new[]
            {
                new[] { Segment(0, 5), Segment(20, 25) }.AsEnumerable(),
                new[] { Segment(10, 15) },
                new TimeSegment[0],
                new[] { Segment(5, 8), Segment(30, 31) }
            });

            Assert.Equal(new[] { 0, 5, 10, 20, 30 }, merged.Select(s => (int)(s.Start - Day).TotalMinutes));
        }

        [Fact]
        public void TouchingSegmentsBecomeOneRecordedSection()
        {
            var sections = new TimeSegmentsToSectionsEnumerable(new[] { Segment(0, 5), Segment(5, 9), Segment(12, 15) }, TimeSpan.FromMinutes(1)).ToArray();

            Assert.Equal(2, sections.Length);
            Assert.Equal(Day.AddMinutes(9), sections[0].EndTime);
            Assert.Equal(Day.AddMinutes(12), sections[1].StartTime);
        }
    }
}
