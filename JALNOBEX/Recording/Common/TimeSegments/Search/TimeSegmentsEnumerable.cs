/*
 * Reads one .tsf file and yields the segments that overlap [min, max], each trimmed to that range.
 * A missing bound means the widest range, and both bounds are cut to whole milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Recording.Common.Files;

namespace JALNOBEX.Recording.Common.TimeSegments.Search
{
    internal class TimeSegmentsEnumerable : IEnumerable<TimeSegment>
    {
        public static string DateTimeFormat = "yyyy-MM-ddTHH-mm-ss`fff";

        private readonly string filePath;
        private readonly DateTime min;
        private readonly DateTime max;

        public TimeSegmentsEnumerable(string path, DateTime? min, DateTime? max)
        {
            filePath = path;
            this.min = (min ?? DateTime.MinValue).Truncate(TimeSpan.FromMilliseconds(1));
            this.max = (max ?? DateTime.MaxValue).Truncate(TimeSpan.FromMilliseconds(1));
        }

        public IEnumerator<TimeSegment> GetEnumerator()
        {
            // An empty or inverted range yields nothing and never opens the file.
            if (min >= max)
                yield break;

            var records = File.ReadAllLines(filePath);
            foreach (var record in records)
            {
                var segment = TimeSegmentsUtil.FromRecord(record);
                if (segment.Overlaps(min, max))
                {
                    segment.Trim(min, max);
                    yield return segment;
                }

                // Lines are taken to be in time order, so reading stops once a segment reaches
                // max.
                if (segment.End >= max)
                    yield break;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
