/*
 * Binds the audio recording file to its three extensions: descriptor "dsa", media "aud" and time
 * segment "tsa". It exposes them statically for name resolution and through the base class
 * overrides. All recording behaviour comes from RecordingMediaFile, which the constructor calls
 * with true.
 */
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Files
{
    public class AudioRecordingFile : RecordingMediaFile
    {
        public static string DescriptorExtension { get { return "dsa"; } }
        public static string MediaExtension { get { return "aud"; } }
        public static string TimeSegmentExtension { get { return "tsa"; } }

        public override string DiscriptionFileExtension { get { return DescriptorExtension; } }

        public override string MediaFileExtension { get { return MediaExtension; } }

        public override string TimeSegmentFileExtension { get { return TimeSegmentExtension; } }

        public AudioRecordingFile(Volume volume, FileDescriptor fileDescriptor)
            : base(volume, fileDescriptor, true)
        {
        }
    }
}
