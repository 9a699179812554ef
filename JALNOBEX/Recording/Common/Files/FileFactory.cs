/*
 * Creates the concrete file classes behind the reader and writer interfaces. It builds a plain or
 * scuttered reader from a descriptor, or a video or audio recording writer on a volume.
 */
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Files
{
    public class FileFactory
    {
        #region Public Enums

        public enum FileType
        {
            StaticName,
            DynamicTempName
        }

        #endregion

        public static IReadableFile CreateReadableFile(ILogger log, FileDescriptor fileDescriptor)
        {
            return new ReadableMediaFile(fileDescriptor);
        }

        public static IReadableFile CreateScutteredReadableFile(ILogger log, FileDescriptor fileDescriptor)
        {
            return new ScutteredReadableMediaFile(fileDescriptor);
        }

        /// <summary>
        /// Video and audio writers differ only in the extensions they give their descriptor, media
        /// and time-segment files.
        /// </summary>
        public static IWritableFile CreateWritableVideoFile(Volume volume, FileDescriptor fileDescriptor)
        {
            return new VideoRecordingFile(volume, fileDescriptor);
        }

        public static IWritableFile CreateWritableAudioFile(Volume volume, FileDescriptor fileDescriptor)
        {
            return new AudioRecordingFile(volume, fileDescriptor);
        }

    }
}
