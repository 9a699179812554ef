/*
 * Descriptive types for a track repository laid out as track, date, hour and file levels, plus
 * comparers for ordering them. RepositoryDateInfo and RepositoryHourInfo describe date and hour
 * directories. RepositoryFileInfo describes a stored file linked to its hour, and
 * RepositoryTrackInfo names the source, recording and track. VolumeFile and VolumeMediaFile pair a
 * file name with its volume, and VolumeMediaFile also builds short names for log lines.
 */
using System;
using System.IO;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Repository
{
    internal static class RepositoryExtentions
    {
        /// <summary>
        /// Time sequence is compared first, then calendar date, so every date in sequence 1 sorts
        /// before any date in sequence 2.
        /// </summary>
        public static int Copmare(this RepositoryDateInfo f1, RepositoryDateInfo f2)
        {
            int compare = f1.TimeSequence.CompareTo(f2.TimeSequence);
            if (compare == 0)
            {
                compare = f1.Date.CompareTo(f2.Date);
            }
            return compare;
        }

        /// <summary>
        /// Orders hours by the date's calendar day, then by hour number. The date's time sequence
        /// is not used here.
        /// </summary>
        public static int Copmare(this RepositoryHourInfo f1, RepositoryHourInfo f2)
        {
            int compare = f1.DateInfo.Date.CompareTo(f2.DateInfo.Date);
            if (compare == 0)
            {
                compare = f1.Hour.CompareTo(f2.Hour);
            }
            return compare;
        }

        /// <summary>
        /// Same rule as for dates: time sequence first, then start time.
        /// </summary>
        public static int Compare(this RepositoryFileInfo f1, RepositoryFileInfo f2)
        {
            int ret = f1.TimeSequence.CompareTo(f2.TimeSequence);
            if (ret == 0)
            {
                ret = f1.StartTime.CompareTo(f2.StartTime);
            }
            return ret;
        }
    }

    public class RepositoryTrackInfo
    {
        public RepositoryTrackInfo (string sourceUuid, string recordingUuid, long trackId)
        {
            SourceUuid = sourceUuid;
            RecordingUuid = recordingUuid;
            TrackId = trackId;
        }

        public RepositoryTrackInfo(FileDescriptor fileDescriptor)
        {
            SourceUuid = fileDescriptor.SourceUuid;
            RecordingUuid = fileDescriptor.RecordingUuid;
            TrackId = fileDescriptor.TrackId;
        }

        public string SourceUuid { get; private set; }
        public string RecordingUuid { get; private set; }
        public long TrackId { get; private set; }

        public override string ToString()
        {
            // Formats as source.recording.track, for example "cam1.rec2.3".
            return string.Format("{0}.{1}.{2}", SourceUuid, RecordingUuid, TrackId);
        }
    }

    public class VolumeFile
    {
        public string FileName { get; private set; }
        public Volumes.Volume Vol { get; private set; }

        public VolumeFile(string fileName, Volumes.Volume volume)
        {
            this.FileName = fileName;
            this.Vol = volume;
        }
    }

    public struct VolumeMediaFile
    {
        public Volumes.Volume Volume { get; private set; }
        /// <summary>
        /// Read through Volume, so a default-constructed struct with no volume throws here.
        /// </summary>
        public string RootPath { get { return Volume.StoragePath; } }
        public string MediaName { get; private set; }
        public string OriginalMediaName { get; private set; }

        public VolumeMediaFile (Volumes.Volume volume, string mediaName, string originalMediaName)
        {
            Volume = volume;
            MediaName = mediaName;
            OriginalMediaName = originalMediaName;
        }

        /// <summary>
        /// Keeps the text after the last dot that comes before the third-to-last backslash,
        /// prefixed by the first character and "|". For example, "D:\root\x.y.trk\day\hr\f.mf"
        /// gives "D|trk\day\hr\f.mf". A null name, a missing separator or a missing dot gives "?".
        /// </summary>
        public static string GetLogShortName(string fullRepositoryFileName)
        {
            string fullName = fullRepositoryFileName;
            if (fullName == null)
            {
                return "?";
            }

            int idx = fullName.LastIndexOf('\\');
            if (idx <= 0)
            {
                return "?";
            }

            idx = fullName.LastIndexOf('\\', idx - 1);
            if (idx <= 0)
            {
                return "?";
            }

            idx = fullName.LastIndexOf('\\', idx - 1);
            if (idx <= 0)
            {
                return "?";
            }

            idx = fullName.LastIndexOf('.', idx - 1);
            if (idx < 0)
            {
                return "?";
            }

            return fullName[0] + "|" + fullName.Substring(idx + 1);
        }

        /// <summary>
        /// Drops the first two dot-separated parts of the file name. For example, "E:\t\a.b.c.tmp"
        /// gives "E|temp|c.tmp". Fewer than two dots gives "?".
        /// </summary>
        public static string GetLogTempShortName(string tempFile)
        {
            string fname = Path.GetFileName(tempFile);
            int tempIdx = fname.IndexOf('.');
            if (tempIdx < 0)
            {
                return "?";
            }
            int idx = fname.IndexOf('.', tempIdx + 1);
            if (idx < 0)
            {
                return "?";
            }

            return tempFile[0] + "|temp|" + fname.Substring(idx + 1);
        }
    }

    public class RepositoryFileInfo
    {
        public RepositoryFileInfo (FileDescriptor fileDescriptor)
        {
            this.RootPath = fileDescriptor.RootPath;
            this.StartTime = fileDescriptor.StartTime;
            // An end time that is not after the start is moved one day later. For example, start
            // 23:50 and end 00:10 gives 00:10 on the next day, and equal times also gain a day.
            this.EndTime = fileDescriptor.EndTime > fileDescriptor.StartTime ? fileDescriptor.EndTime : fileDescriptor.EndTime + TimeSpan.FromDays(1);
            this.FileName = fileDescriptor.DisctiptionFileName;
            this.TimeSequence = fileDescriptor.TimeLineSequence;
            this.Volume = fileDescriptor.Volume;
        }

		public RepositoryFileInfo(string volume, string rootPath, string fileName, DateTime startTime, DateTime endTime, ulong timeSequence, RepositoryHourInfo hourInfo)
        {
            this.HourInfo = hourInfo;
            this.Volume = volume;
            this.RootPath = rootPath;
            this.FileName = fileName;
            this.StartTime = startTime;
            // Same day-wrap rule as the descriptor constructor.
            this.EndTime = endTime > startTime ? endTime : endTime + TimeSpan.FromDays(1);
            this.TimeSequence = timeSequence;
        }
        public RepositoryHourInfo HourInfo { get; set; }
        public string Volume { get; private set; }
        public string RootPath { get; private set; }
        public string FileName { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public ulong TimeSequence { get; private set; }

        public string LogShortName()
        {
            return VolumeMediaFile.GetLogShortName(FileName);
        }
	}

    public class RepositoryHourInfo
    {
        public RepositoryHourInfo(int hour, string path, RepositoryDateInfo dateInfo)
        {
            this.Hour = hour;
            this.Path = path;
            this.DateInfo = dateInfo;
        }

        public int Hour { get; private set; }
        public string Path { get; private set; }
        public RepositoryDateInfo DateInfo { get; private set; }
    }

    public class RepositoryDateInfo
    {
        public RepositoryDateInfo(string path, ulong timeSequence, string dateStr, DateTime date)
        {
            Path = path;
            TimeSequence = timeSequence;
            DateStr = dateStr;
            // Only the date part is kept, so comparisons by Date ignore the time of day.
            Date = date.Date;
        }

        public string Path { get; private set; }
        public ulong TimeSequence { get; private set; }
        public string DateStr { get; private set; }
        public DateTime Date { get; private set; }
    }
}
