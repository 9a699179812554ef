/*
 * Binds the video recording file to its three extensions: descriptor "dsv", media "vid" and time
 * segment "tsv". It exposes them statically for name resolution and through the base class
 * overrides. All recording behaviour comes from RecordingMediaFile, which the constructor calls
 * with true.
 */
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Files
{
    public class VideoRecordingFile : RecordingMediaFile
    {
        public static string DescriptorExtension { get { return "dsv"; } }
        public static string MediaExtension { get { return "vid"; } }
        public static string TimeSegmentExtension { get { return "tsv"; } }

        public override string DiscriptionFileExtension { get { return DescriptorExtension; } }

        public override string MediaFileExtension { get { return MediaExtension; } }

        public override string TimeSegmentFileExtension { get { return TimeSegmentExtension; } }

        public VideoRecordingFile(Volume volume, FileDescriptor fileDescriptor)
            : base(volume, fileDescriptor, true)
        {
        }
    }
}
