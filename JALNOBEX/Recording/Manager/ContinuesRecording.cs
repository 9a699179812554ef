/*
 * Continuous recording strategy: every file request gets an ordinary file from the base allocator,
 * with no separate pre-event files.
 */
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;

namespace JALNOBEX.Recording.Manager
{
    public class ContinuesRecording : BaseRecordingStrategy
    {
        public ContinuesRecording(bool isNewTrack, TrackInfo trackInfo
            , IFileAllocator fileAllocator
            , int QHighThreshold, int QLowThreshold, RecordingPerfCounters perfCounter, JALNOBEX.NVR.Types.Statistics.BitRateAgrigator bitRateStatistics)
           : base(isNewTrack, trackInfo, fileAllocator, QHighThreshold, QLowThreshold, perfCounter, bitRateStatistics)
        {
            
        }

        /// <summary>
        /// The preEventFile flag is ignored, so callers asking for a pre-event file still get a
        /// normal file.
        /// </summary>
        protected override JALNOBEX.Recording.Common.Files.IWritableFile AllocateNextFile(bool preEventFile = false)
        {
            return ProvideAllocatedFile(false);
        }
    }
}
