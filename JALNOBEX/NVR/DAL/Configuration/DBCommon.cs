/*
 * Reports whether the configuration database holds any user data by checking each table for rows.
 */
using System;
using System.Linq;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBCommon : DB
    {
        public bool IsDbEmpty()
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                // Rules and schedules count only when their Id differs from the fixed ids excluded
                // here. A database whose only rules or schedules carry those ids still reports
                // empty.
                Func<Schedule, bool> isCustomSchedule = s => s.Id != "00000000-0000-0000-0000-000000000001" && s.Id != "00000000-0000-0000-0000-000000000002";
                Func<Rule, bool> isCustomRule = rule => rule.Id != JALNOBEX.Common.CommonConstants.FIFO_OBSOLETE_RECORDING_FOLDERS_CLEANUP_RULE.ToString();
                var db = context.Entities;
                // Any table with a row makes the result false. The || chain stops at the first
                // table found non-empty.
                return !(db.AudioDecoderConfiguration.Any()
                    || db.AudioEncoderConfiguration.Any()
                    || db.AudioOutput.Any()
                    || db.AudioOutputConfiguration.Any()
                    || db.AudioSource.Any()
                    || db.AudioSourceConfiguration.Any()
                    || db.Device.Any()
                    || db.DeviceOptions.Any()
                    || db.DigitalIO.Any()
                    || db.Profile.Any()
                    || db.PTZNode.Any()
                    || db.Recording.Any()
                    || db.RecordingPlan.Any()
                    || db.Rule.Any(isCustomRule)
                    || db.Schedule.Any(isCustomSchedule)
                    || db.SerialPort.Any()
                    || db.Track.Any()
                    || db.VideoEncoderConfiguration.Any()
                    || db.VideoSource.Any()
                    || db.VideoSourceConfiguration.Any());
            }
        }
    }
}
