/*
 * Suspends one recording while its track id is replaced in the database, then resumes it. The
 * database work runs in the background and the call returns at once.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingTrackUpdateMonitor : BaseRecordingMonitor
    {
        public override void Initialize()
        {
        }

        public override void SuspendTrack(Guid recordingId, long trackId)
        {
            // The suspension is raised before the background work starts, so it holds for the
            // whole update.
            SuspendRecording(recordingId, SuspendReason.TRACK_UPDATE);
            Task.Run(async () =>
            {
                try
                {
                    // Waits one second before touching the database.
                    await Task.Delay(1000);
                    var dbRecording = new DBRecording();
                    var track = dbRecording.GetTrack(trackId);
                    // A missing track is thrown so it is logged in the catch like any other
                    // failure.
                    if (track == null)
                        throw new Exception(string.Format("SuspendTrack: Track not found in DB. id:{0}.", trackId));

                    dbRecording.ReplaceTrackId(trackId, recordingId, track.MediaType);
                }
                catch (Exception ex)
                {
                    TenantLocator.ResolveLog("JALNOBEX.Recording.Manager").Warn(string.Format("RecordingTrackUpdateMonitor - SuspendTrack Error. recordingId:{0} trackId:{1} '{2}'", recordingId, trackId, ex));
                }
                finally
                {
                    // Runs whether or not the update succeeded, so a recording suspended here is
                    // always resumed.
                    ResumeRecording(recordingId, SuspendReason.TRACK_UPDATE);
                }
                
            });
            
        }
    }

   
}
