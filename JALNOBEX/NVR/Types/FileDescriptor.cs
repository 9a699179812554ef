using System;
using System.IO;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Mutable struct: setters called on a copy, such as a list element, leave the stored value
    /// unchanged.
    /// </summary>
    public struct FileDescriptor
    {
        #region Publics

        public Guid VolumeId { get; private set; }

        public string RootPath { get; private set; }

        public string SourceUuid { get; private set; }

        public string RecordingUuid { get; private set; }

        public long TrackId { get; private set; }
        
        public ulong TimeLineSequence { get; private set; }
        
        /// <summary>
        /// Root of RootPath, for example "C:\" for "C:\data"; empty or null when RootPath is
        /// relative or null.
        /// </summary>
        public string Volume { get { return Path.GetPathRoot(RootPath); } }

        // according to ONVIF standard - UTC based time format is used!
        public DateTime StartTime { get; private set; }

        // according to ONVIF standard - UTC based time format is used!
        public DateTime EndTime { get; private set; }

        // Complete file name of the media file.
        public string MediaFileName
        {
            get
            {
                return mediaName;
            }

            set
            {
                mediaName = value;
                // ShortFileName is derived on every set; writing ShortFileName directly can make
                // the two disagree.
                ShortFileName = FileDescriptor.GetLogShortName(mediaName);
            }
        }

        // Complete file name of the description file.
        public string DisctiptionFileName { get; set; }

        // Size of the file.
        public int FileSizeInKB { get; set; }

        public FileState State { get; set; }

        public FileFlags Flags { get; set; }

        /// <summary>
        /// A short file name that can be used for logging purposes since it has all the important parts of the
        /// file name but only ~30 characters instead of ~100.
        /// </summary>
        public string ShortFileName { get; set; }

        public bool ReusedFile { get; set; }

        #endregion

        #region Privates

        private string mediaName;

        #endregion

        #region Ctors

        public FileDescriptor(string mediaFileName)
            : this()
        {
            this.ReusedFile = false;
            // Default size for a descriptor built from a file name alone.
            this.FileSizeInKB = 32768;
            // Assigned through the property so ShortFileName is derived at the same time.
            this.MediaFileName = mediaFileName;
        }

        // Need this because of the media reader...
        public FileDescriptor(Guid volumeId, string rootPath, string sourceUuid, string recordingUuid, long trackId, ulong timeSequenceValue,
                              string disctiptionFileName, string mediaFileName, int fileSizeInKb, bool isReusedFile)
            : this()
        {
            this.ReusedFile = isReusedFile;
            this.VolumeId = volumeId;
            this.SourceUuid = sourceUuid;
            this.RecordingUuid = recordingUuid;
            this.TrackId = trackId;
            this.RootPath = rootPath;
            this.DisctiptionFileName = disctiptionFileName;
            this.FileSizeInKB = fileSizeInKb;
            this.MediaFileName = mediaFileName;
            this.StartTime = new DateTime();
            this.EndTime = new DateTime();
            this.TimeLineSequence = timeSequenceValue;
            this.State = FileState.NEW;
            this.Flags = FileFlags.None;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the file start and file end time.
        /// </summary>
        /// <param name="startTime">The start time of the file, in UTC</param>
        /// <param name="endTime">The end time of the file, in UTC</param>
        public void SetTimeData(DateTime startTime, DateTime endTime)
        {
            this.StartTime = startTime;
            this.EndTime = endTime;
        }

        public void UpdateEndTime(DateTime endTime)
        {
            this.EndTime = endTime;
        }

        public bool Valid()
        {
            // Only SourceUuid is checked; a descriptor built from a file name alone is never
            // valid.
            return SourceUuid != null;
        }

        /// <summary>
        /// Returns "?" for null, and the unchanged name when it lacks three backslashes or a dot
        /// before them.
        /// </summary>
        public static string GetLogShortName(string fullRepositoryFileName)
        {
            const int MAX_PARTS = 2;
            string str = fullRepositoryFileName;

            // In case of media file which is new or if it does not exist
            if (str == null) return "?";

            int start = str.LastIndexOf('\\');
            for (int i = 0; i < MAX_PARTS; ++i)
            {
                if (start <= 0)
                {
                    // Fewer than three backslashes: the full name is returned unchanged.
                    return str;
                }

                start = str.LastIndexOf('\\', start - 1);
            }

            if (start <= 0)
            {
                return str;
            }

            // Searches for the last dot before the third-from-last backslash, so the short name
            // keeps the tail from that dot onward.
            start = str.LastIndexOf('.', start - 1);
            if (start < 0)
            {
                return str;
            }

            // Short name is the first character of the path, a bar, then that tail; for example
            // "C:\a.b\c\d\e.mp4" gives "C|b\c\d\e.mp4".
            return string.Format("{0}|{1}", str[0], str.Substring(start + 1));
        }

        #endregion
    }
}
