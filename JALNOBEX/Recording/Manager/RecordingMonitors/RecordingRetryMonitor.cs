/*
 * Suspends a recording with the RETRY reason and resumes that reason itself after a ten-second
 * delay. The wait runs on a thread-pool task, so Suspend returns at once without waiting for the
 * resume.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager.RecordingMonitors
{
    class RecordingRetryMonitor : BaseRecordingMonitor
    {
        #region Public Methods

        public override void Initialize()
        {
            // not doing anything
        }
        public override void Suspend(Guid recordingId)
        {
            SuspendRecording(recordingId, SuspendReason.RETRY);
            Task.Run(async () =>
           {
               // The task is never awaited, so any error from the delay or the resume is caught
               // here and logged as a warning.
               try
               {
                   // let everything clean up itself from the last failure.
                   await Task.Delay(10000);
                   ResumeRecording(recordingId, SuspendReason.RETRY);
               }
               catch (Exception ex)
               {
                   TenantLocator.ResolveLog("JALNOBEX.Recording.Manager").Warn($"RecordingRetryMonitor - SuspendTrack, Error recId:{recordingId}, ex:{ex}");
               }
           });
        }

        #endregion
    }
}
