using System;
using System.Globalization;
using System.IO;
using System.Linq;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.TimeSegments.Search;

namespace JALNOBEX.Recording.Common.TimeSegments
{
    /// <summary>
    /// The segments folder of a track and its records. A record is one segment as
    /// "sequence_start_end_contiguesTime", times in TimeSegmentsEnumerable.DateTimeFormat to the
    /// millisecond; it is a line of a day's TSF file and the name of the OSF file.
    /// </summary>
    public static class TimeSegmentsUtil
    {
        private const string SegmentsFolderName = "Segments";
        private const char RecordSeparator = '_';

        public static string SegmentsPath(string trackPath)
        {
            return Path.Combine(trackPath, SegmentsFolderName);
        }

        /// <summary>
        /// The full path of the track's open segment file, or null when there is none.
        /// </summary>
        public static string FindOpenSegmentFile(string segmentsPath)
        {
            if (!Directory.Exists(segmentsPath))
                return null;

            return Directory.GetFiles(segmentsPath, "*.osf").FirstOrDefault();
        }

        public static string MakeRecord(TimeSegment segment)
        {
            var format = TimeSegmentsEnumerable.DateTimeFormat;
            return string.Join(RecordSeparator.ToString(),
                segment.TimeLineSequence.ToString(CultureInfo.InvariantCulture),
                segment.Start.ToString(format, CultureInfo.InvariantCulture),
                segment.End.ToString(format, CultureInfo.InvariantCulture),
                segment.ContiguesTime.ToString(format, CultureInfo.InvariantCulture));
        }

        public static TimeSegment FromRecord(string record)
        {
            var elements = record.Trim().Split(RecordSeparator);
            if (elements.Length != 4)
                throw new FormatException("TimeSegmentsUtil.FromRecord: invalid segment record: " + record);

            return new TimeSegment(
                ulong.Parse(elements[0], CultureInfo.InvariantCulture),
                ParseTime(elements[1]),
                ParseTime(elements[2]),
                ParseTime(elements[3]));
        }

        /// <summary>
        /// Deletes the track's TSF files of days before date; failures are logged and skipped.
        /// </summary>
        public static void DeleteTimeSegmentFilesOlderThan(string trackPath, DateTime date, ILogger log)
        {
            var segmentsPath = SegmentsPath(trackPath);
            if (!Directory.Exists(segmentsPath))
                return;

            foreach (var file in Directory.GetFiles(segmentsPath, "*.tsf"))
            {
                if (PathBuilder.ParseTsfDatePath(file, out var fileDate) && fileDate.Date < date.Date)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        log.Write(LogLevel.Warn, "TimeSegmentsUtil - DeleteTimeSegmentFilesOlderThan: cannot delete {0}: {1}", file, e.Message);
                    }
                }
            }
        }

        private static DateTime ParseTime(string text)
        {
            return DateTime.ParseExact(text, TimeSegmentsEnumerable.DateTimeFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
