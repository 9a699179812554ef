/*
 * Suspends every recording when no storage volume is accessible and resumes them when one comes
 * back, raising events only when accessibility changes.
 */
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingVolumeMonitor : BaseRecordingMonitor
    {
        private ILogger log;
        private VolumeManager volumeManager;

        /// <summary>
        /// Null until the first check, so the first call always raises an event.
        /// </summary>
        private bool? isStorageAccessible;

        public RecordingVolumeMonitor(VolumeManager volumeManager)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            this.volumeManager = volumeManager;
        }

        void SetRecordingMode(bool accessible)
        {
            // Example: counts 2 then 3 give true twice and the second is dropped; a later count of
            // 0 suspends, and a following count of 1 resumes.
            if (isStorageAccessible != null && isStorageAccessible == accessible)
                return;

            isStorageAccessible = accessible;

            if (accessible)
            {
                log.Write(LogLevel.INFORMATION, "RecordingVolumeMonitor - ResumeRecordings");
                ResumeRecordings(SuspendReason.NOSTORAGE);
            }
            else
            {
                log.Write(LogLevel.INFORMATION, "RecordingVolumeMonitor - SuspendRecordings");
                SuspendRecordings(SuspendReason.NOSTORAGE);
            }
        }

        public override void Initialize()
        {
            // Subscribes before reading the current state, so a change made during Initialize
            // still reaches SetRecordingMode.
            volumeManager.VolumeCountNotified += (int count) =>
            {
                SetRecordingMode(count > 0);
            };

            bool hasAccessibleVolume = volumeManager.HasAccessibleVolumes;
            SetRecordingMode(hasAccessibleVolume);
        }
    }
}
