/*
 * Supplies the video-specific step of file allocation by keeping the inherited allocator logic and
 * overriding only the creation of the writable file, which here yields a video file.
 */
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Manager
{
    internal class VideoFileAllocator : BaseFileAllocator
    {
        public VideoFileAllocator(VolumeManager volumeManager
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

            // This factory call is the only difference from the audio allocator, whose descriptor
            // is built from the same arguments in the same order.
            return FileFactory.CreateWritableVideoFile(volume, fileDescriptor);
        }
    }
}
