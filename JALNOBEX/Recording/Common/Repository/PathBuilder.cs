/*
 * Builds and parses the file-system paths of a recording repository laid out as root, track
 * directory, date directory, hour directory and file, plus temp and reserved directories built
 * from the same root. The Build methods append the pieces through StringBuilder extension methods
 * and join them with backslashes. The Parse methods walk the same layout back with
 * Path.GetDirectoryName: they take track fields from a dot-separated track directory name, the day
 * and sequence from the date directory name, and times of day from the dot-separated file name. A
 * parsed time is the date directory's day plus the file's time of day, moved one day forward when
 * an end falls before its start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.TimeSegments;


namespace JALNOBEX.Recording.Common.Repository
{
    /// <summary>
    /// Every member is static and the class has no fields, so each call depends only on its
    /// arguments and the FilesUtils, TimeSegment and RecordingFileTypeResolver members it reads,
    /// and calls may come in any order.
    /// </summary>
    public class PathBuilder
    {
        #region private enums
        /// <summary>
        /// Positions of the dot-separated elements in a temp file name, as read by
        /// RecoverTempDescriptionName and ParseTempFile: source uuid at index 0 through flags at
        /// index 6, with the day at index 4 and the time of day at index 5.
        /// </summary>
        private enum TempFileElements
        {
            sourceUuid,
            recordingUuid,
            trackId,
            timeLineSequence,
            date,
            hour,
            flags
        }

        /// <summary>
        /// Positions of the dot-separated elements in the prefix of a temp segment file name, the
        /// part before TimeSegment.DatesSeparator; ParseTempSegmentFilePath reads the day from
        /// index 4 and the start time of day from index 6, and no code here reads index 5.
        /// </summary>
        private enum TempTSFileElements
        {
            sourceUuid,
            recordingUuid,
            trackId,
            timeLineSequence,
            date,
            timeLineSequence2,
            startTime,
        } 

        /// <summary>
        /// Positions of the dot-separated elements in a repository file name; only flags, index 2,
        /// is read through this enum, by GetFlags, while the parse methods use the literal indexes
        /// 0, 1 and 3 for sequence, start time and end time.
        /// </summary>
        private enum MediaFileElements
        {
            timeLineSequence,
            startTime,
            flags,
            endTimeFile,
        }
        #endregion
        // private functions

        private static bool TryParseDateDirPath(string datePath, out string dateDirName, out DateTime dateDirTime, out ulong dateDirTimeSequence)
        {
            // The outputs start at null, MinValue and zero; on a false return dateDirName may
            // already hold the directory name and the sequence may already be parsed, so callers
            // should rely only on the return value.
            dateDirName = null;
            dateDirTime = DateTime.MinValue;
            dateDirTimeSequence = 0;

            // Path.GetFileName returns null only for a null path; a path ending in a backslash
            // gives an empty string, which then fails the split in SplitDateDirName because it
            // yields a single element.
            dateDirName=Path.GetFileName(datePath);
            if (dateDirName == null)
            {
                return false;
            }
            string strDateTime;
            if (!SplitDateDirName(dateDirName, out strDateTime, out dateDirTimeSequence))
            {
                return false;
            }

            // AssumeUniversal together with AdjustToUniversal yields a DateTime of kind Utc
            // holding the digits as written, so the directory's day is not shifted by the local
            // time zone.
            return DateTime.TryParseExact(strDateTime, FilesUtils.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateDirTime);

        }

        /// <summary>
        /// Locates the last TimeSegment.DatesSeparator and the last backslash in a segment file
        /// path and succeeds only when both exist and the separator lies after the backslash, that
        /// is inside the file name; with the separator at 40 and the last backslash at 30 it
        /// returns true with both positions, which callers use to cut the path at the separator.
        /// </summary>
        private static bool AnalyzeTimeSegmentFile(string segmentFilePath, out int dirSeparatorPos, out int segmentSeparatorPos)
        {
            dirSeparatorPos = -1;
            char segmentSeparator = TimeSegment.DatesSeparator;
            // Taking the last occurrence means a separator character earlier in the path does not
            // matter as long as one lies in the file name.
            segmentSeparatorPos = segmentFilePath.LastIndexOf(segmentSeparator);
            if (segmentSeparatorPos < 0)
            {
                return false;
            }

            // Only backslashes count as directory separators here, so a path written with forward
            // slashes fails the check.
            dirSeparatorPos = segmentFilePath.LastIndexOf('\\');
            if (dirSeparatorPos < 0)
            {
                return false;
            }

            if (dirSeparatorPos > segmentSeparatorPos)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Turns a drive letter into a lowercase root, so "E" gives "e:\"; only the first character
        /// is used, so "Evol" also gives "e:\", and an empty string throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string BuildRoot(string rootLetter)
        {
            return String.Format("{0}:\\", rootLetter[0].ToString().ToLower());
        }
        /// <summary>
        /// Returns the first character of the path in lowercase, so "D:\rec\x" gives "d", the form
        /// BuildRoot takes back; an empty path throws.
        /// </summary>
        public static string GetDrive(string path)
        {
            return path[0].ToString().ToLower();

        }
        /// <summary>
        /// Gives the full path of a description file: the hour directory derived from startDate, a
        /// backslash, then a name built by AppendFileName from the sequence, both times, the flags
        /// and the extension. ParseDescriptionFile expects sequence, start time, flags and end time
        /// at dot elements 0 to 3 of such a name.
        /// </summary>
        public static string BuildDescriptionFilePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startDate, DateTime endDate, int fileFlags, string fileExtension)

        {
            var sb = new StringBuilder();
            sb.AppendHourPath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, startDate);
            sb.Append("\\");
            sb.AppendFileName(timeLineSequence, startDate, endDate, fileFlags, fileExtension);
            return sb.ToString();

        }
        /// <summary>
        /// Gives the media file path in the hour directory of startDate; it takes no end time or
        /// flags, so the parse methods below can rebuild it from only the identity, sequence, start
        /// time and extension.
        /// </summary>
        public static string BuildMediaFilePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startDate, string fileExtension)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendHourPath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, startDate);
            sb.Append("\\");
            sb.AppendMediaFileName(timeLineSequence, startDate, fileExtension);

            return sb.ToString();

        }

        /// <summary>
        /// Gives the temp directory of a root; the temp parse methods take the parent of the
        /// directory holding a temp file as the root, so they expect this directory to sit directly
        /// under it.
        /// </summary>
        public static string BuildTempPath(string root)
        {
            var result = new StringBuilder();
            result.AppendTempPath(root);
            return result.ToString();
        }
        /// <summary>
        /// Gives the reserved directory of a root; BuildReservedFilePath places names in the temp
        /// file format there.
        /// </summary>
        public static string BuildReservedPath(string root)
        {
            var result = new StringBuilder();
            result.AppendReservedPath(root);
            return result.ToString();
        }
        /// <summary>
        /// All BuildTrackPath overloads end in the string version, which appends the track
        /// directory for the source uuid, recording uuid and track id; ParseTrakPath expects that
        /// directory's name to split on dots into exactly those three values.
        /// </summary>
        public static string BuildTrackPath(string root, TrackInfo trackInfo)
        {
            return BuildTrackPath(root, trackInfo.SourceUuid, trackInfo.RecordingUuid, trackInfo.TrackId);
        }
        public static string BuildTrackPath(string root, string sourceUuid, string recordingUuid, long trackId)
        {
            var result = new StringBuilder();
            result.AppendTrackPath(root, sourceUuid, recordingUuid, trackId);

            return result.ToString();

        }


        public static string BuildTrackPath(FileDescriptor fileDescriptor)
        {
            return BuildTrackPath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId);
        }
        /// <summary>
        /// Builds the date directory name from the sequence and the day; TryParseDateDirPath
        /// expects the sequence before the first dot and the day, in FilesUtils.DateFormat, after
        /// it.
        /// </summary>
        private static string BuildDateDirectoryName(ulong timeLineSequence, DateTime date)
        {
            var sb = new StringBuilder();
            sb.AppendDateDirectoryName(timeLineSequence, date);
            return sb.ToString();
        }
        public static string BuildDateDirectoryName(FileDescriptor fileDescriptor)
        {
            return BuildDateDirectoryName(fileDescriptor.TimeLineSequence, fileDescriptor.StartTime);
        }
        /// <summary>
        /// Appends the start hour as two digits to the date path, so hour 7 gives "...\07";
        /// ParseHourPath reads it back with int.TryParse, which accepts the leading zero.
        /// </summary>
        public static string BuildHourPath(FileDescriptor fileDescriptor)
        {
            string strDatePath = BuildDatePath(fileDescriptor);
            return String.Format("{0}\\{1:00}", strDatePath, fileDescriptor.StartTime.Hour);
        }
        /// <summary>
        /// Track path, a backslash, then the date directory name; BuildDatePath(FileDescriptor) and
        /// BuildHourPath reach the date level of the layout through this.
        /// </summary>
        private static string BuildDatePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime date)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendTrackPath(root, sourceUuid, recordingUuid, trackId);
            sb.Append("\\");
            sb.AppendDateDirectoryName(timeLineSequence, date);

            return sb.ToString();
        }
        /// <summary>
        /// Uses the descriptor's StartTime, so the date directory follows the start even for a file
        /// whose end falls on a later day.
        /// </summary>
        public static string BuildDatePath(FileDescriptor fileDescriptor)
        {
            return BuildDatePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime);
        }
        #region build File Pathes
        /// <summary>
        /// Temp and reserved file paths share AppendTempFileName and differ only in the parent
        /// directory; ParseTempFile and RecoverTempDescriptionName read such names by the positions
        /// in TempFileElements.
        /// </summary>
        private static string BuildTempDescriptionFilePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startDate, int fileFlags, string fileExtension)

        {
            var sb = new StringBuilder();
            sb.AppendTempPath(root);
            sb.Append("\\");
            sb.AppendTempFileName(sourceUuid, recordingUuid, trackId, timeLineSequence , startDate, fileFlags, fileExtension);
            return sb.ToString();
        }
        public static string BuildTempDescriptionFilePath(FileDescriptor fileDescriptor, int fileFlags, string fileExtension)
        {
            return BuildTempDescriptionFilePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime, fileFlags, fileExtension);
        }

        /// <summary>
        /// The file name is built exactly as for a temp file; only the directory differs.
        /// </summary>
        private static string BuildReservedFilePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startDate, int fileFlags, string fileExtension)
        {
            var sb = new StringBuilder();
            sb.AppendReservedPath(root);
            sb.Append("\\");
            sb.AppendTempFileName(sourceUuid, recordingUuid, trackId, timeLineSequence, startDate, fileFlags, fileExtension);           
            return sb.ToString();
        }
        public static string BuildReservedFilePath(FileDescriptor fileDescriptor, int fileFlags, string fileExtension)
        {
            return BuildReservedFilePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime, fileFlags, fileExtension);
        }

        /// <summary>
        /// Unlike the temp and reserved variants, this reads the descriptor's EndTime, so the
        /// resulting name depends on the end time having been set through SetTimeData.
        /// </summary>
        public static string BuildFilePath(FileDescriptor fileDescriptor, int fileFlags, string fileExtension)
        {
            return BuildDescriptionFilePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime, fileDescriptor.EndTime, fileFlags, fileExtension);
        }

        public static string BuildMediaFilePath(FileDescriptor fileDescriptor, string fileExtension)
        {
            return BuildMediaFilePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime, fileExtension);

        }


        #endregion


        /// <summary>
        /// Builds a segment file path in the hour directory of startTime: sequence, a dot, the
        /// start time in FilesUtils.TimeFormat, TimeSegment.DatesSeparator, the segment's ToString
        /// text, a dot and the extension. Cutting such a path at the separator gives the media
        /// prefix used by GetMediaFileOfSegmentFile, and the text after it is what FromString
        /// parses.
        /// </summary>
        public static string BuildSegmentFilePath(string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startTime, TimeSegment ts, string fileExtension)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendHourPath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, startTime);

            sb.Append("\\");

            String segmentName = ts.ToString();
            sb.Append(String.Format("{0}.{1}{2}{3}.{4}", timeLineSequence, startTime.ToString(FilesUtils.TimeFormat), TimeSegment.DatesSeparator, segmentName, fileExtension));

            return sb.ToString();

        }
        /// <summary>
        /// Descriptor overload; the hour directory and the time written before the separator both
        /// come from StartTime.
        /// </summary>
        public static string BuildSegmentFilePath(FileDescriptor fileDescriptor, TimeSegment ts, string fileExtension)
        {
            return BuildSegmentFilePath(fileDescriptor.RootPath, fileDescriptor.SourceUuid, fileDescriptor.RecordingUuid, fileDescriptor.TrackId, fileDescriptor.TimeLineSequence, fileDescriptor.StartTime, ts, fileExtension);
        }


        /// <summary>
        /// Reads the hour from the last path component; a name that is not an integer yields null
        /// rather than an exception.
        /// </summary>
        public static RepositoryHourInfo ParseHourPath(string hourPath, RepositoryDateInfo dateInfo)
        {
            string hourName = Path.GetFileName(hourPath);
            int hour = 0;
            if (!int.TryParse(hourName, out hour))
            {
                return null;
            }

            return new RepositoryHourInfo(hour, hourPath, dateInfo);

        }

        /// <summary>
        /// Only the day of a date directory is returned; the name and sequence parsed along the way
        /// are discarded.
        /// </summary>
        public static Boolean ParseDateDirTime(string datePath, out DateTime dateDirTime)
        {
            string strPathName;
            ulong timeSequence;
            return TryParseDateDirPath(datePath, out strPathName, out dateDirTime, out timeSequence);
        }
        /// <summary>
        /// Returns null when the directory name does not parse, with pathStr holding whatever
        /// TryParseDateDirPath set; on success the info carries the full path, the sequence, the
        /// directory name and the parsed day.
        /// </summary>
        public static RepositoryDateInfo ParseDatePath(string datePath, out string pathStr)
        {
            DateTime dateDirTime;
            ulong timeSequence;

            if (!TryParseDateDirPath(datePath, out pathStr, out dateDirTime, out timeSequence))
            {
                return null;
            }

            return new RepositoryDateInfo(datePath, timeSequence, pathStr, dateDirTime);
        }

        /// <summary>
        /// Parses the whole file name without its extension as a date in FilesUtils.DateFormat, so
        /// the name must be exactly that date; the result has kind Utc, as in the date directory
        /// parse.
        /// </summary>
        public static bool ParseTsfDatePath(string filePath, out DateTime time)
        {
            const DateTimeStyles parseStyles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;

            string filename = Path.GetFileNameWithoutExtension(filePath);
            return DateTime.TryParseExact(filename, FilesUtils.DateFormat, CultureInfo.InvariantCulture, parseStyles, out time);
        }


        /// <summary>
        /// Splits a date directory name on dots: element 0 must be an unsigned sequence and element
        /// 1 is returned unparsed as the date text, so "12.X" gives 12 and "X". Elements past the
        /// second are ignored, and with fewer than two the method returns false with null and zero.
        /// </summary>
        public static bool SplitDateDirName(string dateDirName, out string dateTimeStr, out ulong timeSequence)
        {
            string[] dateElements = dateDirName.Split('.');
            if (dateElements.Length < 2)
            {
                dateTimeStr = null;
                timeSequence = 0;
                return false;

            }

            // dateTimeStr is set before the sequence is parsed, so it keeps its value even when
            // the sequence is not numeric and false is returned.
            dateTimeStr = dateElements[1];
            return ulong.TryParse(dateElements[0], out timeSequence);

        }



        /// <summary>
        /// Reads a track directory name as sourceUuid.recordingUuid.trackId; any other number of
        /// dot elements, or a track id that does not parse as long, returns null, so identifiers
        /// containing a dot cannot be read back.
        /// </summary>
        public static RepositoryTrackInfo ParseTrakPath(string trakPath)
        {            
            string trakName = Path.GetFileName(trakPath);
            if (trakName == null)
            {
                return null;
            }

            string[] trakElements = trakName.Split('.');
            if (trakElements.Count() != 3)
            {
                return null;
            }

            string sourceUuid = trakElements[0];
            string recordingUuid = trakElements[1];
            long trackId;
            if (!long.TryParse(trakElements[2], out trackId))
            {
                return null;
            }

            return new RepositoryTrackInfo(sourceUuid, recordingUuid, trackId);
        }


        /// <summary>
        /// Walks back over the last four backslashes and returns everything before the fourth, so
        /// "d:\root\track\date\hour\file" gives "d:\root", the directory above the track directory;
        /// a path with three or fewer backslashes returns null.
        /// </summary>
        public static string ExtractStorageRootFromFile(string filePath)
        {
            int maskSep = filePath.LastIndexOf('\\');
            if (maskSep >= 0)
            {
                maskSep = filePath.LastIndexOf('\\', maskSep - 1);
            }

            if (maskSep >= 0)
            {
                maskSep = filePath.LastIndexOf('\\', maskSep - 1);
            }

            if (maskSep >= 0)
            {
                maskSep = filePath.LastIndexOf('\\', maskSep - 1);
            }

            if (maskSep < 0)
            {
                return null;
            }

            return filePath.Substring(0, maskSep);
        }

        /// <summary>
        /// Reads the flags from dot element 2 of the file name, the MediaFileElements.flags
        /// position, and throws ArgumentException when the name has fewer than five elements; a
        /// non-numeric flags element yields the value 0 rather than an error.
        /// </summary>
        public static FileFlags GetFlags(string fullFileName)
        {
            string[] fileElements = Path.GetFileName(fullFileName).Split('.');
            if (fileElements.Count() < 5)
            {
                throw new ArgumentException("Error, FilesUtils.GetFlags, split is smaller then 5, file:" + fullFileName);
            }

            long flagsInLongFormat = 0;
            if (!long.TryParse(fileElements[(int)MediaFileElements.flags], out flagsInLongFormat))
            {
                flagsInLongFormat = 0;
            }

            return (FileFlags)flagsInLongFormat;
        }

        /// <summary>
        /// Maps a temp file to its repository paths: identity, sequence, start and flags come from
        /// the temp name, the end time from the caller, and the root from the directory above the
        /// temp directory. The media path goes out through mediaFileName, and the returned array
        /// holds one element, the description path; both extensions are chosen from the temp file's
        /// name by RecordingFileTypeResolver.
        /// </summary>
        public static string[] RecoverTempDescriptionName(string filePath, DateTime endTime, out string mediaFileName)
        {
            mediaFileName = null;

            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("Error FilesUtils.CreateFileDescriptor, error fileName empty" + filePath);
            }

            string tempPath = Path.GetDirectoryName(filePath);
            if (tempPath == null)
            {
                throw new ArgumentException("Error FilesUtils.CreateFileDescriptor, error tempPath empty" + filePath);
            }

            // Fewer than six dot elements throws; the identity fields, the sequence and both time
            // parts are then read by their TempFileElements positions.
            var fileElements = fileName.Split('.');
            if (fileElements.Count() < 6)
            {
                throw new Exception("bad file name elements");
            }

            string root = Path.GetDirectoryName(tempPath);

            string sourceUuid = ParseElementSplit.Parse_String(fileElements, (int)TempFileElements.sourceUuid);
            string recordingUuid = ParseElementSplit.Parse_String(fileElements, (int)TempFileElements.recordingUuid);
            long trackId = ParseElementSplit.Parse_Long(fileElements, (int)TempFileElements.trackId);
            ulong timeLineSequence = ParseElementSplit.Parse_Ulong(fileElements, (int)TempFileElements.timeLineSequence);

            DateTime date = ParseElementSplit.Parse_DateTime(fileElements, (int)TempFileElements.date, FilesUtils.DateFormat);
            DateTime time = ParseElementSplit.Parse_DateTime(fileElements, (int)TempFileElements.hour, FilesUtils.TimeFormat);
            // The temp name stores the day and the time of day in separate elements, so the start
            // is the parsed date plus only the TimeOfDay of the parsed time; the date part of the
            // parsed time is dropped.
            DateTime fileStartTime = date.Add(time.TimeOfDay);

            var flags = ParseElementSplit.Parse_FileFlags(fileElements, (int)TempFileElements.flags);

            var strings = new System.Collections.Generic.List<string>();

            //Media File Path
            mediaFileName = BuildMediaFilePath(
                root,
                sourceUuid,
                recordingUuid,
                trackId,
                timeLineSequence,
                fileStartTime,
                RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath));

            //Description File Path
            string descriptionFilePath = BuildDescriptionFilePath(
                root,
                sourceUuid,
                recordingUuid,
                trackId,
                timeLineSequence,
                fileStartTime,
                endTime,
                (int)flags,
                RecordingFileTypeResolver.ResolveDescriptionTypeExtensionByFileName(filePath));

            strings.Add(descriptionFilePath);


            return strings.ToArray();
        }

        /// <summary>
        /// Builds a FileDescriptor for a temp file, marked ReadyForConvert, with its start time and
        /// flags from the name, an end of MinValue, and the media path rebuilt in the repository
        /// layout. Any exception, including the ones thrown inside, is swallowed and default is
        /// returned, so a caller sees only a missing result.
        /// </summary>
        public static FileDescriptor ParseTempFile(Guid volumeId, string filePath)
        {
            try
            {
                string fileName = Path.GetFileName(filePath);
                if (fileName == null)
                {
                    throw new ArgumentException("Error FilesUtils.CreateFileDescriptor, error fileName empty" + filePath);
                }

                string tempPath = Path.GetDirectoryName(filePath);
                if (tempPath == null)
                {
                    throw new ArgumentException("Error FilesUtils.CreateFileDescriptor, error tempPath empty" + filePath);
                }

                var fileElements = fileName.Split('.');
                if (fileElements.Count() < 6)
                {
                    throw new Exception("bad file name elements");
                }


                // The root is taken as the parent of the directory holding the temp file.
                string root = Path.GetDirectoryName(tempPath);
                string rootPath = Path.GetPathRoot(filePath);
                // The size is FilesUtils.FileSizeInKB, not the size of the file on disk;
                // ParseDescriptionFile and ParseMediaFile use the same value.
                int fileSize = FilesUtils.FileSizeInKB;


                string sourceUuid = ParseElementSplit.Parse_String(fileElements, (int)TempFileElements.sourceUuid);
                string recordingUuid = ParseElementSplit.Parse_String(fileElements, (int)TempFileElements.recordingUuid);
                long trackId = ParseElementSplit.Parse_Long(fileElements, (int)TempFileElements.trackId);

                ulong timeLineSequence = ParseElementSplit.Parse_Ulong(fileElements, (int)TempFileElements.timeLineSequence);
                FileFlags flags = ParseElementSplit.Parse_FileFlags(fileElements, (int)TempFileElements.flags);

                DateTime date = ParseElementSplit.Parse_DateTime(fileElements, (int)TempFileElements.date, FilesUtils.DateFormat);
                DateTime time = ParseElementSplit.Parse_DateTime(fileElements, (int)TempFileElements.hour, FilesUtils.TimeFormat);
                DateTime fileStartTime = date.Add(time.TimeOfDay);
                DateTime fileEndTime = DateTime.MinValue;

                FileState filestate = FileState.ReadyForConvert;
                string mediaExtension = RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath);

                string mediaFilePath = BuildMediaFilePath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, fileStartTime, mediaExtension);

                var result = new FileDescriptor(
                    volumeId,
                    root,
                    sourceUuid,
                    recordingUuid,
                    trackId,
                    timeLineSequence,
                    filePath,
                    mediaFilePath,
                    fileSize,
                    false
                    );
                // A temp name has no end time element, so the end stays MinValue here.
                result.SetTimeData(fileStartTime, DateTime.MinValue);
                result.State = filestate;
                result.Flags = flags;

                return result;
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Reads a file inside an hour directory into a RepositoryFileInfo, taking the day from
        /// hourInfo rather than from the path, and the root as the directory four levels above the
        /// file. When the name has at least five dot elements, the end time of day comes from
        /// element 3; otherwise the end stays MinValue. Any exception yields null.
        /// </summary>
        public static RepositoryFileInfo ParseFilePath(string filePath, RepositoryHourInfo hourInfo)
        {
            try
            {
                string fileName = Path.GetFileName(filePath);
                if (fileName == null)
                {
                    throw new Exception("bad file name");
                }

                // Four GetDirectoryName calls climb past the file, hour, date and track levels,
                // leaving the repository root; rootPath is the drive root.
                string root = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(filePath))));
                string rootPath = Path.GetPathRoot(filePath);
                RepositoryDateInfo date = hourInfo.DateInfo;
                var fileElements = fileName.Split('.');
                if (fileElements.Count() < 3)
                {
                    throw new Exception("bad file name elements");
                }

                ulong timeLineSequence = ParseElementSplit.Parse_Ulong(fileElements, 0);
                DateTime startTime = ParseElementSplit.Parse_DateTime(fileElements, 1, FilesUtils.TimeFormat);
                // hourInfo.DateInfo.Date is the date directory's day; the extra .Date drops any
                // time part before the file's time of day is added.
                DateTime fileStartTime = date.Date.Date.Add(startTime.TimeOfDay);
                DateTime fileEndTime = DateTime.MinValue;
                if (fileElements.Count() >= 5)
                {
                    DateTime endTime = ParseElementSplit.Parse_DateTime(fileElements, 3, FilesUtils.TimeFormat);
                    fileEndTime = date.Date.Date.Add(endTime.TimeOfDay);
                    // A file that starts before midnight and ends after it has an end time of day
                    // below its start, such as start 23:50 and end 00:10; adding one day puts the
                    // end at 00:10 on the next day.
                    if (fileEndTime < fileStartTime)
                    {
                        fileEndTime = fileEndTime.AddDays(1d);
                    }
                }
                // Both roots are passed on: rootPath is the drive and root is the directory above
                // the track directory.
                return new RepositoryFileInfo(rootPath, root, filePath, fileStartTime, fileEndTime, timeLineSequence, hourInfo);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region parseFile



        /// <summary>
        /// Resolves the directories above a repository file one level at a time, throwing
        /// ArgumentException at the first missing level. It then reads the identity from the track
        /// directory name, the day from the date directory name, and the sequence and start time of
        /// day from the file name. rootPath receives the directory above the track directory.
        /// </summary>
        private static void ParseRepositoryFile(string filePath, out string rootPath, out string sourceUuid, out string recordingUuid, out long trackId, out ulong timeLineSequence, out DateTime startTime)
        {
            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error fileName empty" + filePath);
            }

            string hourPath = Path.GetDirectoryName(filePath);
            if (hourPath == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error hourPath empty" + filePath);
            }


            string datePath = Path.GetDirectoryName(hourPath);
            if (datePath == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error datePath empty" + filePath);
            }

            string trackPath = Path.GetDirectoryName(datePath);
            if (trackPath == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error trackPath empty" + filePath);
            }

            string mainPath = Path.GetDirectoryName(trackPath);
            if (mainPath == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error mainPath empty" + filePath);
            }

            RepositoryTrackInfo trackInfo = ParseTrakPath(trackPath);
            if (trackInfo == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error parsing trackID from file:" + filePath);
            }

            string tmpPathStr;
            RepositoryDateInfo dateInfo = ParseDatePath(datePath, out tmpPathStr);
            if (dateInfo == null)
            {
                throw new ArgumentException("Error ParseRepositoryFile, error parsing DatePath from file:" + filePath);
            }

            rootPath = mainPath;
            trackId = trackInfo.TrackId;
            recordingUuid = trackInfo.RecordingUuid;
            sourceUuid = trackInfo.SourceUuid;

            // Splitting on both the dot and DatesSeparator with a limit of three gives the
            // sequence, the start time and the untouched rest, so the same parse works for plain
            // files and for segment files whose start time is followed directly by the separator.
            char[] fileLimiters = { '.', TimeSegment.DatesSeparator };
            var fileElements = fileName.Split(fileLimiters, 3);


            if (fileElements.Count() < 3)
            {
                throw new ArgumentException("Error ParseRepositoryFile, invalid FileName:" + fileName);
            }

            timeLineSequence = ParseElementSplit.Parse_Ulong(fileElements, 0);
            DateTime time = ParseElementSplit.Parse_DateTime(fileElements, 1, FilesUtils.TimeFormat);
            // The start is the date directory's day plus the file's time of day; no end time is
            // read here.
            startTime = dateInfo.Date.Date.Add(time.TimeOfDay);

        }

        /// <summary>
        /// Fills the fields of a new BaseFileInfo directly through out arguments; the private
        /// overload throws on malformed paths, so this method does too.
        /// </summary>
        public static BaseFileInfo ParseRepositoryFile(string filePath)
        {
            var fileInfo = new BaseFileInfo();
            ParseRepositoryFile(filePath, out fileInfo.RootPath, out fileInfo.SourceUuid, out fileInfo.RecordingUuid, out fileInfo.TrackId, out fileInfo.TimeLineSequence, out fileInfo.StartTime);
            return fileInfo;
        }

        /// <summary>
        /// Builds a FileDescriptor from a description file in the repository layout: identity from
        /// the track directory, day from the date directory, and sequence, start and end from dot
        /// elements 0, 1 and 3 of the name, with the media path rebuilt from these values. The
        /// descriptor is created with an empty media name, which is replaced after the times are
        /// set.
        /// </summary>
        public static FileDescriptor ParseDescriptionFile(Guid volumeId, string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error fileName empty" + filePath);
            }

            string hourPath = Path.GetDirectoryName(filePath);
            if (hourPath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error hourPath empty" + filePath);
            }

            string datePath = Path.GetDirectoryName(hourPath);
            if (datePath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error datePath empty" + filePath);
            }

            string trackPath = Path.GetDirectoryName(datePath);
            if (trackPath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error trackPath empty" + filePath);
            }

            string mainPath = Path.GetDirectoryName(trackPath);
            if (mainPath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error mainPath empty" + filePath);
            }

            RepositoryTrackInfo trackInfo = ParseTrakPath(trackPath);
            if (trackInfo == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error parsing trackID from file:" + filePath);
            }

            string tmpPathStr;
            RepositoryDateInfo dateInfo = ParseDatePath(datePath, out tmpPathStr);
            if (dateInfo == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error parsing DatePath from file:" + filePath);
            }

            string rootPath = Path.GetPathRoot(filePath);
            string root = mainPath;


            int fileSize = FilesUtils.FileSizeInKB;

            long trackId = trackInfo.TrackId;
            string recordingUuid = trackInfo.RecordingUuid;
            string sourceUuid = trackInfo.SourceUuid;

            string[] elements = fileName.Split('.');

            ulong timeLineSequence = ParseElementSplit.Parse_Ulong(elements, 0);


            var result = new FileDescriptor(
                volumeId,
                root,
                sourceUuid,
                recordingUuid,
                trackId,
                timeLineSequence,
                filePath,
                string.Empty,
                fileSize,
                false
                );

            FileFlags orFlags = ParseElementSplit.Parse_FileFlags(elements, 2);

            // Unlike ParseFilePath there is no element count check here; elements 1 and 3 must be
            // present, and reading them is left to ParseElementSplit.
            DateTime time = ParseElementSplit.Parse_DateTime(elements, 1, FilesUtils.TimeFormat);
            DateTime fileStartTime = dateInfo.Date.Date.Add(time.TimeOfDay);
            DateTime endTime = ParseElementSplit.Parse_DateTime(elements, 3, FilesUtils.TimeFormat);
            DateTime fileEndTime = dateInfo.Date.Date.Add(endTime.TimeOfDay);

            string mediaExtension = RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath);
            // The media path is rebuilt from the parsed identity, sequence and start time, with
            // the extension chosen by RecordingFileTypeResolver from the description file's name.
            string mediaFilePath = BuildMediaFilePath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, fileStartTime, mediaExtension);

            // Start 23:50 with end 00:10 gives an end before the start, so a day is added and the
            // end falls on the next day.
            if (fileEndTime < fileStartTime)
            {
                fileEndTime = fileEndTime.AddDays(1d);
            }

            result.SetTimeData(fileStartTime, fileEndTime);
            result.MediaFileName = mediaFilePath;

            return result;
        }

        /// <summary>
        /// Reads only the start and end times and needs just the hour and date directories; the
        /// track directory is not parsed, so an unreadable track name does not make this overload
        /// fail.
        /// </summary>
        public static void ParseDescriptionFile(string filePath, out DateTime startTime, out DateTime endTime)
        {
            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error fileName empty" + filePath);
            }

            string hourPath = Path.GetDirectoryName(filePath);
            if (hourPath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error hourPath empty" + filePath);
            }

            string datePath = Path.GetDirectoryName(hourPath);
            if (datePath == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error datePath empty" + filePath);
            }

            string[] elements = fileName.Split('.');
            string tmpPathStr;
            RepositoryDateInfo dateInfo = ParseDatePath(datePath, out tmpPathStr);
            if (dateInfo == null)
            {
                throw new ArgumentException("Error ParseDescriptionFile, error parsing DatePath from file:" + filePath);
            }
            DateTime time = ParseElementSplit.Parse_DateTime(elements, 1, FilesUtils.TimeFormat);
            startTime = dateInfo.Date.Date.Add(time.TimeOfDay);
            DateTime endTime_1 = ParseElementSplit.Parse_DateTime(elements, 3, FilesUtils.TimeFormat);
            // Like the FileDescriptor overload, a day is added when the end time falls before the
            // start, so a file crossing midnight ends on the next day.
            endTime = dateInfo.Date.Date.Add(endTime_1.TimeOfDay);
            if (endTime < startTime)
            {
                endTime = endTime.AddDays(1d);
            }
        }

        /// <summary>
        /// Parses a temp segment file whose name is a temp-style prefix,
        /// TimeSegment.DatesSeparator, then a segment name. The prefix gives identity, sequence,
        /// day and start time by TempTSFileElements positions, the media path is rebuilt in the
        /// repository layout, and the segment name is parsed by FromString against the start's day.
        /// </summary>
        public static RecordingSegment ParseTempSegmentFilePath(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("PathBuilder.ParseTempFilePath: Empty fileName: " + filePath);
            }

            string tempPath = Path.GetDirectoryName(filePath);
            if (tempPath == null)
            {
                throw new ArgumentException("PathBuilder.ParseTempFilePath: TempPath empty: " + filePath);
            }


            char segmentSeparator = TimeSegment.DatesSeparator;
            // Splitting on every DatesSeparator puts the prefix in parts[0] and the text after the
            // first separator in parts[1].
            var parts = fileName.Split(segmentSeparator);
            if (parts.Length < 2)
            {
                throw new ArgumentException("PathBuilder.ParseTempFilePath: no prefix in " + fileName);
            }

            var fileElements = parts[0].Split('.');
            if (fileElements.Length < 5)
            {
                throw new ArgumentException("PathBuilder.ParseTempFilePath: Parsing Prefix Info failed: " + fileName);
            }

            // As for the other temp files, the root is the parent of the directory holding the
            // file.
            string root = Path.GetDirectoryName(tempPath);


            string sourceUuid;
            string recordingUuid;
            long trackId;
            ulong timeLineSequence;
            DateTime date;
            DateTime time;


            sourceUuid = ParseElementSplit.Parse_String(fileElements, (int)TempTSFileElements.sourceUuid);
            recordingUuid = ParseElementSplit.Parse_String(fileElements, (int)TempTSFileElements.recordingUuid);
            trackId = ParseElementSplit.Parse_Long(fileElements, (int)TempTSFileElements.trackId);
            timeLineSequence = ParseElementSplit.Parse_Ulong(fileElements, (int)TempTSFileElements.timeLineSequence);

            date = ParseElementSplit.Parse_DateTime(fileElements, (int)TempTSFileElements.date, FilesUtils.DateFormat);
            time = ParseElementSplit.Parse_DateTime(fileElements, (int)TempTSFileElements.startTime, FilesUtils.TimeFormat);
            // The start is the day from index 4 plus the time of day from index 6.
            DateTime startTime = date.Add(time.TimeOfDay);

            string mediaExtension = RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath);
            string mediaFilePath = PathBuilder.BuildMediaFilePath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, startTime, mediaExtension);

            // The segment's times are anchored to the start's day, so FromString places them on
            // that day, or on the next day for an end past midnight.
            var ts = FromString(parts[1], startTime.Date);
            return new RecordingSegment(ts, mediaFilePath);
        }

        /// <summary>
        /// Parses a segment file in the repository layout: ParseRepositoryFile checks the
        /// directories and gives the start day, the media path is the segment path cut at the last
        /// DatesSeparator plus a dot and the media extension, and the text after that separator is
        /// parsed by FromString.
        /// </summary>
        public static RecordingSegment ParseSegmentFilePath(string filePath)
        {
            BaseFileInfo info = PathBuilder.ParseRepositoryFile(filePath);

            int dirSeparatorPos, segmentSeparatorPos;
            if (!AnalyzeTimeSegmentFile(filePath, out dirSeparatorPos, out segmentSeparatorPos))
            {
                throw new ArgumentException("PathBuilder.ParseSegmentFilePath: Analysis failed: " + filePath);
            }

            string mediaExtension = RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath);
            string mediaFilePath = filePath.Substring(0, segmentSeparatorPos) + "." + mediaExtension;

            var ts = FromString(filePath.Substring(segmentSeparatorPos + 1), info.StartTime.Date);
            return new RecordingSegment(ts, mediaFilePath);
        }


        /// <summary>
        /// Builds a FileDescriptor for a media file in the repository layout. Identity, day,
        /// sequence and start time are parsed as for a description file, but no end time is read,
        /// and MediaFileName is copied from the descriptor's DisctiptionFileName instead of being
        /// rebuilt.
        /// </summary>
        public static FileDescriptor ParseMediaFile(Guid volumeId, string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            if (fileName == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error fileName empty" + filePath);
            }

            string hourPath = Path.GetDirectoryName(filePath);
            if (hourPath == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error hourPath empty" + filePath);
            }

            string datePath = Path.GetDirectoryName(hourPath);
            if (datePath == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error datePath empty" + filePath);
            }

            string trackPath = Path.GetDirectoryName(datePath);
            if (trackPath == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error trackPath empty" + filePath);
            }

            string mainPath = Path.GetDirectoryName(trackPath);
            if (mainPath == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error mainPath empty" + filePath);
            }

            RepositoryTrackInfo trackInfo = ParseTrakPath(trackPath);
            if (trackInfo == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error parsing trackID from file:" + filePath);
            }

            string tmpPathStr;
            RepositoryDateInfo dateInfo = ParseDatePath(datePath, out tmpPathStr);
            if (dateInfo == null)
            {
                throw new ArgumentException("Error ParseMediaFile, error parsing DatePath from file:" + filePath);
            }

            string rootPath = Path.GetPathRoot(filePath);
            string root = mainPath;


            int fileSize = FilesUtils.FileSizeInKB;

            long trackId = trackInfo.TrackId;
            string recordingUuid = trackInfo.RecordingUuid;
            string sourceUuid = trackInfo.SourceUuid;

            // The name is split on dots; only the sequence at element 0 and the start time at
            // element 1 are read.
            string[] elements = fileName.Split('.');

            ulong timeLineSequence = ParseElementSplit.Parse_Ulong(elements, 0);

            var result = new FileDescriptor(
                volumeId,
                root,
                sourceUuid,
                recordingUuid,
                trackId,
                timeLineSequence,
                filePath,
                string.Empty,
                fileSize,
                false
                );

            DateTime time = ParseElementSplit.Parse_DateTime(elements, 1, FilesUtils.TimeFormat);
            DateTime fileStartTime = dateInfo.Date.Date.Add(time.TimeOfDay);

            // The media file name carries no end time, so the end is set to DateTime.MaxValue
            // rather than parsed.
            DateTime fileEndTime = DateTime.MaxValue;


            result.SetTimeData(fileStartTime, fileEndTime);

            result.MediaFileName = result.DisctiptionFileName;
            return result;

        }

        #endregion


        /// <summary>
        /// Returns the media file path for a segment file by cutting at the last DatesSeparator and
        /// appending a dot and the media extension. It returns null when the separator is missing
        /// or lies in a directory name, and unlike ParseSegmentFilePath it does not check the
        /// directory layout.
        /// </summary>
        public static string GetMediaFileOfSegmentFile(string filePath)
        {

            int dirSeparatorPos, segmentSeparatorPos;
            if (!AnalyzeTimeSegmentFile(filePath, out dirSeparatorPos, out segmentSeparatorPos))
            {
                return null;
            }

            string mediaExtension = RecordingFileTypeResolver.ResolveMediaTypeExtensionByFileName(filePath);

            return filePath.Substring(0, segmentSeparatorPos) + "." + mediaExtension;
        }


        /// <summary>
        /// Splits a storage file path at its first backslash and at the third backslash from the
        /// end, so "d:\root\track\date\hour\file" gives "d:", "root\track" and "date\hour\file".
        /// Missing separators throw ArgumentException, checked from the file end toward the root.
        /// </summary>
        public static void SplitStorageFile(string filePath, out string rootPathPart, out string trackPathPart, out string filePathPart)
        {

            int fileSep = filePath.LastIndexOf('\\');
            if (fileSep < 0)
            {
                throw new ArgumentException("PathBuilder.SplitStorageFile - NO File Separator:" + filePath);

            }

            int hourSep = filePath.LastIndexOf('\\', fileSep - 1);
            if (hourSep < 0)
            {
                throw new ArgumentException("PathBuilder.SplitStorageFile - NO Hour Separator:" + filePath);
            }


            int dateSep = filePath.LastIndexOf('\\', hourSep - 1);
            if (dateSep < 0)
            {
                throw new ArgumentException("PathBuilder.SplitStorageFile - NO Date Separator:" + filePath);
            }

            int rootSep = filePath.IndexOf('\\');
            if (rootSep < 0)
            {
                throw new ArgumentException("PathBuilder.SplitStorageFile - NO Root Separator:" + filePath);
            }

            rootPathPart = filePath.Substring(0, rootSep);
            // The length dateSep - 1 - rootSep stops just before the backslash at dateSep; in the
            // example rootSep is 2 and dateSep is 13, so it takes the 10 characters "root\track".
            trackPathPart = filePath.Substring(rootSep + 1, dateSep - 1 - rootSep);
            filePathPart = filePath.Substring(dateSep + 1);
        }

        /// <summary>
        /// Parses a segment name of at least four dot elements: element 0 is the segment sequence,
        /// elements 1 and 3 are times of day placed on dayDate, and element 2 is not read; an end
        /// before the start gets one day added, as in the file parses.
        /// </summary>
        private static TimeSegment FromString(String segmentName, DateTime dayDate)
        {
            var elements = segmentName.Split('.');
            if (elements.Length < 4)
            {
                throw new ArgumentException("TimeSegment.ParseSegmentName: Parsing Segment Info failed: " + segmentName);
            }

            ulong sequenceOfSegment = ParseElementSplit.Parse_Ulong(elements, 0);

            DateTime time = ParseElementSplit.Parse_DateTime(elements, 1, FilesUtils.TimeFormat);
            DateTime startTime = dayDate.Add(time.TimeOfDay);

            DateTime endTime_ = ParseElementSplit.Parse_DateTime(elements, 3, FilesUtils.TimeFormat);
            DateTime endTime = dayDate.Add(endTime_.TimeOfDay);

            if (endTime < startTime)
            {
                endTime += TimeSpan.FromDays(1);
            }

            return new TimeSegment(sequenceOfSegment, startTime, endTime, DateTime.MinValue);
        }
    }
}
