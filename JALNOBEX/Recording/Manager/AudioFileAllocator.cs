/*
 * Supplies the audio-specific step of file allocation by keeping the inherited allocator logic and
 * overriding only the creation of the writable file, which here yields an audio file.
 */
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Manager
{
    internal class AudioFileAllocator : BaseFileAllocator
    {
        public AudioFileAllocator(VolumeManager volumeManager
            , TrackInfo trackInfo
            , NVRPerfCounters perfCounter)
            : base(volumeManager, trackInfo, perfCounter)
        {
        }

        protected override IWritableFile CreateMediaFile(Volume volume
            , string targetPath
            , ulong timeSequenceValue
            , string mediaFile
            , bool reusedFile)
        {
            // The size is always the fixed FilesUtils.FileSizeInKB, not a per-call value, and the
            // source, recording and track identifiers come from the trackInfo held by the base
            // class.
            var fileDescriptor = new FileDescriptor(
                volume.VolumeId,
                targetPath,
                trackInfo.SourceUuid,
                trackInfo.RecordingUuid,
                trackInfo.TrackId,
                timeSequenceValue,
                string.Empty,
                mediaFile,
                FilesUtils.FileSizeInKB,
                reusedFile);

            return FileFactory.CreateWritableAudioFile(volume, fileDescriptor);
        }
    }
}
