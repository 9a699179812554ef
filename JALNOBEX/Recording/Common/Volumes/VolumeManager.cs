/*
 * Keeps the node's recording volumes in a VolumeCollector, which Initialize loads from the
 * database and which CreateVolume, UpdateVolume, RemoveVolume and the disable methods change,
 * mostly under _locker. Recorders get their next media file through FindNextReuseFile. It tries an
 * expired file first, then a new file on a free volume, then the oldest file in FIFO order across
 * the enabled volumes. Query methods fan out to each volume's fileRepository and merge the
 * per-volume results. Volume events come back into handlers that refresh the collector, publish
 * notifications and raise VolumeCountNotified. Initialize must run before PreFeach, Register or
 * UnRegister, because it creates preFeachHandler.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;
using System.Transactions;
using System.Xml.Serialization;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Repository;
using System.IO;
using JALNOBEX.Recording.Common.TimeSegments.Search;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;
using System.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Recording.Common.Files;
using DriveInfo = System.IO.DriveInfo;

namespace JALNOBEX.Recording.Common.Volumes
{
    /// <summary>
    /// Owns every volume, enabled or not. Most queries filter on Enabled, and some only on a
    /// non-null fileRepository, so callers should check which filter a method applies.
    /// </summary>
    public class VolumeManager
    {
        /// <summary>
        /// Holds all volumes whatever their state; readers such as ActiveVolumes and
        /// HasAccessibleVolumes filter it on each access rather than keeping a separate list.
        /// </summary>
        private readonly VolumeCollector volumeCollector = new VolumeCollector();
        public VolumeCleaner VolumeCleaner { get; private set; }

        public event Action<int> VolumeCountNotified;
        public event Action<FileDescriptor> NewFileAppeared;

        public const int OverlappingHoursFileMinutes = 2;

        private Guid systemId;
        private bool isInitialized;
        /// <summary>
        /// Start time of the last file taken in FIFO (non-expired) order; DateTime.MinValue means
        /// nothing has been taken yet, which TryGetLastExtractedFifoTime reports as false.
        /// </summary>
        private DateTime _lastExtractedFifoFileTime = DateTime.MinValue;
        private PreFeachHandler preFeachHandler;
        /// <summary>
        /// Stays TimeSpan.MaxValue until Initialize reads the stored maximum; each volume receives
        /// this value when InitializeVolume runs, so later-created volumes follow
        /// SetGlobalRetention too.
        /// </summary>
        private TimeSpan defaultRetention = TimeSpan.MaxValue;

        /// <summary>
        /// Guards initialization, collector add/remove, disabling, FIFO file selection and
        /// _lastExtractedFifoFileTime; FindNextReuseFile takes fifoLocker first and then this lock
        /// inside PopNextFileInfo, so keep that order when nesting.
        /// </summary>
        private readonly object _locker = new object();

        private readonly NotificationPublisher notificationPublisher = new NotificationPublisher();

        public ILogger Log { private get; set; }

        public IEnumerable<Volume> ActiveVolumes => volumeCollector.VolumesIf(v => v.Enabled);

        public Volume FindVolume(Guid volumeId)
        {
            return volumeCollector.FindVolume(volumeId);
        }

        /// <summary>
        /// True when at least one volume is enabled, counted afresh on every read.
        /// </summary>
        public bool HasAccessibleVolumes
        {
            get
            {
                return volumeCollector.CountIf(vol => vol.Enabled) > 0;
            }
        }

        public VolumeManager()
        {

            Log = TenantLocator.ResolveLog("NVR.Services.Volume");
            this.VolumeCleaner = new VolumeCleaner();

            // Volumes is passed as a method group, so the monitor gets a delegate and reads the
            // collector's current volumes each time it runs instead of a snapshot taken here.
            volumeManagerMonitor = new VolumeManagerMonitor(volumeCollector.Volumes);
        }

        public void Initialize()
        {
            // .Result blocks until the database answers; a null stored retention becomes
            // TimeSpan.MaxValue before any volume is initialized with it.
            defaultRetention = new DBRecording().GetMaxRetention().Result ?? TimeSpan.MaxValue;
            InitializeStorage();
            // Created only after storage is loaded; PreFeach, Register and UnRegister dereference
            // this field, so calling them before Initialize throws NullReferenceException.
            preFeachHandler = new PreFeachHandler(this);
        }

        /// <summary>
        /// read all existing volumes from db
        /// </summary>
        private void InitializeStorage()
        {
            Log.Write(LogLevel.Debug, "InitializeStorage - Start");

            lock (_locker)
            {
                // A second call returns here without touching the database, so the volume list is
                // loaded once; later changes go through CreateVolume and RemoveVolume.
                if (isInitialized)
                {
                    return;
                }
                // systemId must be set before any Volume is built, since each volume and
                // Volume.BuildFullPath use it to locate the volume's storage.
                systemId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId;
                var volumes = new DBRecording().GetAllRecordingVolumes();
                foreach (var rv in volumes)
                {
                    var volume = new Volume(this.systemId, rv.Id, rv.Path, rv.Size, Log);

                    // Subscribing before InitializeVolume lets status changes raised during
                    // initialization reach the collector refresh and the storage notification.
                    volume.InitializingStatusChanged += OnVolumeInitializingStatusChanged;
                    volume.InitializeVolume(defaultRetention);

                    // AddVolume also hooks StateChanged and SizeChanged and triggers the monitor
                    // once per volume, so the monitor runs once per loaded volume plus once more
                    // below.
                    AddVolume(volume);
                }

                ValidateStorageExistance();
                isInitialized = true;
            }
            Log.Write(LogLevel.Debug, "InitializeStorage - Finish");
        }


        /// <summary>
        /// Updates the field first so volumes created afterwards inherit it, pushes it to every
        /// volume including disabled ones, then persists it and waits for the write to finish.
        /// </summary>
        public void SetGlobalRetention(TimeSpan maxRetention)
        {
            defaultRetention = maxRetention;
            foreach (var volume in volumeCollector.Volumes())
            {
                volume.SetGlobalRetention(maxRetention);
            }

            new DBRecording().SetMaxRetention(maxRetention).WaitForFinish();
        }

        /// <summary>
        /// Applies a per-track limit to every volume, since the track's files may sit on any of
        /// them; nothing is written to the database here.
        /// </summary>
        public void SetRetention(string recordingUuid, long trackId, TimeSpan maxRetention)
        {
            foreach (var volume in volumeCollector.Volumes())
            {
                volume.SetRetention(recordingUuid, trackId, maxRetention);
            }

        }

        readonly VolumeManagerMonitor volumeManagerMonitor;

        /// <summary>
        /// Polls every 10 seconds while any volume is disabled, at most 30 times, so it returns
        /// after about five minutes at worst or as soon as all volumes are enabled; the check 30
        /// &gt; 0 runs the first wait and logs Retry[29].
        /// </summary>
        public async Task ValidateStorageVolumesAsync()
        {
            int retry = 30;
            int inactiveVolumeCount = volumeCollector.CountIf(v => !v.Enabled);
            while (inactiveVolumeCount > 0 && retry-- > 0)
            {
                Log.Write(LogLevel.Warning, "VolumeManager - {0} drive(s) still Disabled; Retry[{1}] in {2} sec...", inactiveVolumeCount, retry, 10);

                await Task.Delay(10000);

                inactiveVolumeCount = inactiveVolumeCount = volumeCollector.CountIf(v => !v.Enabled);
            }

            Log.Write(LogLevel.Debug, " ~~ ValidateStorageAsync - Completed: Drives={0}, Disabled={1}",
                volumeCollector.Count(),
                inactiveVolumeCount);

        }

        /// <summary>
        /// Only triggers the monitor; the existence checking itself happens in VolumeManagerMonitor
        /// over the delegate given in the constructor.
        /// </summary>
        private void ValidateStorageExistance()
        {
            volumeManagerMonitor.Trigger();
        }

        //-----------------------------------------------------------------

        private bool AddVolume(Volume volume)
        {
            // When the collector's Add returns false, no events are hooked and false is returned,
            // but the finally block still triggers the monitor and logs the finish line, also when
            // an exception escapes.
            try
            {
                Log.Write(LogLevel.Information, $"VolumeManager - AddVolume {volume.VolumeRoot} start");

                if (!volumeCollector.Add(volume))
                {
                    return false;
                }

                volume.StateChanged += OnVolumeStateChanged;
                volume.SizeChanged += OnVolumeSizeChanged;

                // A volume added while not enabled is asked to validate its state after the
                // handlers are attached, so any StateChanged it raises is handled and counted.
                if (volume != null && !volume.Enabled)
                {
                    volume.ValidateState();
                }

                // Refreshing after validation lets the collector record the state the volume has
                // after ValidateState.
                volumeCollector.RefreshVolume(volume.VolumeId);

                return true;
            }
            finally
            {
                ValidateStorageExistance();
                Log.Write(LogLevel.Information, $"VolumeManager - AddVolume {volume.VolumeRoot} finish");
            }
        }
        //-----------------------------------------------------------------

        public void RemoveVolume(Guid volumeId)
        {
            // Enabled count taken before removal, so VolumeCountNotified is raised only when the
            // removal actually changes it.
            var prevVolumeCount = volumeCollector.CountIf(vol => vol.Enabled);

            // The volume is disposed outside the lock and before Remove is checked; an unknown id
            // makes the ?. skip Dispose.
            volumeCollector.FindVolume(volumeId)?.Dispose();

            lock (_locker)
            {
                // An unknown id only logs a warning and returns, so no database row is removed and
                // no notifications are sent.
                if (!volumeCollector.Remove(volumeId))
                {

                    Log.Write(LogLevel.Warning, "RemoveVolume - Failed to remove Volume[ID={0}]: Not Found", volumeId);
                    return;
                }
                // The database row and the delete notification are handled inside the lock, so a
                // concurrent CreateVolume cannot interleave with them.
                var dbRecording = new DBRecording();
                dbRecording.RemoveRecordingVolume(volumeId);
                notificationPublisher.NotifyDeleteStorage(volumeId);
            }

            int volumeCount = volumeCollector.CountIf(vol => vol.Enabled);
            if (volumeCount != prevVolumeCount && VolumeCountNotified != null)
            {
                VolumeCountNotified(volumeCount);
            }
            ValidateStorageExistance();
            notificationPublisher.NotifyNVRChange();
        }
        //-----------------------------------------------------------------

        public void DisableAllVolumes()
        {
            // Only volumes enabled at the moment of the query are disabled; each Disable can raise
            // StateChanged, which re-enters OnVolumeStateChanged while this lock is held.
            lock (_locker)
            {
                foreach (var volume in volumeCollector.VolumesIf(vol => vol.Enabled))
                {
                    volume.Disable();
                }
            }
        }

        public void DisableVolume(Guid volumeId)
        {
            lock (_locker)
            {

                var volume = volumeCollector.FindVolume(volumeId);
                if (volume == null)
                {
                    Log.Write(LogLevel.Error, "DisableVolume - Volume not found( ID={0})", volumeId);
                    return;
                }

                volume.Disable();
            }
        }

        //-----------------------------------------------------------------

        static void ValidateWantedStorageSize(long sizelimit)
        {
            // Any limit below 20 throws, and 20 itself passes; UpdateVolume and CreateVolume both
            // call this before touching the database.
            if (sizelimit < 20)
                throw new Exception("Storage size is too short");
        }

        public void UpdateVolume(Guid volumeId, long sizelimit)
        {
            ValidateWantedStorageSize(sizelimit);

            var dbRecording = new DBRecording();

            // Existence is checked in the database before the lock is taken, then again in memory
            // inside it, so a database row without a loaded volume still throws.
            if (!dbRecording.RecordingVolumeExists(volumeId))
            {
                throw new Exception($"Volume {volumeId} not found");
            }

            lock (_locker)
            {
                // The scope is completed only after both the database update and the in-memory
                // size change succeed; if either throws, Complete is skipped and database work
                // enlisted in the ambient transaction rolls back. AsyncFlowOption lets that
                // transaction follow awaits inside DBRecording.
                using (var scope = new TransactionScope(TransactionScopeAsyncFlowOption.Enabled))
                {
                    var volume = volumeCollector.FindVolume(volumeId);
                    if (volume == null)
                    {
                        throw new Exception($"UpdateVolume - Volume not found( ID={volumeId})");
                    }

                    dbRecording.UpdateRecordingVolume(volumeId, sizelimit);
                    volume.UpdateVolumeSize(sizelimit);
                    scope.Complete();
                }
            }
        }

        public void CreateVolume(string root, long sizelimit)
        {
            ValidateWantedStorageSize(sizelimit);

            Log.Write(LogLevel.Information, "VolumeManage.CreateVolume: Started");

            // Counted before any change, so the count notification at the end fires only when
            // adding the volume changed the enabled count.
            var prevVolumeCount = volumeCollector.CountIf(vol => vol.Enabled);

            // Set to AddVolume's result, so the monitor, NVR-change and count notifications after
            // the lock run only when a new volume really joined the collector.
            bool doReset = false;
            lock (_locker)
            {
                var dbRecording = new DBRecording();

                Volume volume = null;
                Volume newVol = null;

                // A root already known to the database is reused only if its volume data is not on
                // disk; otherwise the call throws.
                if (dbRecording.RecordingVolumeExists(root))
                {
                    if (Volume.DoesVolumeExist(this.systemId, root))
                    {
                        throw new Exception($"CreateVolume - Volume {root} already exists");
                    }

                    Guid prevVolId;
                    // The database record gets a new id; the old id is dropped from the collector
                    // and a fresh Volume is built under the new id.
                    Guid newVolId = dbRecording.ModifyRecordingVolumeId(root, out prevVolId);

                    Log.Write(LogLevel.Information,
                            $"CreateVolume[{root}] - ID is Modified: {prevVolId} -> {newVolId}");

                    volumeCollector.Remove(prevVolId);

                    volume = newVol = new Volume(systemId, newVolId, root, sizelimit, Log);
                    volume.InitializingStatusChanged += OnVolumeInitializingStatusChanged;

                }
                else
                {
                    // For a new root the database row is created first; if the collector already
                    // holds a volume with the returned id, that volume is kept and only its size
                    // is updated below.
                    var volumeId = dbRecording.AddRecordingVolume(root, sizelimit);

                    volume = volumeCollector.FindVolume(volumeId);
                    if (volume == null)
                    {
                        long volSize = 0;


                        Guid volRootId;
                        long volXmlSize;
                        // Size for the new Volume comes from the volume XML when it reads as
                        // valid, else from the requested limit; UpdateVolumeSize below then
                        // applies sizelimit in every case.
                        bool volXmlValid = Volume.ReadVolumeXml(Volume.BuildFullPath(systemId, root), out volRootId, out volXmlSize);
                        if (volXmlValid)
                        {
                            volSize = volXmlSize;
                        }
                        else
                        {
                            volSize = sizelimit;
                        }

                        volume = newVol = new Volume(systemId, volumeId, root, volSize, Log);
                        volume.InitializingStatusChanged += OnVolumeInitializingStatusChanged;
                    }
                }

                volume.UpdateVolumeSize(sizelimit);

                // Only a freshly built volume is initialized with the current default retention
                // and added; a reused collector volume is left as it was apart from its size.
                if (newVol != null)
                {
                    newVol.InitializeVolume(defaultRetention);
                    doReset = this.AddVolume(newVol);
                }
            }

            Log.Write(LogLevel.Information, $"VolumeManage.CreateVolume: isVolumeAdded:{doReset}");

            // Notifications are sent outside _locker, after the new volume is visible in the
            // collector.
            if (doReset)
            {
                this.ValidateStorageExistance();
                notificationPublisher.NotifyNVRChange();
                int volumeCount = volumeCollector.CountIf(vol => vol.Enabled);
                if (VolumeCountNotified != null && volumeCount != prevVolumeCount)
                {
                    VolumeCountNotified(volumeCount);
                }
            }

            Log.Write(LogLevel.Information, "VolumeManage.CreateVolume: Finish");

        }

        /// <summary>
        /// Refreshes the collector entry and publishes the initializing flag with the volume's id
        /// and root on each transition, both ways.
        /// </summary>
        void OnVolumeInitializingStatusChanged(Volume volume, bool isInitializing)
        {
            Log.Write(LogLevel.Information, "OnVolumeInitializingStatusChanged[{0}]: Status={1}", volume.VolumeRoot, isInitializing ? "Initializing" : "Initialized");

            volumeCollector.RefreshVolume(volume.VolumeId);

            notificationPublisher.NotifyStorageInitializingStatus(isInitializing, volume.VolumeId, volume.VolumeRoot);
        }


        /// <summary>
        /// VolumeCountNotified fires on every state change, even when the enabled count is
        /// unchanged, so listeners must tolerate repeats.
        /// </summary>
        void OnVolumeStateChanged(Volume volume)
        {
            var volumeEnabledCount = volumeCollector.CountIf(vol => vol.Enabled);
            Log.Write(LogLevel.Information, "VolumeManager - OnVolumeStateChanged: EnabledVolumeCount={0}", volumeEnabledCount);
            VolumeCountNotified?.Invoke(volumeEnabledCount);

            // Storage-failure events are published only for initialized volumes: a disabled one
            // sets the event and an enabled one clears it, so changes during initialization do not
            // raise failures.
            if (volume.Initialized)
            {
                var eventState = volume.Enabled ? EventState.Clear : EventState.Set;
                notificationPublisher.NotifyStorageFailureChange(eventState, volume.VolumeId, volume.VolumeRoot);

                ValidateStorageExistance();
            }
            volumeCollector.RefreshVolume(volume.VolumeId);
            Log.Write(LogLevel.Information, "VolumeManager - OnVolumeStateChanged: Finish");
        }

        /// <summary>
        /// A size change only refreshes the collector entry and tells listeners the NVR
        /// configuration changed.
        /// </summary>
        void OnVolumeSizeChanged(Volume volume)
        {
            volumeCollector.RefreshVolume(volume.VolumeId);
            notificationPublisher.NotifyNVRChange();
        }

        //-------------------------------------------------------------------------------
        public IEnumerable<RecordingVolumeData> GetRecordingVolumes()
        {
            // Lists every fixed, ready NTFS drive that already holds a volume or has room for one,
            // plus collector volumes whose drive is missing, with all sizes converted to
            // gigabytes.
            var dbRecordingVols = volumeCollector.Volumes();

            // Both settings are in GiB and are converted to bytes: the defaults 25 and 50 give
            // 26,843,545,600 and 53,687,091,200 bytes. The long literals keep the multiplication
            // from overflowing int.
            long scratchSize = JALNOBEX.Configurations.Configuration.Get<int>("Configuration/NVR/Storage/MinStorageSize", 25) * 1024L * 1024L * 1024L;
            long reducedScratchSize = JALNOBEX.Configurations.Configuration.Get<int>("Configuration/NVR/Storage/MinFreeSize", 50) * 1024L * 1024L * 1024L;

            var recordingVolumes = new List<RecordingVolumeData>();
            var systemDrives = Directory.GetLogicalDrives();

            foreach (string drive in systemDrives)
            {
                try
                {
                    var di = new DriveInfo(drive);

                    if (di.DriveType == DriveType.CDRom)
                        continue;

                    // Drives that are not ready or not NTFS are skipped before DriveFormat is used
                    // for anything else.
                    if (!(di.IsReady && di.DriveFormat.ToUpper() == "NTFS"))
                    {
                        continue;
                    }


                    string volumeRoot = PathBuilder.BuildRoot(drive);

                    var volume = dbRecordingVols.FirstOrDefault(v => v.VolumeRoot == volumeRoot);

                    Guid? volId = volume?.VolumeId;

                    bool isDbVolume = volume != null;

                    Guid volRootId;
                    long volXmlSize;

                    // A valid volume XML on the drive marks it as holding recording storage; its
                    // size is stored in GiB, so 100 becomes 107,374,182,400 allocated bytes.
                    bool isXmlVol = Volume.ReadVolumeXml(Volume.BuildFullPath(this.systemId, volumeRoot), out volRootId, out volXmlSize);

                    long allocatedSize = isXmlVol ? volXmlSize * 1024L * 1024L * 1024L : 0;

                    // MissingStorageData means the collector knows this root but its volume XML
                    // could not be read as valid.
                    var status = isDbVolume && !isXmlVol ? RecordingStorageStatus.MissingStorageData : RecordingStorageStatus.Ok;

                    // Space held back for the operating system: 5 GiB by default, or 64 GiB (2 ×
                    // 32) for a drive whose name contains "c" after lower-casing.
                    var osSpace = 5 * 1024 * 1024 * 1024L;

                    if (di.Name.ToLower().Contains("c"))
                    {
                        osSpace = 2 * 32 * 1024 * 1024 * 1024L;
                    }

                    // Adds 5 GiB for every 1024 file-size units of drive capacity, with integer
                    // division; if TotalSize / FileSizeInBytes is 2048, then 5 × 2048 / 1024 = 10
                    // GiB is added, and below 205 units nothing is added.
                    var fragSize = (5 * (di.TotalSize / FilesUtils.FileSizeInBytes) / 1024) * 1024 * 1024 * 1024L;
                    osSpace += fragSize;

                    // Free space less the larger of MinFreeSize and the OS reserve, never below
                    // zero; 500 GiB free with a 5 GiB reserve and the 50 GiB default gives 450
                    // GiB.
                    var totalFreeSize = di.TotalFreeSpace - Math.Max(reducedScratchSize, osSpace);
                    if (totalFreeSize < 0)
                        totalFreeSize = 0;

                    //add a new drive
                    if (isDbVolume || isXmlVol || (totalFreeSize + allocatedSize) > scratchSize)
                    {
                        // When allocated plus free space would exceed the drive's capacity, free
                        // space is reported as zero; only drives that hold a collector volume log
                        // the warning.
                        if (totalFreeSize < 0 || (allocatedSize + totalFreeSize) > di.TotalSize)
                        {
                            if (isDbVolume)
                                Log.Write(LogLevel.Warning, $"VolumeManager - GetRecordingVolumes, {drive} missing free storage {FilesUtils.BytesToGiga(-totalFreeSize)} bytes");
                            totalFreeSize = 0;
                        }

                        // TotalSize is reported net of the OS reserve; UsedSize and Faults are
                        // always 0 in this listing.
                        var rv = new RecordingVolumeData
                        {
                            VolumeId = volId,
                            Type = di.DriveType,
                            AllocatedSize = FilesUtils.BytesToGiga(allocatedSize),
                            Allocated = isDbVolume,
                            Status = status,
                            Root = volumeRoot,
                            TotalSize = FilesUtils.BytesToGiga(di.TotalSize - osSpace),
                            TotalFreeSize = FilesUtils.BytesToGiga(totalFreeSize),
                            UsedSize = 0,
                            Faults = 0
                        };

                        recordingVolumes.Add(rv);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one drive is logged and only that drive is left out; the
                    // remaining drives are still examined.
                    Log.Write(LogLevel.Warning, $"VolumeManager - GetRecordingVolumes, Error {ex}");
                }
            }

            // Any collector volume whose drive did not produce an entry above is still listed, as
            // MissingVolume with zero sizes, so allocated storage never silently disappears from
            // the list.
            foreach (var volume in dbRecordingVols)
            {
                var volMount = PathBuilder.GetDrive(volume.VolumeRoot);
                if (!recordingVolumes.Exists((rv) => PathBuilder.GetDrive(rv.Root) == volMount))
                {
                    var rv = new RecordingVolumeData
                    {
                        VolumeId = volume.VolumeId,
                        Type = DriveType.Unknown,
                        AllocatedSize = 0,
                        Status = RecordingStorageStatus.MissingVolume,
                        Allocated = true,
                        Root = volume.VolumeRoot,
                        TotalSize = 0,
                        TotalFreeSize = 0,
                        UsedSize = 0,
                        Faults = 0
                    };
                    recordingVolumes.Add(rv);
                }
            }

            // The C drive is hidden only when other entries exist and it holds no allocated
            // volume; a list containing only C keeps it.
            if (recordingVolumes.Count > 1)
            {
                var driveC = PathBuilder.GetDrive("c");
                var volC = recordingVolumes.FirstOrDefault((rv) => PathBuilder.GetDrive(rv.Root) == driveC);
                if (volC != null && !volC.Allocated)
                {
                    recordingVolumes.Remove(volC);
                }
            }
            return recordingVolumes;
        }

        //-------------------------------------------------------------------------------

        public IReadOnlyCollection<Guid> GetRecordingsSourceIds()
        {
            // Filters only on a loaded repository, so disabled volumes that still have one
            // contribute; Distinct removes ids found on more than one volume.
            var activeVolumes = volumeCollector.VolumesIf(v => v.fileRepository != null);
            return activeVolumes
                .SelectMany(volume => volume.fileRepository.GetRecordingsSourceIds(), (volume, srcId) => srcId)
                .Distinct().ToList();
        }


        public IReadOnlyCollection<Guid> GetRecordingIds()
        {
            var activeVolumes= volumeCollector.VolumesIf(v => v.fileRepository != null);
            return activeVolumes.SelectMany(volume => volume.fileRepository.GetRecordingIds(), (volume, recId) => recId)
                .Distinct().ToList();          
        }

        /// <summary>
        /// The query is deferred: repositories are asked only when the caller enumerates, and again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<Guid> GetRecordingIdsBySources(IReadOnlyCollection<string> sourceUuids)
        {
            var activeVolumes = volumeCollector.VolumesIf(v => v.fileRepository != null);
            return activeVolumes
                .SelectMany(volume => volume.fileRepository.GetRecordingIdsBySources(sourceUuids), (volume, recId) => recId)
                .Distinct();
        }        

        public IEnumerable<string> GetRecordingTrackPaths(Guid recId)
        {
            var activeVolumes = volumeCollector.VolumesIf(v => v.fileRepository != null);
            // Paths are concatenated across volumes without de-duplication, one entry for each
            // path a repository reports.
            return activeVolumes.SelectMany(volume => volume.fileRepository.GetRecordingTrackPaths(recId),(volume, path) => path);
        }

        public bool HasLocalRecording(string sourceId)
        {
            // Unlike the id listings, this check considers only enabled volumes.
            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);
            return activeVolumes.Any(v => v.fileRepository.HasLocalRecording(sourceId));
        }

        public TrackRecordingSummary GetTrackRecordingSummary(string recordingUuid, long trackId)
        {
            // Summaries from several volumes merge into the first non-null one found, which is
            // widened in place: 10:00–11:00 and 10:30–12:00 give 10:00–12:00. The result is null
            // when no volume knows the track.
            TrackRecordingSummary result = null;
            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);
            foreach (var volume in activeVolumes)
            {
                var volumeResult = volume.fileRepository.GetTrackRecordingSummary(recordingUuid, trackId);
                if (volumeResult != null)
                {
                    if (result == null)
                    {
                        result = volumeResult;
                    }
                    else
                    {
                        result.StartTime = result.StartTime.Min(volumeResult.StartTime);
                        result.EndTime = result.EndTime.Max(volumeResult.EndTime);
                    }
                }
            }
            return result;
        }

        public IEnumerable<TrackRecordingSummary> GetTrackRecordingSummariesBySource(string sourceId)
        {
            var volumeTracks = new Dictionary<string, TrackRecordingSummary>();

            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);
            foreach (var volume in activeVolumes)
            {
                var trackSummaries = volume.fileRepository.GetSourceTracksRecordingSummaries(sourceId);
                if (trackSummaries == null)
                    continue;

                trackSummaries.ForEach(
                    ti =>
                    {
                        // Recording UUID and track id form the key, so one track split across
                        // volumes yields a single widened summary.
                        var key = $"{ti.RecordingUuid}_{ti.TrackId}";

                        TrackRecordingSummary existing;
                        if (volumeTracks.TryGetValue(key, out existing))
                        {
                            existing.StartTime = existing.StartTime.Min(ti.StartTime);
                            existing.EndTime = existing.EndTime.Max(ti.EndTime);
                        }
                        else
                        {
                            volumeTracks.Add(key, ti);
                        }
                    }
                );
            }
            // Merged summaries are returned ordered by earliest start time.
            return volumeTracks.Values.OrderBy(t=>t.StartTime);
        }

        public IEnumerable<TrackRecordingSummary> GetTracksRecordingSummaries()
        {
            var volumeTracks = new Dictionary<string, TrackRecordingSummary>();

            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);
            foreach (var volume in activeVolumes)
            {
                var trackSummaries = volume.fileRepository.GetTracksRecordingSummaries();
                if (trackSummaries == null)
                    continue;

                trackSummaries.ForEach(
                    ti =>
                    {
                        // Same merge as GetTrackRecordingSummariesBySource, applied to all tracks
                        // on each enabled volume.
                        var key = $"{ti.RecordingUuid}_{ti.TrackId}";

                        TrackRecordingSummary existing;
                        if (volumeTracks.TryGetValue(key, out existing))
                        {
                            existing.StartTime = existing.StartTime.Min(ti.StartTime);
                            existing.EndTime = existing.EndTime.Max(ti.EndTime);
                        }
                        else
                        {
                            volumeTracks.Add(key, ti);
                        }
                    }
                );
            }
            return volumeTracks.Values.OrderBy(t => t.StartTime);
        }

        public long? GetTrackByRecording(string recordingUuid)
        {
            string root;
            return GetTrackByRecording(recordingUuid, out root);
        }

        /// <summary>
        /// Finds the first track directory for the recording by scanning each enabled volume's
        /// StoragePath for names matching "*.{uuid}.*" and parsing the last dot-separated part, so
        /// "x.abc.7" gives 7. The out root holds the last directory examined, or "" when none
        /// matched.
        /// </summary>
        private long? GetTrackByRecording(string recordingUuid, out string root)
        {
            root = "";

            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled);
            foreach (var volume in activeVolumes)
            {
                var filterPath = $"*.{recordingUuid}.*";
                // Directory.GetDirectories throws when StoragePath does not exist, and that
                // exception leaves this method.
                var paths = Directory.GetDirectories(volume.StoragePath, filterPath);
                foreach (var path in paths)
                {
                    root = path;
                    var parsed = path.Split('.');
                    long clength = parsed.Count();

                    long trackId;
                    var isTrackId = long.TryParse(parsed[clength - 1], out trackId);

                    if (isTrackId == true)
                        return trackId;
                }
            }
            return null;
        }

        public TrackInfo GetTrackInfo(string recordingUuid)
        {
            string root;
            var track = GetTrackByRecording(recordingUuid, out root);
            if (track != null)
            {
                // Reads track info from the directory that yielded the track id, not from any
                // other directory of that recording.
                return TrackInfo.GetTrackInfo(root);
            }

            return null;
        }


        string[] GetTrackPaths(string recordingUuid, long trackId)
        {
            var pathList = new List<string>();
            // The filter fixes the suffix to ".{uuid}.{trackId}", so only directories of this
            // exact track on enabled volumes match.
            var pathFilter = $"*.{recordingUuid}.{trackId}";

            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled);
            foreach (var volume in activeVolumes)
            {
                var paths = Directory.GetDirectories(volume.StoragePath, pathFilter);
                if (paths.Any())
                {
                    pathList.AddRange(paths);
                }
            }
            return pathList.ToArray();
        }

        /// <summary>
        /// Returns the info from the first matching directory that yields any; null when none do.
        /// </summary>
        public TrackInfo GetTrackInfo(string recordingUuid, long trackId)
        {
            var trackPaths = GetTrackPaths(recordingUuid, trackId);
            foreach (var path in trackPaths)
            {
                var results = TrackInfo.GetTrackInfo(path);
                if (results != null)
                    return results;
            }
            return null;
        }

        public DateTime GetTrackRetentionMinTime(string recordingUuid, long trackId)
        {
            // The first enabled volume whose repository has a handler for the track decides the
            // result; later volumes are not consulted.
            var trackHandler = volumeCollector.VolumesIf(v=>v.Enabled && v.fileRepository != null)
                .Select(v => new { v, handler = v.fileRepository.FindFileHandler(recordingUuid, trackId) })
                .Where(a => a.handler != null)
                .Select(a => a.handler)
                .FirstOrDefault();

            // DateTime.MinValue here means no retention bound is known for the track.
            if (trackHandler == null || trackHandler.TrackBestRetention == null)
            {
                return DateTime.MinValue;
            }

            return trackHandler.TrackBestRetention.DetermineMinimumAcceptableTime();
        }

        public IEnumerable<DatePathInfo> GetDatePathInfosByTrack(string recordingUuid, long trackId)
        {
            // An iterator: nothing runs until enumeration, and the volume set is read at that
            // point.
            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);

            foreach (var v in activeVolumes)
            {
                var volumeTrack = v.fileRepository.GetAllDates(recordingUuid, trackId);
                foreach (var vt in volumeTrack)
                {
                    yield return new DatePathInfo { Path = vt.Path, VolumeId = v.VolumeId, Date = vt.Date };
                }
            }
        }
        /// <summary>
        /// Keeps dates whose calendar day falls in [startTime.Date, endTime.Date]. The first date
        /// past endTime ends the whole method, so later volumes are not examined once that happens.
        /// </summary>
        public List<DatePathInfo> GetDatePathInfosByTrackOld(string recordingUuid, long trackId, DateTime startTime, DateTime endTime)
        {
            var volumeTrackPaths = new List<DatePathInfo>();

            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);
            foreach (var v in activeVolumes)
            {
                var volumeTrack = v.fileRepository.GetAllDates(recordingUuid, trackId);
                foreach (var vt in volumeTrack)
                {
                    if (vt.Date.Date > endTime.Date)
                        return volumeTrackPaths;
                    if (vt.Date.Date < startTime.Date)
                        continue;
                    if (vt.Date.Date <= endTime.Date)
                        volumeTrackPaths.Add(new DatePathInfo { Path = vt.Path, VolumeId = v.VolumeId, Date = vt.Date });
                }
            }
            return volumeTrackPaths;
        }

        /// <summary>
        /// Serializes FindNextReuseFile callers, so two recorders cannot take the same file.
        /// </summary>
        private readonly object fifoLocker = new object();
        /// <summary>
        /// Update time to last extract file timestamp
        /// </summary>
        /// <param name="lastExtractedTime"></param>
        /// <returns></returns>
        public bool TryGetLastExtractedFifoTime(out DateTime lastExtractedTime)
        {
            // Reads under _locker because PopNextFileInfo writes the field under the same lock.
            lock (this._locker)
            {
                lastExtractedTime = this._lastExtractedFifoFileTime;
                return this._lastExtractedFifoFileTime != DateTime.MinValue;
            }
        }

        /// <summary>
        /// The collector picks the free volume; false means no volume currently has room for a new
        /// file.
        /// </summary>
        public bool FindFreeVolume(out Volume freeVolume)
        {
            freeVolume = volumeCollector.FindFreeVolume();
            return freeVolume != null;
        }

        //-------------------------------------------------------------

        public bool FindNextReuseFile(out bool isNew, out bool isExpired, out VolumeMediaFile? reusedMediaFile)
        {
            // Priority order: an expired file on any enabled volume, then a new file on a free
            // volume, then the oldest file in FIFO order. isNew and isExpired tell the caller
            // which path was taken; both stay false for an old-file reuse.
            Volume freeVolume = null;
            isNew = false;
            isExpired = false;

            lock (fifoLocker)
            {
                reusedMediaFile = PopNextFile(true);
                if (reusedMediaFile != null)
                {
                    var name = VolumeMediaFile.GetLogShortName(reusedMediaFile.Value.MediaName);
                    Log.Write(LogLevel.Verbose, $"VolumeManager PopNextFile - Expired file {name}");
                    isExpired = true;
                    return true;
                }

                if (this.FindFreeVolume(out freeVolume))
                {
                    reusedMediaFile = freeVolume.CreateNewMediaFile();
                    isNew = true;
                    return true;
                }

                reusedMediaFile = PopNextFile(false);
                if (reusedMediaFile != null)
                {
                    var name = VolumeMediaFile.GetLogShortName(reusedMediaFile.Value.MediaName);

                    Log.Write(LogLevel.Verbose, $"VolumeManager PopNextFile - Old file {name}");
                    return true;
                }

                Log.Write(LogLevel.Warning, "VolumeManager.FindFreeVolumeOrReuseFile - NOT file Found");
                return false;
            }
        }

        /// <summary>
        /// Logs the message with the current enabled-volume count and republishes that count to
        /// VolumeCountNotified listeners.
        /// </summary>
        public void NotifiyVolumeError(string msg)
        {
            var volumeCount = volumeCollector.CountIf(vol => vol.Enabled);

            Log.Write(LogLevel.Error, msg + $" - NOT file Found(VolumeCount={volumeCount})");

            VolumeCountNotified?.Invoke(volumeCount);
        }

        public VolumeMediaFile? PopReservedFile()
        {
            // Takes a reserved file from the first enabled volume that has one, passing the same
            // path as both names so the file is set for deletion.
            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled);
            foreach (var volume in activeVolumes)
            {
                string mediaFile = volume.PopReservedFile();
                if (mediaFile != null)
                {
                    var name = VolumeMediaFile.GetLogTempShortName(mediaFile);
                    Log.Write(LogLevel.Verbose, $"PopReservedFile - Reserved File {name}");
                    return new VolumeMediaFile(volume, mediaFile, mediaFile); // set for deletion
                }
            }
            return null;
        }


        /// <summary>
        /// Each pass pops one descriptor and moves its media to the reserve area; when the reserved
        /// media file does not exist, a fatal line is logged and the loop pops the next candidate.
        /// It returns null only when PopNextFileInfo finds nothing.
        /// </summary>
        public VolumeMediaFile? PopNextFile(bool onlyExpiredFiles)
        {
            VolumeMediaFile? t = null;
            while (true)
            {
                Volume resultVolume;
                RepositoryFileInfo fileInfo;
                if (!this.PopNextFileInfo(onlyExpiredFiles, out fileInfo, out resultVolume))
                    return null;

                // Old-format time-segment files of the popped description are removed before its
                // media is reused.
                Volume.DeleteTimeSegmentFiles_OldFormat(fileInfo.FileName, this.Log);

                var data = PathBuilder.ParseDescriptionFile(resultVolume.VolumeId, fileInfo.FileName);

                //backup the old media and keep a reservation to it unitl it will be deleted

                //save the old file
                string oldMediaFileName = data.MediaFileName;

                //move it to reserve as we do not know if the old file will be compress or not
                data.MediaFileName = resultVolume.CopyToReserve(data.MediaFileName);

                t = new VolumeMediaFile(resultVolume, data.MediaFileName, oldMediaFileName);

                if (File.Exists(data.MediaFileName))
                {
                    break;
                }

                Log.Write(LogLevel.Fatal,
                    $"PopNextFile - TryReuseFile failed media file not found : {data.MediaFileName} , Desc {fileInfo.FileName}");
            }
            return t;
        }
        //-------------------------------------------------------------

        private bool PopNextFileInfo(bool onlyExpiredFiles, out RepositoryFileInfo resultFileInfo,
            out Volume resultVolume)
        {
            // Among the enabled volumes, the first expired file found is taken at once, whatever
            // its age. Otherwise the volume with the oldest next file start wins: starts at 09:00
            // and 08:00 select the 08:00 volume.
            resultFileInfo = null;
            lock (_locker)
            {
                resultVolume = null;
                TrackFileHandler resultTrackHandler = null;
                var oldestRecordTime = DateTime.MaxValue;

                var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled);
                foreach (var volume in activeVolumes)
                {
                    // Each volume chooses its own FIFO track handler for the mode, and that same
                    // handler is used for the peek and the pop, so the popped file is the one
                    // peeked.
                    var trackHandler = volume.FindFifoTrackHandler(onlyExpiredFiles);
                    DateTime fileStartTime;
                    bool isExpired;
                    bool hasFile = volume.PeekNextFifoFileData(trackHandler, out fileStartTime, out isExpired);
                    if (hasFile)
                    {
                        if (isExpired)
                        {
                            resultFileInfo = volume.PopNextFifoFile(trackHandler);
                            resultVolume = volume;
                            return true;
                        }

                        if (fileStartTime < oldestRecordTime)
                        {
                            oldestRecordTime = fileStartTime;
                            resultVolume = volume;
                            resultTrackHandler = trackHandler;
                        }
                    }
                }

                // In expired-only mode no non-expired file is taken, so the method returns false
                // and FindNextReuseFile falls back to a free volume.
                if (resultVolume != null && !onlyExpiredFiles)
                {
                    var nextFifo = resultVolume.PopNextFifoFile(resultTrackHandler);

                    if ((nextFifo != null) && !onlyExpiredFiles)
                    {
                        // Only FIFO takes update the last extracted time; expired takes above
                        // leave it unchanged.
                        this._lastExtractedFifoFileTime = nextFifo.StartTime;
                        resultFileInfo = nextFifo;
                    }
                }
            }

            // Logged only for the FIFO mode, since an empty expired-only search is the normal
            // first step of FindNextReuseFile.
            if (resultFileInfo == null && !onlyExpiredFiles)
            {
                Log.Write(LogLevel.Error, "GetNextFifoFile - NO File found");
            }

            return (resultFileInfo != null);
        }


        public void PreFeach()
        {
            this.preFeachHandler.PreFeach();
        }

        public void Register(long trackId)
        {
            this.preFeachHandler.Register(trackId);
        }

        public void UnRegister(long trackId)
        {
            this.preFeachHandler.Unregister(trackId);
        }

        /// <summary>
        /// The volume lookup runs under the lock, and the push into its repository runs outside it.
        /// An unknown volume id is logged only when the collector is not empty.
        /// </summary>
        public void PushBackFile(FileDescriptor fileDescriptor)
        {
            Volume volume = null;
            lock (this._locker)
            {
                volume = volumeCollector.FindVolume(fileDescriptor.VolumeId);
                if (volume == null && volumeCollector.Count() > 0)
                {
                    this.Log.Write(LogLevel.Warning, $"VolumeManager: PushBackFile: file {fileDescriptor.ShortFileName} has invalid volume id");
                }
            }

            volume?.fileRepository.PushBackFile(fileDescriptor);

            // NewFileAppeared is raised even when no volume matched and the file was not pushed
            // back.
            this.NewFileAppeared?.Invoke(fileDescriptor);
        }



        public void EnqueueReserve(FileDescriptor fileDescriptor)
        {
            Volume volume = null;
            lock (this._locker)
            {
                volume = volumeCollector.FindVolume(fileDescriptor.VolumeId);
                if (volume == null)
                {
                    // Without a matching volume the file is only logged and is not queued for
                    // reservation.
                    this.Log.Write(LogLevel.Error, $"VolumeManager: EnqueueReserve: file {fileDescriptor.ShortFileName} has invalid volume id");
                }
            }
            volume?.EnqueueReserve(fileDescriptor.MediaFileName);
        }



        public DateTime GetOldestTime()
        {

            // DefaultIfEmpty turns "no volumes" into default(DateTime), which equals
            // DateTime.MinValue and is mapped to MaxValue; a repository returning MinValue
            // therefore also yields MaxValue.
            var latest = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null)
                .Select(v => v.fileRepository.GetOldestTime()).DefaultIfEmpty().Min();
            if (latest == default(DateTime))
                return DateTime.MaxValue;
            return latest;
        }

        public DateTime GetOldestTime(string recordingUuid, long trackId)
        {
            // MinValue results are filtered out first, so MaxValue is returned only when no
            // enabled volume has data for the track.
            var latest = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null).Select((v) => v.fileRepository.GetOldestTime(recordingUuid, trackId)).Where(t => t != DateTime.MinValue).DefaultIfEmpty().Min();
            if (latest == default(DateTime))
                return DateTime.MaxValue;
            return latest;
        }

        public DateTime GetOldestTime(string volumePath, string recordingUuid, long trackId)
        {

            lock (_locker)
            {
                var volume = volumeCollector.FindVolume(volumePath);
                if (volume == null)
                    return DateTime.MaxValue;


                // A repository result of MinValue is mapped to MaxValue, the same "no data" value
                // the other overloads return.
                var result = volume.fileRepository.GetOldestTime(recordingUuid, trackId);

                return result == DateTime.MinValue ? DateTime.MaxValue : result;
            }
        }


        public void RemoveEmptyFolders()
        {
            this.VolumeCleaner.RemoveAllEmptyFolders(this.ActiveVolumes);
        }

        public void ReserveAbandonedFiles()
        {
            // Passes the whole manager so the cleaner can reach volumes and reservation methods
            // through it.
            VolumeCleaner.ReserveAbandonedFiles(this);
        }

        public object DumpStatus()
        {
            var data = new List<object>();

            // Includes disabled volumes; oldest is null for a volume without a repository.
            foreach (var volume in volumeCollector.Volumes())
            {
                data.Add(new { volume.VolumeId, volume.VolumeRoot, volume.StoragePath, volume.Initialized,
                               volume.Enabled , volume.IsFull, Reserver = volume.ReservedFileCount() ,
                               oldest = volume.fileRepository?.GetOldestTime() });
            }
            return data.ToArray();
        }


        #region timeSegments
        public IEnumerable<TimeSegment> GetRecordedTimeSegments(string sourceId, DateTime minTime, DateTime maxTime)
        {
            // Volumes whose GetTimeSegments call throws are logged and left out; only exceptions
            // raised by that call itself are caught here. The per-volume sequences are then merged
            // by TimeSegmentsEnumerablesEnumerable.
            var activeVolumes = volumeCollector.VolumesIf(v => v.Enabled && v.fileRepository != null);

            List<IEnumerable<TimeSegment>> segmentsPerVolume = new List<IEnumerable<TimeSegment>>();
            foreach (var volume in activeVolumes)
            {
                try
                {
                    segmentsPerVolume.Add(volume.fileRepository.GetTimeSegments(sourceId, minTime, maxTime));
                }
                catch (Exception ex)
                {
                    Log.Error($"VolumeManager - Error getting media source's time segments from recording volume {volume.VolumeRoot}.  '{ex.Message}'");
                    Log.Verbose($"Source: {sourceId}  Storage: {volume.StoragePath}");
                }
            }
            return new TimeSegmentsEnumerablesEnumerable(segmentsPerVolume);
        }
        #endregion timeSegments
    }
}
