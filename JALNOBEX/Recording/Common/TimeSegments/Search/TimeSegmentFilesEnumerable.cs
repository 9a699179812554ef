/*
 * Lazily lists the .tsf day files of a segments folder whose names parse to a date between the
 * dates of min and max, in name order. A missing folder yields nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Recording.Common.Repository;

namespace JALNOBEX.Recording.Common.TimeSegments.Search
{
    internal class TimeSegmentFilesEnumerable : IEnumerable<string>
    {
        private readonly DateTime min;
        private readonly DateTime max;
        private readonly string segmentsPath;

        public TimeSegmentFilesEnumerable(string segmentsPath) : this(segmentsPath, DateTime.MinValue, DateTime.MaxValue) { }
        public TimeSegmentFilesEnumerable(string segmentsPath, DateTime min, DateTime max)
        {
            this.min = min;
            this.max = max;
            this.segmentsPath = segmentsPath;
        }

        public IEnumerator<string> GetEnumerator()
        {
            if (Directory.Exists(segmentsPath))
            {
                // The early stop below relies on this name order matching date order.
                var files = Directory.EnumerateFiles(segmentsPath, "*.tsf", SearchOption.TopDirectoryOnly)
                      .OrderBy(f => f);
                foreach (var file in files)
                {
                    // Files whose names do not parse are skipped. The first parsed date after
                    // max.Date ends the listing.
                    if (PathBuilder.ParseTsfDatePath(file, out var segDate))
                    {
                        if (segDate >= min.Date)
                        {
                            if (segDate <= max.Date)
                                yield return file;
                            else
                                yield break;
                        }
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
