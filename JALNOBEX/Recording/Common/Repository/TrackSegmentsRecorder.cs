/*
 * Stores the recorded time ranges of one track and walks its stored files in time order. Recording
 * keeps the latest, still growing segment only in the name of a single .osf file and renames that
 * file on every call. Finished segments are appended to one .tsf file per day, and reads go back
 * through TimeSegmentsFolderEnumerable over the same folder. For file walking,
 * TrackPathFileEnumerator steps through sorted files hour by hour within one path.
 * TrackMultiPathFileEnumerator merges several of them by the start time parsed from each file
 * name, and repositions the others whenever the direction of travel changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Recording.Common.TimeSegments.Search;
using JALNOBEX.Recording.Common.Volumes;
using FileInfo = System.IO.FileInfo;

namespace JALNOBEX.Recording.Common.Repository
{
    /// <summary>
    /// Records OSF (Open Segment File) and TSF files.
    ///
    /// The last segment is kept in the name of the OSF file, which is renamed as the segment grows.
    /// Completed segments are appended to TSF files, one file per day.
    /// </summary>
    public class TrackSegmentsRecorder
    {
        private static readonly ILogger log = TenantLocator.ResolveLog("JALNOBEX.Recording.Common.Repository");
        private readonly string trackSegmentsPath;
        /// <summary>
        /// Full path of the current .osf file. It is empty until the first call finds it in the
        /// folder, and it changes only after a rename or create succeeds.
        /// </summary>
        private string openSegmentFileName;
        /// <summary>
        /// Serialises the whole lookup, merge, rename and append sequence, so concurrent calls on
        /// one instance never work on the same .osf name at once.
        /// </summary>
        private readonly object writeLock = new object();

        public TrackSegmentsRecorder(string trackPath)
        {
            trackSegmentsPath = TimeSegmentsUtil.SegmentsPath(trackPath);
        }

        /// <summary>
        /// Merges the incoming segments with the open segment. The newest piece is kept in the .osf
        /// file name, and every earlier piece is appended to the .tsf file of its day. Passing
        /// startNewSegment as true closes the open segment even when the first new segment would
        /// continue it.
        /// </summary>
        public void RecordTimeSegments(IEnumerable<TimeSegment> segments, bool startNewSegment)
        {
            var timeSegments = segments
                .OrderBy(s => s.Start)
                .ToList();

            // An empty batch returns before taking the lock, so the .osf file is neither looked up
            // nor renamed.
            if (!timeSegments.Any())
                return;

            lock (writeLock)
            {
                if (string.IsNullOrEmpty(openSegmentFileName))
                {
                    // The first call on a new instance picks up an .osf file already present in
                    // the folder, so recording continues that open segment.
                    openSegmentFileName = TimeSegmentsUtil.FindOpenSegmentFile(trackSegmentsPath);
                }

                if (!string.IsNullOrEmpty(openSegmentFileName))
                {
                    var openSegment = TimeSegmentsUtil.FromRecord(Path.GetFileNameWithoutExtension(openSegmentFileName));
                    // A continuation needs equal TimeLineSequence and equal ContiguesTime. For
                    // example, an open segment 10:00–10:05 and a first new segment 10:05–10:10
                    // with the same values become one segment 10:00–10:10, which keeps the open
                    // segment's start. Otherwise the open segment is inserted at the front, so
                    // below it is closed and written to a .tsf file.
                    if (!startNewSegment && IsSameTimeSegment(timeSegments[0], openSegment))
                    {
                        timeSegments[0] = new TimeSegment(openSegment.TimeLineSequence, openSegment.Start, timeSegments[0].End, openSegment.ContiguesTime);
                    }
                    else
                        timeSegments.Insert(0, openSegment);
                }

                // Splitting after the merge also cuts an open segment that has grown past
                // midnight, so every piece lies within a single date.
                timeSegments = SplitSegmentsByDays(timeSegments);

                string osfFile = string.Empty;
                try
                {
                    // The new .osf name is the record text of the last segment, so the file name
                    // itself stores that segment's range. File.Move only renames the existing
                    // file, and a new empty file is created only when no .osf exists.
                    osfFile = Path.Combine(trackSegmentsPath, TimeSegmentsUtil.MakeRecord(timeSegments.Last()) + ".osf");
                    if (!string.IsNullOrEmpty(openSegmentFileName))
                    {
                        File.Move(openSegmentFileName, osfFile);
                    }
                    else
                    {
                        // we need to create a new osf file
                        File.Create(osfFile).Dispose();
                    }
                    
                    openSegmentFileName = osfFile;
                }
                catch (Exception ex)
                {
                    log.Error($"TrackSegmentsRecorder - RecordTimeSegments: Error recording time segments (OSF). '{ex.Message}'");
                    log.Info($"Open Segment file: {openSegmentFileName}   New OSF: {osfFile}");
                    // Rethrown after logging. openSegmentFileName still names the old file,
                    // because the assignment above was never reached.
                    throw;
                }
                
                string file = string.Empty;
                try
                {
                    // A single segment means nothing has finished yet, so the .osf rename is the
                    // only change to the folder.
                    if (timeSegments.Count > 1)
                    {
                        // After the day split, each segment lies within its start date, so
                        // grouping by Start.Date sends it to the one .tsf file for that day. Lines
                        // appended in one call keep their start order.
                        var files = timeSegments
                            .Take(timeSegments.Count - 1)     // skip the last one. It needs to remain in the OSF
                            .GroupBy(s => s.Start.Date)
                            .Select(g =>
                            new
                            {
                                Path = Path.Combine(trackSegmentsPath, $"{g.Key.ToString(FilesUtils.DateFormat)}.tsf"),
                                Entries = g
                            })
                            .ToList();

                        foreach (var f in files)
                        {
                            file = f.Path;
                            // AppendAllLines creates the day file when it does not exist. This
                            // runs after the .osf rename, so if it throws, the renamed .osf stays
                            // in place and the exception is rethrown.
                            File.AppendAllLines(f.Path, f.Entries.Select(TimeSegmentsUtil.MakeRecord));
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"TrackSegmentsRecorder - RecordTimeSegments: Error recording time segments (TSF). '{ex.Message}'");
                    log.Info($"Time Segments file: {file}");
                    throw;
                }

                // Gives up the rest of the thread's time slice before the lock is released.
                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// Lazy: no file is read until the result is enumerated, and each enumeration reads the
        /// folder again.
        /// </summary>
        public IEnumerable<TimeSegment> GetTimeSegments(DateTime minTime, DateTime maxTime)
        {
            return new TimeSegmentsFolderEnumerable(trackSegmentsPath, minTime, maxTime);
        }

        /// <summary>
        /// Returns the start of the earliest stored segment, checking .tsf files in date order and
        /// then the .osf file. default(DateTime) means either no segment exists or reading failed.
        /// </summary>
        public DateTime GetStartTime()
        {
            try
            {
                var tsEnumerable = new TimeSegmentsFolderEnumerable(trackSegmentsPath);
                // Any and First each enumerate from the beginning, so the first day file is read
                // twice.
                if (!tsEnumerable.Any())
                    return default;

                var segment = tsEnumerable.First();
                return segment.Start;
            }
            catch (Exception)
            {
                // ignored
            }
            return default;
        }

        /// <summary>
        /// Truncating to whole milliseconds lets two ContiguesTime values that differ only below a
        /// millisecond count as the same segment.
        /// </summary>
        private static bool IsSameTimeSegment(TimeSegment one, TimeSegment two)
        {
            return one.ContiguesTime.Truncate(TimeSpan.FromMilliseconds(1)) == two.ContiguesTime.Truncate(TimeSpan.FromMilliseconds(1))
                   && one.TimeLineSequence == two.TimeLineSequence;
        }

        /// <summary>
        /// Making sure that no time segment crosses date boundaries.
        /// This will help keep files by date, for ease of iterating during playback/exports.
        /// </summary>
        /// <param name="segments"></param>
        /// <returns>A new list of segments maintained the original sequence.</returns>
        private static List<TimeSegment> SplitSegmentsByDays(IEnumerable<TimeSegment> segments)
        {
            var newSegments = new List<TimeSegment>();

            foreach (var segment in segments)
            {
                var cur = segment.Start;
                var last = segment.End;

                // Each pass emits the rest of the current day, ending at 23:59:59.999 (86,399,999
                // ms after midnight), then jumps to the next midnight. Example: 22:00 on day 1 to
                // 01:30 on day 3 gives three pieces: day 1 22:00–23:59:59.999, day 2
                // 00:00–23:59:59.999, and day 3 00:00–01:30. All pieces keep the original
                // TimeLineSequence and ContiguesTime.
                for (; cur.Date < last.Date; cur = cur.Date + TimeSpan.FromDays(1))
                {
                    newSegments.Add(new TimeSegment(segment.TimeLineSequence, cur, cur.Date + TimeSpan.FromMilliseconds(86399999), segment.ContiguesTime));
                }
                
                // A segment within one day skips the loop and is copied as is, so the list grows
                // only for segments that cross midnight.
                newSegments.Add(new TimeSegment(segment.TimeLineSequence, cur, last, segment.ContiguesTime));
            }

            return newSegments;
        }
    }
    
    /// <summary>
    /// Keeps an eye to the times of files in a given set of paths. enumerator for the given files.
    /// Only files that match the file pattern will be processed.
    /// </summary>
    public class TrackMultiPathFileEnumerator : IBidirectionalEnumerator<string>, IEnumerator<string>
    {
        /// <summary>
        /// One enumerator per track path. The merged position is whichever of them has the earliest
        /// current file when going forward, or the latest when going backward.
        /// </summary>
        private readonly List<TrackPathFileEnumerator> pathEnumerators;
        /// <summary>
        /// Decides which end of the merged window is Current, and whether the other enumerators
        /// must be repositioned before the next step.
        /// </summary>
        private bool isForwardDirection = true;

        public TrackMultiPathFileEnumerator(IEnumerable<string> trackPaths, string filePattern, IDirectoryManager dirManager)
        {
            pathEnumerators = trackPaths
                .Select(tp => new TrackPathFileEnumerator(tp, filePattern, dirManager))
                .ToList();

            Reset();
        }

        /// <summary>
        /// Valid only while HasCurrent; with no positioned path enumerator, the lookup returns
        /// null.
        /// </summary>
        public string Current => FindCurrentEnumerator().Current;
        object System.Collections.IEnumerator.Current => Current;

        /// <summary>
        /// Advances only the enumerator holding the earliest file, like merging sorted lists.
        /// Example: path A has files at 10:00 and 10:20, and path B has one at 10:10. The first
        /// call positions both and gives 10:00. The next moves A to 10:20 and gives 10:10 from B.
        /// The next moves B past its end, still returns true, and gives 10:20 from A.
        /// </summary>
        public bool MoveNext()
        {
            // Force to forward direction so we ensure no overlaps when switching directions from backward to forward.
            if (!isForwardDirection)
            {
                PrepareForwardDirection();
            }

            if (!HasCurrent)
            {
                // From a reset state, every path steps to its first file, and Current becomes the
                // earliest of them.
                pathEnumerators.ForEach(e => { e.MoveNext(); });
                return HasCurrent;
            }

            var enumerator = FindMinTimeEnumerator();
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    // The exhausted path drops out; the step still succeeds while any other path
                    // has a file.
                    return pathEnumerators.Any(e => e.HasCurrent);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if the enumerator is pointing to a valid file.
        /// </summary>
        public bool HasCurrent => pathEnumerators.Any(e => e.HasCurrent);

        /// <summary>
        /// Sets the enumerator before the first file and resets the direction to forward.
        /// </summary>
        public void Reset()
        {
            isForwardDirection = true;
            foreach (var enumerator in pathEnumerators)
            {
                enumerator.Reset();
            }
        }

        public void Dispose()
        {
            foreach (var enumerator in pathEnumerators)
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Positions every path at its first file whose time from getFileTimeFunc is at or after
        /// searchTime. Paths without such a file are moved past their end. The result is true if
        /// any path found one, and Current is then the earliest of those files.
        /// </summary>
        public bool SearchTimeOrAfter(DateTime searchTime, Func<string, DateTime> getFileTimeFunc)
        {
            // Force to forward direction so we ensure no overlaps when switching directions from backward to forward.
            if (!isForwardDirection)
            {
                PrepareForwardDirection();
            }

            bool result = false;
            foreach (var enumerator in pathEnumerators)
            {
                result |= enumerator.SearchTimeOrAfter(searchTime, getFileTimeFunc);
            }

            return result;
        }

        /// <summary>
        /// Counts files starting within [start, end] across all paths by walking them one at a
        /// time. File times come from the parsed repository file name.
        /// </summary>
        public int GetFileCountByTime(DateTime start, DateTime end, Func<string, DateTime> getFileTimeFunc)
        {
            // this is very slow
            Reset();
            if (!SearchTimeOrAfter(start, f => PathBuilder.ParseRepositoryFile(f).StartTime))
            {
                // no files were found after the given start time
                return 0;
            }

            var fileInfo = new FileInfo(Current);
            long singleFileSize = fileInfo.Length;
            
            // The loop below calls MoveNext before reading Current, so the position is first
            // stepped back with MovePrevious.
            MovePrevious();

            int count = 0;
            // Stops at the first file that starts after end. Files are visited in start order, so
            // every later file would also be out of range.
            while (MoveNext() && PathBuilder.ParseRepositoryFile(Current).StartTime <= end)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Estimates the size of the files starting within [start, end] as the first matching
        /// file's size times their count, in whole mebibytes. Example: 30 files with a first file
        /// of 5,000,000 bytes give 150,000,000 / 1,048,576 = 143 after integer division.
        /// </summary>
        public int GetTotalFileMbSizeByTime(DateTime start, DateTime end, Func<string, DateTime> getFileTimeFunc)
        {
            Reset();
            if (!SearchTimeOrAfter(start, f => PathBuilder.ParseRepositoryFile(f).StartTime))
            {
                // no files were found after the given start time
                return 0;
            }

            var fileInfo = new FileInfo(Current);
            long singleFileSize = fileInfo.Length;

            MovePrevious();

            long totalFileSizeInBytes = 0;
            while (MoveNext() && PathBuilder.ParseRepositoryFile(Current).StartTime <= end)
            {
                totalFileSizeInBytes += singleFileSize;
            }

            return (int)(totalFileSizeInBytes / (1024 * 1024));
        }

        /// <summary>
        /// Finds the smallest time file from the current set of sub trackpaths.
        /// </summary>
        /// <returns></returns>
        private TrackPathFileEnumerator FindMinTimeEnumerator()
        {
            TrackPathFileEnumerator minEnumerator = null;
            DateTime minFileTime = DateTime.MaxValue;

            foreach (var enumerator in pathEnumerators.Where(e => e.HasCurrent))
            {
                var fileInfo = PathBuilder.ParseRepositoryFile(enumerator.Current);
                // The strict comparison keeps the first path in list order when start times are
                // equal. null is returned when no path has a current file.
                if (fileInfo.StartTime < minFileTime)
                {
                    minEnumerator = enumerator;
                    minFileTime = fileInfo.StartTime;
                }
            }

            return minEnumerator;
        }

        private TrackPathFileEnumerator FindCurrentEnumerator()
        {
            if (isForwardDirection)
            {
                return FindMinTimeEnumerator();
            }

            return FindMaxTimeEnumerator();
        }

        private void ProvideDirection(bool forward)
        {
            if (forward == isForwardDirection)
                return;

            if (forward)
            {
                PrepareForwardDirection();
            }
            else
            {
                PrepareBackwardDirection();
            }
        }

        /// <summary>
        /// In backward mode the other paths sit before the current file. Moving each past that
        /// file's start time keeps the next MoveNext from returning files already visited. Files
        /// with exactly the same start time are skipped as well.
        /// </summary>
        private void PrepareForwardDirection()
        {
            if (isForwardDirection)
                return;

            // Nothing is positioned, so a plain Reset to the start is enough.
            if (!HasCurrent)
            {
                Reset();
                return;
            }

            TrackPathFileEnumerator curEnumerator = FindMaxTimeEnumerator();
            var curFileInfo = PathBuilder.ParseRepositoryFile(curEnumerator.Current);

            // Force other paths (and files) to start after the active file.
            foreach (var otherEnumerator in pathEnumerators.Where(e => e != curEnumerator))
            {
                if (!otherEnumerator.HasCurrent)
                {
                    // An exhausted path is restarted at its first file and then skipped forward
                    // like the others.
                    otherEnumerator.Reset();
                    otherEnumerator.MoveNext();
                }

                while (otherEnumerator.HasCurrent && PathBuilder.ParseRepositoryFile(otherEnumerator.Current).StartTime <= curFileInfo.StartTime)
                {
                    otherEnumerator.MoveNext();
                }
            }

            isForwardDirection = true;
        }

        /// <summary>
        /// Mirror of PrepareForwardDirection: the other paths are moved back to files starting
        /// strictly before the current file, and exhausted ones restart from their end.
        /// </summary>
        private void PrepareBackwardDirection()
        {
            if (!isForwardDirection)
                return;

            if (!HasCurrent)
            {
                ResetToEnd();
                return;
            }

            TrackPathFileEnumerator curEnumerator = FindMinTimeEnumerator();
            var curFileInfo = PathBuilder.ParseRepositoryFile(curEnumerator.Current);

            // Force other paths (and files) to start before the active file.
            foreach (var otherEnumerator in pathEnumerators.Where(e => e != curEnumerator))
            {
                if (!otherEnumerator.HasCurrent)
                {
                    otherEnumerator.ResetToEnd();
                    otherEnumerator.MovePrevious();
                }

                while (otherEnumerator.HasCurrent && PathBuilder.ParseRepositoryFile(otherEnumerator.Current).StartTime >= curFileInfo.StartTime)
                {
                    otherEnumerator.MovePrevious();
                }
            }

            isForwardDirection = false;
        }

        private TrackPathFileEnumerator FindMaxTimeEnumerator()
        {
            TrackPathFileEnumerator maxEnumerator = null;
            DateTime maxFileTime = DateTime.MinValue;

            foreach (var enumerator in pathEnumerators.Where(e => e.HasCurrent))
            {
                var fileInfo = PathBuilder.ParseRepositoryFile(enumerator.Current);
                // The strict comparison keeps the first path on equal start times. null is
                // returned when no path has a current file.
                if (fileInfo.StartTime > maxFileTime)
                {
                    maxEnumerator = enumerator;
                    maxFileTime = fileInfo.StartTime;
                }
            }

            return maxEnumerator;
        }

        /// <summary>
        /// Steps the path holding the latest file backward, mirroring MoveNext. After ResetToEnd,
        /// the first call moves every path to its last file.
        /// </summary>
        public bool MovePrevious()
        {
            // Force to backward direction so we ensure no overlaps when switching directions from forward to backward.
            if (isForwardDirection)
            {
                PrepareBackwardDirection();
            }

            if (!HasCurrent)
            {
                pathEnumerators.ForEach(e => { e.MovePrevious(); });
                return HasCurrent;
            }

            var enumerator = FindMaxTimeEnumerator();
            if (enumerator != null)
            {
                if (!enumerator.MovePrevious())
                {
                    return pathEnumerators.Any(e => e.HasCurrent);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves every path past its last file in backward mode, so the next MovePrevious starts
        /// from the latest files.
        /// </summary>
        public void ResetToEnd()
        {
            isForwardDirection = false;
            foreach (var enumerator in pathEnumerators)
            {
                enumerator.ResetToEnd();
            }
        }
    }

    /// <summary>
    /// Keeps an eye to the times of files within a given path. enumerator for the given files.
    /// </summary>
    public class TrackPathFileEnumerator : IBidirectionalEnumerator<string>, IEnumerator<string>
    {
        /// <summary>
        /// Walks the hour folders of this track path; the files of the hour it points at are loaded
        /// into curHourFiles.
        /// </summary>
        private readonly TrackHourEnumerator hourEnumerator;
        private readonly string searchPattern;
        /// <summary>
        /// Sorted files of the current hour that match searchPattern. It stays null until the first
        /// hour with files is loaded.
        /// </summary>
        private IReadOnlyList<string> curHourFiles;
        /// <summary>
        /// Index into curHourFiles; -1 means there is no current file.
        /// </summary>
        private int fileIdx = -1;
        private readonly IDirectoryManager dirManager;

        public TrackPathFileEnumerator(string trackPath, string fileSearchPattern, IDirectoryManager dirManager)
        {
            // A null directory manager falls back to a new DirectoryManager.
            this.dirManager = dirManager ?? new DirectoryManager();
            hourEnumerator = new TrackHourEnumerator(trackPath, this.dirManager);
            hourEnumerator.Reset();
            searchPattern = fileSearchPattern;
        }

        /// <summary>
        /// The enumerator starts before the first file, so the enumerable yields files from the
        /// first one onward.
        /// </summary>
        public static IEnumerable<string> BuildForwardEnumerable(string trackPath, string fileSearchPattern, IDirectoryManager dirManager)
        {
            var enumerator = new TrackPathFileEnumerator(trackPath, fileSearchPattern, dirManager);
            enumerator.Reset();
            return BidirectionalUtil<string>.BuildForwardEnumerable(enumerator);
        }

        /// <summary>
        /// The enumerator starts past the last file, so the enumerable walks from the last file
        /// backward.
        /// </summary>
        public static IEnumerable<string> BuildBackwardEnumerable(string trackPath, string fileSearchPattern, IDirectoryManager dirManager = null)
        {
            var enumerator = new TrackPathFileEnumerator(trackPath, fileSearchPattern, dirManager);
            enumerator.ResetToEnd();
            return BidirectionalUtil<string>.BuildBackwardEnumerable(enumerator);
        }

        /// <summary>
        /// Only fileIdx is checked, so every path that ends up without a file must leave it at -1.
        /// </summary>
        public bool HasCurrent => fileIdx >= 0;
        /// <summary>
        /// Valid only while HasCurrent is true.
        /// </summary>
        public string Current => curHourFiles[fileIdx];
        object System.Collections.IEnumerator.Current => curHourFiles[fileIdx];

        public void Dispose()
        {
        }

        public void Reset()
        {
            hourEnumerator.Reset();
            fileIdx = -1;
        }

        public void ResetToEnd()
        {
            hourEnumerator.ResetToEnd();
            fileIdx = -1;
        }

        /// <summary>
        /// Steps within the loaded hour while files remain; otherwise it loads the next hour that
        /// has matching files and starts at its first file.
        /// </summary>
        public bool MoveNext()
        {
            if (hourEnumerator.HasCurrent && fileIdx < curHourFiles.Count - 1)
            {
                fileIdx++;
            }
            else
            {
                GoNextHour();
            }

            return HasCurrent;   // The current hour should always have files!
        }



        /// <summary>
        /// Mirror of MoveNext: at index 0, or with no hour loaded, it moves to the last file of the
        /// previous hour that has files.
        /// </summary>
        public bool MovePrevious()
        {
            if (hourEnumerator.HasCurrent && fileIdx > 0)
            {
                fileIdx--;
            }
            else
            {
                GoPrevHour();
            }

            return HasCurrent;
        }

        /// <summary>
        /// Asks the hour enumerator to position at or after searchTime. It then scans that hour and
        /// later ones for the first file whose time is at or after searchTime. If no such file
        /// exists, the enumerator is moved past the end and false is returned, so a following
        /// MovePrevious starts from the last file.
        /// </summary>
        public bool SearchTimeOrAfter(DateTime searchTime, Func<string, DateTime> getFileTimeFunc)
        {
            if (hourEnumerator.SearchTimeOrAfter(searchTime))
            {
                fileIdx = -1;
                while (hourEnumerator.HasCurrent)
                {
                    curHourFiles = dirManager.GetSortedFiles(hourEnumerator.Current, searchPattern);
                    for (int i = 0; i < curHourFiles.Count; i++)
                    {
                        if (getFileTimeFunc(curHourFiles[i]) >= searchTime)
                        {
                            fileIdx = i;
                            return true;
                        }
                    }

                    hourEnumerator.MoveNext();
                }
            }

            ResetToEnd();
            return false;
        }

        /// <summary>
        /// Skips hours with no matching files. When none is left, fileIdx stays -1, so HasCurrent
        /// is false.
        /// </summary>
        private void GoNextHour()
        {
            fileIdx = -1;
            hourEnumerator.MoveNext();
            while (hourEnumerator.HasCurrent)
            {
                curHourFiles = dirManager.GetSortedFiles(hourEnumerator.Current, searchPattern);
                if (curHourFiles.Any())
                {
                    fileIdx = 0;
                    return;
                }

                hourEnumerator.MoveNext();
            }
        }

        /// <summary>
        /// Same as GoNextHour but going backward, landing on the last file of the hour it finds.
        /// </summary>
        private void GoPrevHour()
        {
            fileIdx = -1;
            hourEnumerator.MovePrevious();
            while (hourEnumerator.HasCurrent)
            {
                curHourFiles = dirManager.GetSortedFiles(hourEnumerator.Current, searchPattern);
                if (curHourFiles.Any())
                {
                    fileIdx = curHourFiles.Count - 1;
                    return;
                }
                
                hourEnumerator.MovePrevious();
            }
        }
        
        private void Invalidate()
        {
            curHourFiles = default;
            fileIdx = -1;
        }
    }
}
