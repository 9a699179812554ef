/*
 * Yields the stored segments of a track folder within [min, max], each trimmed to that range.
 * Segments from the day .tsf files come first, in date order. The still open segment encoded in
 * the .osf file name comes last. Bounds are cut to whole milliseconds, and each day file is read
 * only when the enumeration reaches it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JALNOBEX.Common.Extentions;

namespace JALNOBEX.Recording.Common.TimeSegments.Search
{
    public class TimeSegmentsFolderEnumerable : IEnumerable<TimeSegment>
    {
        private readonly DateTime min;
        private readonly DateTime max;
        private readonly string segmentsPath;

        public TimeSegmentsFolderEnumerable(string segmentsPath) : this(segmentsPath, DateTime.MinValue, DateTime.MaxValue) { }
        public TimeSegmentsFolderEnumerable(string segmentsPath, DateTime min, DateTime max)
        {
            this.segmentsPath = segmentsPath;
            this.min = min.Truncate(TimeSpan.FromMilliseconds(1));
            this.max = max.Truncate(TimeSpan.FromMilliseconds(1));
        }

        public IEnumerator<TimeSegment> GetEnumerator()
        {
            // An empty or inverted range yields nothing and never touches the folder.
            if (min >= max)
                yield break;

            var filesEnumerable = new TimeSegmentFilesEnumerable(segmentsPath, min, max);
            foreach (var file in filesEnumerable)
            {
                var segmentsEnumerable = new TimeSegmentsEnumerable(file, min, max);
                foreach (var segment in segmentsEnumerable)
                {
                    yield return segment;
                }
            }

            // Checked here because Directory.GetFiles throws for a missing folder, while the .tsf
            // listing above simply yields nothing.
            if (!Directory.Exists(segmentsPath))
                yield break;

            // Only the first .osf file returned is used.
            var openSegmentFile = Directory
                .GetFiles(segmentsPath, "*.osf")
                .FirstOrDefault();

            if (!string.IsNullOrEmpty(openSegmentFile))
            {
                var segment = TimeSegmentsUtil.FromRecord(Path.GetFileNameWithoutExtension(openSegmentFile));
                if (segment.Overlaps(min, max))
                {
                    segment.Trim(min, max);
                    yield return segment;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
