/*
 * Imports the data read from an external NVR database into the local configuration. Recordings can
 * first get new ids. Schedules, devices, device options and recordings are then added inside one
 * database transaction. After commit, a recording schedule is built from each recording and handed
 * to RecorderManager. A failure inside the transaction rolls it back and reloads the device and
 * profile caches. A failure after commit deletes the imported devices. Both paths throw
 * ErrorException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.MoveDevice;
using JALNOBEX.Recording.Manager;
using JALNOBEX.Scheduling.Manager;
using Mapper = JALNOBEX.NVR.DAL.Configuration.Mapper;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    using Recording = JALNOBEX.NVR.Types.MoveDevice.Recording;

    public class ExternalDevicesDataLoader
    {
        private static readonly ILogger Log = TenantLocator.ResolveLog("NVR.Configuration");
        /// <summary>
        /// When false, LoadDb replaces every recording id before importing.
        /// </summary>
        private readonly bool preserveRecordingIds;
        private readonly ScheduleManager scheduleManager;
        private readonly RecorderManager recorderManager;
        private readonly DeviceManager deviceManager;
        private readonly DBRecording dbRecording;
        private readonly DBDeviceOptions dbDeviceOptions;
        private readonly DBDevice dbDevice;
        private readonly DBProfile dbProfile;

        public ExternalDevicesDataLoader(bool preserveRecordingIds)
        {
            this.preserveRecordingIds = preserveRecordingIds;
            this.recorderManager = TenantLocator.Resolve<RecorderManager>();
            this.scheduleManager = TenantLocator.Resolve<ScheduleManager>();
            this.deviceManager = TenantLocator.Resolve<DeviceManager>();
            this.dbDeviceOptions = new DBDeviceOptions();
            dbRecording = new DBRecording();
            dbDevice = new DBDevice();
            dbProfile = new DBProfile();
        }

        /// <summary>
        /// Each recording gets a fresh Guid string, and every plan and track of it is set to that
        /// id, so links inside the imported data stay consistent after the change.
        /// </summary>
        private static void ChangeRecordingIds(IEnumerable<Recording> recordings)
        {
            foreach (var rec in recordings)
            {
                    rec.Id = Guid.NewGuid().ToString();
                    rec.RecordingPlan.ForEach(recordingPlan => recordingPlan.RecordingId = rec.Id);
                    rec.Track.ForEach(track => track.RecordingId = rec.Id);
            }
        }

        public async Task LoadDb(ExternalDbData externalDbData)
        {
            if (!this.preserveRecordingIds)
            {
                ChangeRecordingIds(externalDbData.Recordings);
            }

            var stopWatch = Stopwatch.StartNew();
            using (var context = NvrDatabaseContext.Get())
            using (var transaction = context.BeginTransaction())
            {
                try
                {
                    // Schedules are added first, then devices, device options and recordings, all
                    // on the transaction opened above; Commit runs only if all four succeed.
                    await scheduleManager.AddSchedules(externalDbData.Schedules);
                    await deviceManager.AddDevicesToRNVR(externalDbData.DevicesData);
                    await dbDeviceOptions.SetDevicesOptions(externalDbData.DeviceOptions);
                    await dbRecording.CopyRecordingsFromExternalDataBase(externalDbData.Recordings);
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    Log.Warn($"ExternalDbLoader.LoadDb(): Load external nvr db failed. Rolling back changes (if any)", e);
                    transaction.Rollback(e);
                    // The rollback undoes database rows, and the DBDevice cache for the imported
                    // device ids and the DBProfile cache are then reloaded.
                    dbDevice.RefreshCache(externalDbData.DevicesData.Select(x => x.DevInfo.Id).ToList());
                    dbProfile.RefreshCache();
                    throw ErrorException.LoadExternalDbFailed(e);
                }
            }

            // Runs after the commit, so the transaction can no longer undo anything. On failure
            // only the imported devices are deleted by id; this code does not remove schedules,
            // options or recordings.
            try
            {
                // Each recording is mapped to its DB entity, a schedule is built from it and
                // mapped back; ids are the new ones when ChangeRecordingIds ran.
                var schedules = externalDbData.Recordings.Select(r =>
                    Mapper.Map<RecordingSchedule>(DBRecordingSchedule.BuildSchedule(MapMoveDeviceEntities.ToDB(r))));
                await recorderManager.SetRecordingSchedules(schedules);
                // The stopwatch started before the transaction, so this is the time for the whole
                // load, not just this step.
                Log.Verbose($"SetRecordingSchedules duration: {stopWatch.Elapsed.TotalMilliseconds}");
            }
            catch (Exception ex)
            {
                Log.Warn($"Failed to create recording schedules while loading external DB. Trying to rollback all changes. Inner exception: [{ex}]");
                await deviceManager.DeleteAllDevices(externalDbData.DevicesData.Select(x => x.DevInfo.Id));
                throw ErrorException.FailedToCreateRecordingSchedulesWhileLoadingExternalDB(ex);
            }
        }
    }
}
