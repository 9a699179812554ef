/*
 * Detects a clock moved backwards by comparing the stored last up time with the current UTC time.
 * When the clock has gone back, Start increments every recording's time sequence before starting
 * the timer. A one-shot timer then writes the current time at once and again about every 30
 * seconds. Start blocks on the database reads and writes.
 */
using System;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types.GeneralData;

namespace JALNOBEX.Recording.Manager
{
    public class UpTimeManager
    {
        private Timer activityTimer;
        private DateTime lastUpTime;

        public bool Start()
        {
            var isJummp = IsTimeJummedBack();
            if (isJummp)
            {
                var db = new DBRecording();
                db.IncrementAllRecordingTimeSequences();
            }

            // A due time of 0 writes the current time straight after the check, so the stored
            // value read by the next Start is recent.
            activityTimer = new Timer(OnUpdateLastUpTime, null, 0, Timeout.Infinite);

            return isJummp;
        }

        private bool IsTimeJummedBack()
        {
            var db = new DBGeneralData();
            // .Result blocks until the read finishes; a failed read throws out of Start.
            DateTime? dt = db.GetDateTime(GeneralDataType.LastKnownUpTime).Result;
            // With no stored value, now is used, which can never be later than now, so a first
            // start counts as no jump.
            if (!dt.HasValue)
                dt = DateTime.UtcNow;
            // A stored time that is not UTC is converted first so it compares correctly with
            // DateTime.UtcNow.
            if (dt.Value.Kind != DateTimeKind.Utc)
                dt = dt.Value.ToUniversalTime();
            lastUpTime = dt.Value;
            // Example: stored 10:05 UTC and now 10:00 UTC gives true; stored 09:59 gives false.
            if (lastUpTime > DateTime.UtcNow)
                return true;

            return false;
            
        }

        private void OnUpdateLastUpTime(object o)
        {
            try
            {
                lastUpTime = DateTime.UtcNow;
                var db = new DBGeneralData();
                db.SetDateTime(GeneralDataType.LastKnownUpTime, lastUpTime).Wait();
            }
            catch (Exception ex)
            {
                // A failed write is logged and tried again at the next tick.
                TenantLocator.ResolveLog("NVR.Services.Recording").Write(ex, "UpTimeManager - OnUpdateLastUpTime, Error writing the last-up time");
            }
            // Re-arming at the end of each run starts the next run 30 seconds after this one
            // finishes, so runs never overlap.
            activityTimer.Change(30000, Timeout.Infinite);
        }
    }
}
