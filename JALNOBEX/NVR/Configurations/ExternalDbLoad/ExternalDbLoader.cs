/*
 * Loads an exported NVR database into this system and manages the stored database files. The Guid
 * overload of Load takes the device manager's delete lock and requires an empty local database. It
 * then resolves the stored file for the NVR, extracts its data, runs the data overload and
 * announces the NVR as active. The data overload checks the database version, hands the data to a
 * new ExternalDevicesDataLoader and initializes the devices it added. ResetDatabase announces the
 * NVR as idle, then removes all devices and schedules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Http;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public class ExternalDbLoader
    {
        private static readonly ILogger Log = TenantLocator.ResolveLog("NVR.Configuration");
        private readonly DeviceManager deviceManager;
        private readonly DBCommon dbCommon;
        private readonly ExternalDbsRepository externalDbsXmlManager;
        /// <summary>
        /// Passed to every ExternalDevicesDataLoader this class creates.
        /// </summary>
        private const bool PreserveRecordingIds = false;

        public ExternalDbLoader()
        {
            deviceManager = TenantLocator.Resolve<DeviceManager>();
            dbCommon = new DBCommon();
            externalDbsXmlManager = new ExternalDbsRepository();
        }

        /// <summary>
        /// A new loader is created on each read, so no loader instance is shared between loads.
        /// </summary>
        public ExternalDevicesDataLoader ExternalDevicesDataLoader
        {
            get
            {
                return new ExternalDevicesDataLoader(PreserveRecordingIds);
            }
        }

        public Task Load(Guid nvrId, Guid clusterId)
        {
            Log.Verbose("ExternalDbLoader.Load(): Load external NVR database started");
            // The emptiness check, file extraction, load and active notification all run inside
            // the delegate given to DeleteMutex.Lock, and the caller receives the task that Lock
            // returns.
            return deviceManager.DeleteMutex.Lock(async () =>
            {
                // Throws before any file is read if the local database already holds data.
                ValidateDataBaseIsEmpty();

                var stopWatch = Stopwatch.StartNew();
                string dbFilePath = await externalDbsXmlManager.TryGetFilePath(nvrId);
                ExternalDbData externalDbData = await ExtractDataFromExternalDbFile(dbFilePath);
                Log.Verbose("ExternalDbLoader.Load(): ExtractDataFromExternalDbFile. Duration: " + stopWatch.Elapsed.TotalMilliseconds);

                await this.Load(externalDbData);
                Log.Verbose("ExternalDbLoader.Load(): Load external NVR Done (InitializeAllDevices). Duration: " + stopWatch.Elapsed.TotalMilliseconds);
                // Sent only after the data overload completes; an exception in any earlier step
                // skips it.
                TenantInstance<Common.NotificationPublisher>.Instance.NotifyRNVRActive(
                    clusterId,
                    TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                    nvrId);
            }, nameof(Load));
        }

        /// <summary>
        /// Neither takes DeleteMutex nor checks that the database is empty; those steps happen only
        /// in the Guid overload.
        /// </summary>
        public async Task Load(ExternalDbData externalDbData)
        {
            Stopwatch sw = Stopwatch.StartNew();
            await ValidateDbVersion(externalDbData);
            sw.Restart();

            await this.ExternalDevicesDataLoader.LoadDb(externalDbData);

            Log.Verbose("ExternalDbLoader.Load(): LoadDB Duration: " + sw.Elapsed.TotalMilliseconds);
            sw.Restart();

            // Only devices whose id appears in the loaded data are initialized; other devices
            // known to the manager are left alone.
            InitializeAddedDevices(externalDbData.DevicesData.Select(x => x.DevInfo.Id));

            Log.Verbose("ExternalDbLoader.Load(): InitializeAllDevices: " + sw.Elapsed.TotalMilliseconds);
        }

        //*********** External Db Management (already saved files) **************/
        public async Task<ExternalDbRecords> GetAllExternalDatabases()
        {
            return await externalDbsXmlManager.GetAllRecords();
        }

        public async Task SaveDbFile(UploadedStream uploadedStream, ExternalDbRecord nvrDbRecord)
        {
            await externalDbsXmlManager.Set(nvrDbRecord, uploadedStream);
        }

        public async Task ResetDatabase()
        {
            Log.Info("ExternalDbLoader.ResetDatabase() started");
            // A missing cluster id is replaced by Guid.Empty, so the idle notification is still
            // sent.
            Guid clusterId = await TenantLocator.Resolve<ConfigurationMgrEngine>().GetClusterId() ?? Guid.Empty;
            // The idle notification goes out before devices and schedules are deleted.
            TenantInstance<Common.NotificationPublisher>.Instance.NotifyRNVRIdle(
                clusterId,
                TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId);
            await deviceManager.DeleteAllDevices();
            await new DBSchedule().ClearSchedules();
            Log.Verbose("ExternalDbLoader.ResetDatabase(). Database reseted successfully");
        }

        public async Task DeleteExternalDatabase(Guid nvrId)
        {
            await externalDbsXmlManager.Delete(nvrId);
        }

        //************* Privates *******************/
        private async static Task ValidateDbVersion(ExternalDbData externalDbData)
        {
            System.Version dataBaseVersion = (await TenantInstance<NvrDatabaseManager>.Instance.GetSystemInfo()).DBVersion;
            // Version's != compares the version numbers, so any difference, newer or older,
            // rejects the file with DatabaseIncorrectVersion.
            if (externalDbData.DbVersion != dataBaseVersion)
            {
                Log.Error($"ExternalDbLoader.ResetDatabase(). Aborting load external database. Database versions are not equal. Current database version: '{dataBaseVersion}', external database version: '{externalDbData.DbVersion}' ");
                throw JALNOBEX.Common.Errors.ErrorException.DatabaseIncorrectVersion(
                    dataBaseVersion.ToString(),
                    externalDbData.DbVersion.ToString()
                    );
            }
        }

        private void InitializeAddedDevices(IEnumerable<Guid> devicesIds)
        {
            // devicesIds is the lazy Select from Load, so Contains re-enumerates the loaded device
            // list for each device the manager returns.
            foreach (BaseDevice baseDevice in deviceManager.GetDevices().Where(d => devicesIds.Contains(d.DeviceId)))
            {
                baseDevice.InitDevice();
            }
        }

        private void ValidateDataBaseIsEmpty()
        {
            if (!dbCommon.IsDbEmpty())
            {
                throw new Exception("Database is not empty. Load external Db Aborted");
            }
        }

        private async static Task<ExternalDbData> ExtractDataFromExternalDbFile(string dbFilePath)
        {
            return await ExternalDbDataExtractor.Create(dbFilePath).ExtractAllData();
        }
    }
}
