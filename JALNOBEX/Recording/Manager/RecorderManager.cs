/*
 * Coordinates recording by keeping one ActiveRecordingSettings entry per recording id in a
 * concurrent dictionary, with a lock object per id. For each entry it starts, replaces or aborts a
 * RecordingTask. Whether a task runs depends on two sets of suspend-reason flags, one global and
 * one per recording. A task is begun only when both are NONE and a Recording has been saved for
 * that id. Monitors wired up in InitializeRecording raise suspend and resume events that set and
 * clear these flags. Schedule calls store schedules and build rules with recording on and off
 * actions. InitializeRecording has to run before the volume, monitor and perf-counter members are
 * used, and ShutdownRecording ends the whole thing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.Rules;
using System.Linq;
using JALNOBEX.Recording.Manager.RecordingMonitors;
using System.Collections.Concurrent;
using JALNOBEX.Utilities;
using JALNOBEX.Common.Collections;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.NVR.Common;
using Rule = JALNOBEX.Rules.Rule;
using RecordingPlan = JALNOBEX.NVR.Types.RecordingPlan;
using JALNOBEX.NVR.Rules.Common.Actions;
using JALNOBEX.Rules.Conditions;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Trace;

namespace JALNOBEX.Recording.Manager
{
    public class RecorderManager
    {
        /// <summary>
        /// Per-recording state kept in activeRecordings: the saved Recording (null means stopped),
        /// this recording's suspend flags, the running task if there is one, and the last event
        /// state to hand to new tasks.
        /// </summary>
        private class ActiveRecordingSettings
        {
            public NVR.Types.Recording Recording;
            /// <summary>
            /// Flags are added with | and removed with &amp;~; NONE means this recording has no
            /// reason of its own to stay stopped.
            /// </summary>
            public SuspendReason Reason;
            public RecordingTask RecTask;
            /// <summary>
            /// Kept here so that a task created later by BeginRecording starts with the latest
            /// event state, not only a task that is already running.
            /// </summary>
            public bool EventState;
            private long flowNumber;

            /// <summary>
            /// Holds entries written by AbortRecording, BeginRecording, SaveSettings and
            /// SetRecordingEventState, and returns them through DumpStatus for diagnostics.
            /// </summary>
            private HistoryDump historyDump = new HistoryDump(10);

            public ActiveRecordingSettings()
            {
                // A flow is started when the entry is created, so that BeginRecording can later
                // put its thread back into this same flow through SetFlow.
                this.flowNumber = FlowContext.StartFlow();
            }

            public void SetFlow()
            {
                FlowContext.SetFlow(flowNumber);
            }

            public void UpdateHistoryDump(object dump)
            {
                this.historyDump.UpdateHistoryDump(dump);
            }

            public object[] DumpStatus()
            {
                return this.historyDump.Dump();
            }
        }
        
        /// <summary>
        /// Entries are added by InitializeRecordingSettings and UpdateRecordingSettings and removed
        /// only by RemoveRecording; most members throw KeyNotFoundException when an id is missing
        /// here.
        /// </summary>
        readonly ConcurrentDictionary<Guid, ActiveRecordingSettings> activeRecordings = new ConcurrentDictionary<Guid, ActiveRecordingSettings>();
        /// <summary>
        /// Supplies one lock object per recording id, and every read-modify-write of an entry takes
        /// it. C# lock is reentrant on the same thread, so AbortRecording can lock again while
        /// BeginRecording or RemoveRecording already hold the lock.
        /// </summary>
        private readonly ValueRecycler<Guid, object> activeRecordingsLockers = new ValueRecycler<Guid, object>(() => new object(), 10u);
        readonly RecordingNotificationPublisher recordingNotificationPublisher = new RecordingNotificationPublisher();

        /// <summary>
        /// While any flag is set here, TryNotifyResume begins nothing for any recording. The flags
        /// are set and cleared only by the all-recordings handlers.
        /// </summary>
        private volatile SuspendReason globalReason = SuspendReason.NONE;

        private ILogger log;
        private IActionFactory actionFactory;
        private BaseRecordingMonitor recordingRetryMonitor;
        private BaseRecordingMonitor recordingTrackUpdateMonitor;
        private BaseRecordingMonitor recordingErrorMonitor;
        private BaseRecordingMonitor recordingVolumeMonitor;
        private BaseRecordingMonitor recordingDeviceStateMonitor;
        private VolumeManager volumeManager;
        private NVRPerfCounters perfCounter;
        private NotificationPublisher notificationPublisher;
        private UpTimeManager upTimeManager;

        /// <summary>
        /// Set by ShutdownRecording so that later UpdateRecordingSettings calls are ignored instead
        /// of starting new tasks.
        /// </summary>
        private bool inShutdown = false;

        public RecorderManager()
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            // The buffer pool is resolved here; ShutdownRecording resolves it again and disposes
            // it.
            BufferPool.Resolve();            
            upTimeManager = new UpTimeManager();
            // A true result from Start is only logged, as a backward time jump.
            if (upTimeManager.Start())
                log.Write(LogLevel.WARN, "ConfigurationMgrEngine - Time Jumped Backward");
        }

        /// <summary>
        /// Builds a diagnostic snapshot: the global reason first, then one anonymous object per
        /// active recording with task host, reasons, mode, event state, alarm settings and history.
        /// A missing task or missing settings shows as null through the ?. operators.
        /// </summary>
        public object DumpStatus()
        {
            List<object> list = new List<object>();
            list.Add(new { GlobalReason = this.globalReason });
            foreach (var item in activeRecordings)
            {
                list.Add(new
                {
                    RecordingUUD = item.Key,
                    DeviceHost = item.Value.RecTask?.DeviceHost,
                    Reason = item.Value.Reason,
                    Mode = item.Value.Recording?.Mode,
                    EventState= item.Value.EventState,
                    PreAlarm = item.Value.Recording?.PreAlarm,
                    PostAlarm = item.Value.Recording?.PostAlarm,
                    Dump=item.Value.DumpStatus()
                });
            }

            return list.ToArray();
        }

        /// <summary>
        /// Loads all recordings, schedules, video sources and audio sources once. For each source
        /// it then publishes a maintenance notification with EventState.Clear when the source has
        /// no recording, or no schedule with at least one plan for that recording.
        /// </summary>
        public async Task NotifyRecordingSettings()
        {
            var dbVidSource = new DBVideoSource();
            var dbAudSource = new DBAudioSource();
            var dbRecordingSchedule = new DBRecordingSchedule();
            var dbRec = new DBRecording();

            var allRec = dbRec.GetAllRecordings();
            var allRecordingSchedules = await dbRecordingSchedule.GetAllRecordingSchedules();
            var videoSources = dbVidSource.GetVideoSources();
            var audioSources = dbAudSource.GetAudioSources(Guid.Empty);

            foreach (var video in videoSources)
            {
                var rec = allRec.FirstOrDefault(s => s.SourceId == video.Id);
                // Only the first recording per source is checked. For example, a video source
                // whose recording's only schedule has an empty Plans array still gets the
                // notification.
                if (rec == null || !allRecordingSchedules.Any(s => s.RecordingId == rec.Id && s.Plans.Any()))
                {
                    notificationPublisher.NotifyMaintenanceNoRecordingSettings(SourceType.VideoSource, video.Id, EventState.Clear);
                }
            }

            foreach (var audio in audioSources)
            {
                var rec = allRec.FirstOrDefault(s => s.SourceId == audio.Id);
                if (rec == null || !allRecordingSchedules.Any(s => s.RecordingId == rec.Id && s.Plans.Any()))
                {
                    notificationPublisher.NotifyMaintenanceNoRecordingSettings(SourceType.AudioSource, audio.Id, EventState.Clear);
                }
            }
        }

        /// <summary>
        /// The publisher, perf counters and volume manager are set up before recordings are loaded,
        /// because InitializeRecordingSettings, the tasks and the monitors use them.
        /// </summary>
        public async void InitializeRecording(IActionFactory actionFactory)
        {
            this.notificationPublisher = new NotificationPublisher();

            // The no-recording-settings check is skipped when the server type is the gateway type.
            if (DBSystemInfo.GetServerType() != JALNOBEX.Common.Types.Discovery.DiscoveryDeviceType.ValnebexNetGateway)
                await NotifyRecordingSettings();

            this.actionFactory = actionFactory;

            var nvrPerfCounters = TenantLocator.Resolve<PerfCountersNvr>();
            // Both counters reach every RecordingTask through perfCounter and are disposed in
            // ShutdownRecording.
            perfCounter.reusePerfCounter = new PerfCounterInstance(nvrPerfCounters, "FilesReuse", "Total");
            perfCounter.allocPerfCounter = new PerfCounterInstance(nvrPerfCounters, "FilesNew", "Total");

            volumeManager = TenantLocator.Resolve<VolumeManager>();
            volumeManager.Log = log;
            volumeManager.Initialize();

            // Obsolete-file cleanup runs on the thread pool and is not awaited, so it can overlap
            // with the rest of initialization.
            Task.Run(() =>
            {
                OldStaffRemover remover = new OldStaffRemover(log);
                remover.CleanObsoleteFiles();
            });

            // Sets the global NOSTORAGE reason and registers enabled recordings as OFFLINE, so
            // nothing records until monitors clear both reasons.
            InitializeRecordingSettings();

            // The volume monitor is created here, but it is only wired up after the storage
            // validation below.
            recordingErrorMonitor = new RecordingErrorMonitor();
            recordingDeviceStateMonitor = new RecordingDeviceStateMonitor();
            recordingVolumeMonitor = new RecordingVolumeMonitor(volumeManager);
            recordingTrackUpdateMonitor = new RecordingTrackUpdateMonitor();
            recordingRetryMonitor = new RecordingRetryMonitor();

            // InitMonitor subscribes the handlers before calling Initialize, so events raised
            // during Initialize already reach this manager.
            InitMonitor(recordingTrackUpdateMonitor);
            InitMonitor(recordingErrorMonitor);
            InitMonitor(recordingDeviceStateMonitor);
            InitMonitor(recordingRetryMonitor);

            //Perform Recording Volume validations when initializing
            await volumeManager.ValidateStorageVolumesAsync();

            //Start Recording volume monitor after validation test
            InitMonitor(recordingVolumeMonitor);

            log.Write(LogLevel.INFO, "RecorderManager: Recording Initialized.");
        }

        /// <summary>
        /// The order matters. First inShutdown blocks new settings, then shutdown completions are
        /// attached to the running tasks, then the global Shutdown suspend aborts every task. Only
        /// after the pool and counters are disposed does it block until every collected completion
        /// task has finished.
        /// </summary>
        public void ShutdownRecording()
        {
            inShutdown = true;

            var tasksComplitions = this.BeginShutdown();
            this.SuspendAllRecordingsHandler(SuspendReason.Shutdown);

            BufferPool.Resolve().Dispose();

            perfCounter.allocPerfCounter.Dispose();
            perfCounter.reusePerfCounter.Dispose();

            Task.WaitAll(tasksComplitions);
        }

        /// <summary>
        /// Under each recording's lock, gives its running task a TaskCompletionSource and collects
        /// the matching Task. Recordings without a task add nothing, so with no running tasks the
        /// array is empty and WaitAll returns at once.
        /// </summary>
        private Task[] BeginShutdown()
        {
            var recordingIds = activeRecordings.Keys.ToArray();
            List<Task> taskCompleitions = new List<Task>();

            recordingIds.ForEach(recId =>
            {
                lock (activeRecordingsLockers.GetValue(recId))
                {
                    var settings = this.GetSettings(recId);
                    if (settings.RecTask != null)
                    {
                        var taskCompleition = new TaskCompletionSource<bool>();
                        settings.RecTask.SetShutdownTaskCompletion(taskCompleition);
                        taskCompleitions.Add(taskCompleition.Task);
                    }
                }
            });

            return taskCompleitions.ToArray();
        }

        /// <summary>
        /// Before InitializeRecording sets volumeManager, this only logs; the same applies to the
        /// volume methods below.
        /// </summary>
        public void SetGlobalRetention(TimeSpan maxRetention)
        {
            log.Write(LogLevel.INFO, string.Format("RecorderManager.SetGlobalRetention: {0}", maxRetention));
            this.volumeManager?.SetGlobalRetention(maxRetention);
        }

        public Task SetEstimatedRetention(TimeSpan estimatedRetention)
        {
            return new DBGeneralData().SetTimeSpan(JALNOBEX.Common.Types.GeneralData.GeneralDataType.EstimatedRetention, estimatedRetention);
        }

        /// <summary>
        /// Reads the stored estimate; when none is stored it returns one second rather than zero.
        /// </summary>
        public async Task<TimeSpan> GetEstimatedRetention()
        {
            TimeSpan? retention = await new DBGeneralData().GetTimeSpan(JALNOBEX.Common.Types.GeneralData.GeneralDataType.EstimatedRetention);
            return retention.HasValue ? retention.Value : TimeSpan.FromSeconds(1);
        }

        public void AddRecordingVolume(string root, long limitInGB)
        {
            log.Write(LogLevel.INFO, "RecorderManager: SetRecordingVolume {0} size  [{1}]", root, limitInGB);
            // The root passes through PathBuilder.BuildRoot before the volume is created; the
            // limit is passed on unchanged, in GB.
            this.volumeManager?.CreateVolume(PathBuilder.BuildRoot(root), limitInGB);
        }

        public void UpdateRecordingVolume(Guid volumeId, long limitInGB)
        {
            log.Write(LogLevel.INFO, "RecorderManager: SetRecordingVolume {0} size  [{1}]", volumeId, limitInGB);
            this.volumeManager?.UpdateVolume(volumeId, limitInGB);
        }

        public void RemoveRecordingVolume(Guid volumeId)
        {
            log.Write(LogLevel.INFO, "RecorderManager: RemoveRecordingsVolume {0} ", volumeId);
            this.volumeManager?.RemoveVolume(volumeId);
        }

        /// <summary>
        /// Combines the stored retention estimate with the current volumes; before initialization
        /// the volume array is empty.
        /// </summary>
        public async Task<RecordingStorageData> GetRecordingStorage()
        {
            RecordingStorageData retVal = new RecordingStorageData();
            retVal.ExpectedRetention = await GetEstimatedRetention();
            retVal.Volumes = GetRecordingVolumes().ToArray();
            return retVal;
        }

        public IEnumerable<RecordingVolumeData> GetRecordingVolumes()
        {
            if (this.volumeManager == null)
            {
                return new RecordingVolumeData[0];
            }

            return this.volumeManager?.GetRecordingVolumes();
        }

        /// <summary>
        /// Starts every SetRecordingSchedule call before awaiting any, so the schedules are applied
        /// concurrently. If one fails, awaiting WhenAll rethrows only after all of them have
        /// finished.
        /// </summary>
        public async Task SetRecordingSchedules(IEnumerable<RecordingSchedule> recordingSchedules)
        {
            List<Task> tasks = new List<Task>();
            foreach (var recordingSchedule in recordingSchedules)
            {
                tasks.Add(SetRecordingSchedule(recordingSchedule));
            }

            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// Builds a schedule with one continuous plan for the given profile and schedule id,
        /// creating the recording for the source if needed. It then applies the schedule through
        /// the same path as any other.
        /// </summary>
        public async Task CreateDefaultRecordingSchedule(Guid sourceId, Guid profileId, bool enable, Guid scheduleId)
        {
            RecordingSchedule recordingSchedule = new RecordingSchedule
            {
                RecordingId = this.FindOrCreateRecording(sourceId),
                Enabled = enable,
                Plans = new RecordingPlan[] 
                { 
                    new RecordingPlan
                    {
                        ScheduleId = scheduleId,
                        Settings = new ContinuesRecordingSettings { ProfileId = profileId },
                    }
                }
            };

            await this.SetRecordingSchedule(recordingSchedule);
        }

        /// <summary>
        /// Returns the first existing recording for the source. Otherwise the source must exist as
        /// a media source and a new recording is created from it; if it doesn't, a plain Exception
        /// is thrown.
        /// </summary>
        public Guid FindOrCreateRecording(Guid sourceId)
        {
            var dbRecording = new DBRecording();
            var recording = dbRecording.GetRecordingBySource(sourceId).FirstOrDefault();
            if (recording != null)
            { 
                return recording.Id;
            }

            var dbSource = new DBProfile();
            var mediaSource = dbSource.GetMediaSource(sourceId);
            if (mediaSource == null)
            {
                throw new Exception(string.Format("Creating recording for source id = {0} failed, source not found", sourceId));
            }
            
            return dbRecording.CreateRecording(mediaSource);
        }

        /// <summary>
        /// Steps: validate, load the recording, store the schedule, drop the old rules and the
        /// active entry, then create new rules only when the schedule is enabled. After
        /// RemoveRecording the recording stays idle until UpdateRecordingSettings adds its entry
        /// again.
        /// </summary>
        public async Task SetRecordingSchedule(RecordingSchedule recordingSchedule)
        {
            log.Write(LogLevel.INFO, "Setting recording schedule for id = '{0}'...", recordingSchedule.RecordingId);
            log.Write(LogLevel.VERB, "Setting recording schedule for id = '{0}'. {1}{2}", recordingSchedule.RecordingId, Environment.NewLine, recordingSchedule.ToJson());

            Validate(recordingSchedule);

            var dbRec = new DBRecording();
            var rec = dbRec.GetRecording(recordingSchedule.RecordingId);
            // Sources other than video or audio are logged and skipped before anything is stored.
            if (rec.SourceType != SourceType.VideoSource && rec.SourceType != SourceType.AudioSource)
            {
                log.Write(LogLevel.INFO, "Setting recording Recordings is not set for video/audio soure , Id = '{0}'. Done.", recordingSchedule.RecordingId);
                return;
            }

            var dbRecordingSchedule = new DBRecordingSchedule();
            await dbRecordingSchedule.Set(recordingSchedule);

            var sourceType = dbRecordingSchedule.GetSourceType(rec.SourceId);
            // Old rules are deleted in every case, so a disabled schedule leaves the recording
            // with no schedule rules.
            await this.DeleteRules(rec.Id);
            RemoveRecording(rec.Id);

            if (recordingSchedule.Enabled)
            {
                await this.CreateRules(recordingSchedule, rec);
            }

            // Retention is set per track, keyed by the recording id as a string and the track id.
            var tracks = dbRec.GetTrackByRecording(rec.Id);
            foreach (var t in tracks)
                this.volumeManager.SetRetention(rec.Id.ToString(), t.Id, recordingSchedule.MaxRetention);

            notificationPublisher.NotifyMaintenanceNoRecordingSettings(sourceType, rec.SourceId, EventState.Change);
            log.Write(LogLevel.INFO, "Setting recording schedule for source with id = '{0}'. Done.", rec.SourceId);
        }

        /// <summary>
        /// Deletes the stored schedules for the source and the schedule rules of each of its
        /// recordings, but doesn't remove active entries. It then publishes an update and clears
        /// the maintenance notification.
        /// </summary>
        public async Task RemoveRecordingSchedule(Guid sourceId)
        {
            var dbRecordingSchedule = new DBRecordingSchedule();
            var dbRecording = new DBRecording();

            var sourceType = dbRecordingSchedule.GetSourceType(sourceId);
            var recordings = dbRecording.GetRecordingBySource(sourceId);
            await dbRecordingSchedule.DeleteBySource(sourceId);

            foreach (var recording in recordings)
            {
                await this.DeleteRules(recording.Id);
            }

            new NotificationPublisher().NotifyUpdate(sourceId, sourceType);
            notificationPublisher.NotifyMaintenanceNoRecordingSettings(sourceType, sourceId, EventState.Clear);
        }

        public Task<SourceRecordingSettings[]> GetAllRecordingSettings()
        {
            var dbRecordingSchedule = new DBRecordingSchedule();
            return dbRecordingSchedule.GetAllRecordingSettings();
        }

        public Task<RecordingSchedule> GetRecordingSchedule(Guid sourceId)
        {
            var dbRecordingSchedule = new DBRecordingSchedule();
            // Wraps the synchronous database read in a completed task; the result inside is null
            // when the source has no schedule.
            return Task.FromResult(dbRecordingSchedule.GetRecordingSchedule(sourceId));
        }

        public Task<SourceRecordingSettings> GetRecordingSettings(Guid sourceId)
        {
            var dbRecordingSchedule = new DBRecordingSchedule();
            RecordingSchedule result = dbRecordingSchedule.GetRecordingSchedule(sourceId);
            if (result == null)
            {
                return null;
            }

            // Maps the stored schedule into SourceRecordingSettings, with IsTwentyFourSeven always
            // false and no rest-time settings.
            return Task.FromResult(new SourceRecordingSettings
            {
                SourceId = sourceId,
                MaxRetention = result.MaxRetention,
                Plans = result.Plans,
                Enabled = result.Enabled,
                IsTwentyFourSeven = false,
                RestTimeSettings = null,
            });
        }

        /// <summary>
        /// Deletes the schedule rules of every recording on the device, one after another; active
        /// recording entries are left as they are.
        /// </summary>
        public async Task DeletDeviceRules(Guid deviceId)
        {
            var dbRec = new DBRecording();
            var recordings = dbRec.GetAllRecordingByDevice(deviceId);
            foreach (var recording in recordings)
            {
                await this.DeleteRules(recording.Id);
            }
        }

        /// <summary>
        /// Rejects an empty recording id, or an enabled schedule without plans. Then each plan must
        /// reference an existing profile and pass its own settings validation; the first plan that
        /// fails throws ConfigurationException and stops the loop.
        /// </summary>
        private static void Validate(RecordingSchedule recordingSchedule)
        {
            if (recordingSchedule.RecordingId == Guid.Empty ||
                    ((recordingSchedule.Plans == null || !recordingSchedule.Plans.Any()) && recordingSchedule.Enabled))
            {
                throw new NVR.Common.ConfigurationException("Invalid RecordingSchedule");
            }

            var dbProfile = new DBProfile();
            recordingSchedule.Plans.ForEach(plan =>
            {
                if (dbProfile.GetProfile(plan.Settings.ProfileId) == null)
                {
                    throw new NVR.Common.ConfigurationException("Invalid RecordingSchedule profile");
                }

                if (!plan.Settings.Validate())
                {
                    throw new NVR.Common.ConfigurationException("Invalid RecordingSchedule plans");
                }
            });
        }

        /// <summary>
        /// Fetches the RecordingSetRule rules grouped under this recording id and deletes them one
        /// at a time; the count is logged first.
        /// </summary>
        private async Task DeleteRules(Guid recordingId)
        {
            log.Write(LogLevel.DBG, "Getting recording schedule rules for recording with id = '{0}'...", recordingId);
            var ruleManager = TenantLocator.Resolve<RuleManager>();
            var rules = ruleManager.GetRules(true, recordingId, RuleGroupType.RecordingSetRule);
            log.Write(LogLevel.DBG, "Getting set recording schedule rules for recording with id = '{0}'. Got {1} rules.", recordingId, rules.Length);
            foreach(var rule in rules)
            {
                await ruleManager.DeleteRule(rule.Id, true);
            }
        }

        /// <summary>
        /// Builds one internal rule per schedule, whose on and off actions start and stop the
        /// recording. Its condition is the single plan's schedule condition, or an OR over all
        /// plans. For example, plans with schedules A, B and C give Or(A, B, C) in MultipleEvents
        /// scope.
        /// </summary>
        private async Task CreateRules(RecordingSchedule recordingSchedule, RecordingJob rec)
        {
            log.Write(LogLevel.DBG, "Creating recording schedule rules for recording with id = '{0}'...", recordingSchedule.RecordingId);
            var ruleManager = TenantLocator.Resolve<RuleManager>();

            List<Condition> conditions = new List<Condition>();
            foreach (var plan in recordingSchedule.Plans)
            {
                conditions.Add(ConditionBuilder.ScheduleCondition(plan.ScheduleId));
            }

            var rule = new Rule
            {
                Name = string.Format("Recording schedule rule for {0}", rec.Id),
                Internal = true,
                GroupId = recordingSchedule.RecordingId,
                GroupType = RuleGroupType.RecordingSetRule,
                OnActions = new RuleAction[] { actionFactory.CreateRecordingAction(recordingSchedule.RecordingId, true), },
                OffActions = new RuleAction[] { actionFactory.CreateRecordingAction(recordingSchedule.RecordingId, false) },
                Condition = conditions.Count == 1 ? conditions.First() : ConditionBuilder.Create(ConditionScope.MultipleEvents).Or(conditions.ToArray())
            };

            await ruleManager.AddRule(rule);
        }
        
        /// <summary>
        /// Gives a recording its settings. The call is ignored during shutdown or before the volume
        /// manager exists. Otherwise it makes sure an entry exists, saves the settings (which may
        /// begin the task) and clears RECORDING_DISABLED (which may also begin it).
        /// </summary>
        public void UpdateRecordingSettings(NVR.Types.Recording rec)
        {
            log.Write(LogLevel.INFO, "RecorderManager.UpdateRecordingSettings - for profile: {0}", rec.ProfileId);

            if (inShutdown)
            {
                log.Write(LogLevel.WARN, "RecorderManager.UpdateRecordingSettings - In Shutdown - Ignore Settings for profile: {0}", rec.ProfileId);
                return;
            }
            lock (activeRecordingsLockers.GetValue(rec.Id))
            {
                if (volumeManager == null)
                {
                    log.Write(LogLevel.ERR, "RecorderManager.UpdateRecordingSettings - Recording Settings failed. VolumeManager was not initialize.");
                    return;
                }

                // A recording not yet known starts with no reasons of its own, so it can begin as
                // soon as the global reasons are clear.
                if (!activeRecordings.TryGetValue(rec.Id, out var settings))
                {
                    this.AddActiveRecording(rec.Id, SuspendReason.NONE);
                }

                log.Write(LogLevel.INFO, "RecorderManager.UpdateRecordingSettings - Recording for profile: {0} RecordingId:{1}", rec.ProfileId, rec.Id);
                this.SaveSettings(rec.Id, rec);
                this.ResumeRecordingHandler(rec.Id, SuspendReason.RECORDING_DISABLED);
            }
        }

        /// <summary>
        /// Saving null settings aborts the running task but keeps the entry and its suspend
        /// reasons. An unknown id throws KeyNotFoundException from SaveSettings.
        /// </summary>
        public void StopRecording(Guid recordingId)
        {
            log.Write(LogLevel.INFO, "RecorderManager.StopRecording - sourceId: {0}", recordingId);
            this.SaveSettings(recordingId, null);
        }

        /// <summary>
        /// Unknown ids are ignored; otherwise the task is aborted and the entry is dropped under
        /// the recording's lock.
        /// </summary>
        public void RemoveRecording(Guid recordingId)
        {
            log.Write(LogLevel.INFO, "RecorderManager.RemoveRecording -  for recordingId: {0}", recordingId);

            if (activeRecordings.TryGetValue(recordingId, out var settings))
            {
                lock (activeRecordingsLockers.GetValue(recordingId))
                {
                    this.AbortRecording(recordingId);
                    RemoveActiveRecording(recordingId);
                }
            }
        }

        /// <summary>
        /// Disposes the running task, unsubscribes the two monitor handlers and clears RecTask;
        /// with no task it only clears the field. A missing entry throws KeyNotFoundException
        /// through GetSettings.
        /// </summary>
        private void AbortRecording(Guid recordingId)
        {
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                var settings = GetSettings(recordingId);
                log.Write(LogLevel.INFO, "RecorderManager.AbortRecording - Recording {0} recordingId {1} ", settings.RecTask?.DeviceHost, recordingId);
                if (settings.RecTask != null)
                {
                    settings.UpdateHistoryDump(new
                    {
                        Name = "AbortRecording",
                        settings.Reason,
                        GlobalReason = this.globalReason
                    });

                    settings.RecTask.Dispose();
                    settings.RecTask.onAbort -= recordingErrorMonitor.Suspend;
                    settings.RecTask.onUpdateTrack -= recordingTrackUpdateMonitor.SuspendTrack;
                }

                settings.RecTask = null;
            }
        }

        private void RemoveActiveRecording(Guid recordingId)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.RemoveActiveRecording recordingId:{0} ", recordingId);
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                activeRecordings.TryRemove(recordingId, out ActiveRecordingSettings settings);
            }
        }

        /// <summary>
        /// NOSTORAGE is set globally first, so the recordings added below can't begin until a
        /// monitor resumes that reason. Each enabled recording also carries OFFLINE, which its own
        /// resume must clear.
        /// </summary>
        private void InitializeRecordingSettings()
        {
            this.SuspendAllRecordingsHandler(SuspendReason.NOSTORAGE);

            var recordings = new DBRecording().GetAllRecordings();
            if (recordings == null)
            {
                return;
            }
            
            foreach (var rec in recordings)
            {
                if (rec.Enabled)
                {
                    this.AddActiveRecording(rec.Id, SuspendReason.OFFLINE);
                }
            }
        }

        /// <summary>
        /// Under the recording's lock, keeps the existing task when SettingsCompareEquale says it
        /// matches rec. Otherwise it aborts the old task, then creates, wires, stores and starts a
        /// new one. Any exception, including one from GetSettings, is logged and handed to the
        /// retry monitor for this recording.
        /// </summary>
        private void BeginRecording(Guid recordingId, NVR.Types.Recording rec, bool eventState)
        {
            try
            {
                lock (activeRecordingsLockers.GetValue(recordingId))
                {
                    var settings = GetSettings(recordingId);
                    // Puts this thread back into the flow started when the entry was created.
                    settings.SetFlow();
                    log.Write(LogLevel.INFO, "RecorderManager.BeginRecording - recording Id {0}", recordingId);

                    var task = settings.RecTask;
                    if (task != null)
                    {
                        if (task.SettingsCompareEquale(rec))
                        {
                            return;
                        }
                        else
                        { 
                            this.AbortRecording(recordingId);
                        }
                    }

                    task = new RecordingTask(recordingId, rec, eventState, volumeManager, recordingNotificationPublisher, perfCounter);

                    log.Write(LogLevel.INFO, "RecorderManager.BeginRecording - Recording for recording {0}, {1},{2}", task.DeviceHost, rec.Id, recordingId);
                    // Aborts feed the error monitor and track updates feed the track-update
                    // monitor; AbortRecording removes these same handlers.
                    task.onAbort += this.recordingErrorMonitor.Suspend;
                    task.onUpdateTrack += this.recordingTrackUpdateMonitor.SuspendTrack;
                    
                    settings.UpdateHistoryDump("BeginRecording");

                    // The task is stored before Start, so the entry already refers to it while it
                    // starts.
                    settings.RecTask = task;
                    task.Start();
                    
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERR, "RecorderManager.BeginRecording - recording recordingId {0} failed. Reason: {1}", recordingId, ex.Message);
                this.recordingRetryMonitor.Suspend(recordingId);
            }
        }

        /// <summary>
        /// Returns null both for an unknown id and for a known id with no running task.
        /// </summary>
        private RecordingTask GetRecordingTask(Guid recordingId)
        {
            if (this.activeRecordings.TryGetValue(recordingId, out var settings))
            {
                return settings.RecTask;
            }
            
            return null;
        }

        /// <summary>
        /// A missing id raises KeyNotFoundException instead of returning null.
        /// </summary>
        private ActiveRecordingSettings GetSettings(Guid recordingId)
        {
            if (this.activeRecordings.TryGetValue(recordingId, out var settings))
            {
                return settings;
            }

            // this should never happen
            throw new KeyNotFoundException(string.Format("RecorderManager.Track - GetSettings, Settings does not exist for recordingId:{0}", recordingId));
        }

        private void AddActiveRecording(Guid recordingId, SuspendReason reason)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.AddActiveRecording recordingId:{0} reason:{1}", recordingId, reason);
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                // TryAdd leaves an existing entry unchanged, so a second call with another reason
                // has no effect.
                activeRecordings.TryAdd(recordingId, new ActiveRecordingSettings{ Reason = reason } );
            }
        }

        /// <summary>
        /// Stores the event state on the entry so future tasks start with it, and passes it to the
        /// running task if there is one. An unknown id throws KeyNotFoundException.
        /// </summary>
        public void SetRecordingEventState(Guid recordingId, bool eventState)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.SaveSettings recordingId:{0}", recordingId);
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                if (activeRecordings.TryGetValue(recordingId, out ActiveRecordingSettings settings))
                {
                    settings.UpdateHistoryDump(new { Name = "NotifyEvent State", eventState = eventState });

                    settings.EventState = eventState;
                    var task = settings.RecTask;                    
                    if (task != null)
                        task.NotifyEvent(recordingId, eventState);
                }
                else
                {
                    // this should never happen
                    throw new KeyNotFoundException(string.Format("RecorderManager.Track - SaveSettings, Error cannot find settings for recordingId:{0}", recordingId));
                }
            }
        }

        /// <summary>
        /// Stores the new settings under the lock and acts on them outside it. Non-null settings go
        /// to TryNotifyResume, which begins or replaces the task only when no reason is set; null
        /// settings abort the task. When rec is not != to the stored value, nothing further
        /// happens.
        /// </summary>
        private void SaveSettings(Guid recordingId, NVR.Types.Recording rec)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.SaveSettings recordingId:{0}", recordingId);
            bool needNotification = false;

            ActiveRecordingSettings settings;

            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                if (activeRecordings.TryGetValue(recordingId, out settings))
                {
                    if (settings.Recording != rec)
                    {
                        settings.UpdateHistoryDump(new { Name = "Update Settings", rec });
                        settings.Recording = rec;
                        needNotification = true;
                    }
                }
                else
                {
                    // this should never happen
                    throw new KeyNotFoundException(string.Format("RecorderManager.Track - SaveSettings, Error cannot find settings for recordingId:{0}", recordingId));
                }
            }

            log.Write(LogLevel.DBG, "RecordingSettingsRepository.SaveSettings recordingId:{0} notify:{1}", recordingId, needNotification);

            if (needNotification)
            {
                if (settings.Recording != null)
                {
                    this.TryNotifyResume(recordingId, settings);
                }
                else
                {
                    this.SettingsSuspendHandler(recordingId);
                }
            }
        }

        private void SettingsSuspendHandler(Guid recordingId)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.CallOnSuspendEvent recordingId:{0} Start", recordingId);
            this.AbortRecording(recordingId);
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.CallOnSuspendEvent recordingId:{0} Done", recordingId);
        }

        /// <summary>
        /// Adds the reason to the recording's flags and aborts only on the change from no reasons
        /// to some. For example, from NONE, OFFLINE sets OFFLINE and aborts. A later NOSTORAGE
        /// gives OFFLINE|NOSTORAGE without a second abort, and repeating OFFLINE changes nothing.
        /// Unknown ids are ignored.
        /// </summary>
        private void SuspendRecordingHandler(Guid recordingId, SuspendReason reason)
        {
            var doSuspend = false;
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.SuspendRecordingHandler recordingId:{0} Reason:{1}", recordingId, reason);
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                if (this.activeRecordings.TryGetValue(recordingId, out var settings))
                {
                    if (!settings.Reason.HasFlag(reason))
                    {
                        doSuspend = settings.Reason == SuspendReason.NONE;
                        settings.Reason |= reason;
                    }
                }
            }

            if (doSuspend)
                this.SettingsSuspendHandler(recordingId);
        }

        /// <summary>
        /// Clears the reason and tries to resume only when that leaves NONE. Continuing the
        /// example, resuming OFFLINE from OFFLINE|NOSTORAGE leaves NOSTORAGE and nothing starts.
        /// Resuming NOSTORAGE then reaches NONE and calls TryNotifyResume, which still needs clear
        /// global flags and saved settings.
        /// </summary>
        public void ResumeRecordingHandler(Guid recordingId, SuspendReason reason)
        {
            var resumeRecording = false;
            log.Verbose("RecordingSettingsRepository.ResumeRecordingHandler, Check if resume nedded recordingId:{0} Reason:{1}", recordingId, reason);
            ActiveRecordingSettings settings;
            lock (activeRecordingsLockers.GetValue(recordingId))
            {
                if (this.activeRecordings.TryGetValue(recordingId, out settings))
                {
                    if (settings.Reason.HasFlag(reason))
                    {
                        log.Write(LogLevel.DBG, "RecordingSettingsRepository.ResumeRecordingHandler Reason:{0} Reason:{1}", settings.Reason, reason);
                        if (settings.Reason != SuspendReason.NONE)
                        {
                            settings.Reason &= ~reason;
                            resumeRecording = settings.Reason == SuspendReason.NONE;
                        }
                    }
                }
            }

            if (resumeRecording)
                TryNotifyResume(recordingId, settings);
        }

        /// <summary>
        /// Clears a global reason only if it is set. It then offers every active entry, from a
        /// snapshot array, to TryNotifyResume; entries with their own reasons or without settings
        /// stay idle.
        /// </summary>
        private void ResumeAllRecordingsHandler(SuspendReason reason)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.ResumeAllSettings globalReason:{0} Reason:{1}", globalReason, reason);
            if (globalReason.HasFlag(reason))
            {
                globalReason &= ~reason;
                this.activeRecordings.ToArray()
                    .ForEach(pair =>
                    {
                        TryNotifyResume(pair.Key, pair.Value);
                    });
            }
        }

        /// <summary>
        /// Sets a global reason only if it is not already set, then aborts every active recording
        /// in parallel over a snapshot of the keys. A failure on one is logged and doesn't stop the
        /// others. Per-recording reasons stay as they were.
        /// </summary>
        private void SuspendAllRecordingsHandler(SuspendReason reason)
        {
            log.Write(LogLevel.DBG, "RecordingSettingsRepository.SuspendAllSettings Reason:{0}", reason);
            if (!globalReason.HasFlag(reason))
            {
                globalReason |= reason;
                Parallel.ForEach(this.activeRecordings.Keys.ToArray(), id =>
                {
                    try
                    {
                        SettingsSuspendHandler(id);
                    }
                    catch (Exception ex)
                    {
                        log.Error($"RecordingSettingsRepository.SuspendAllSettings - Parallel.ForEach recording:{id} ex:{ex}");
                    }
                });
            }
        }

        /// <summary>
        /// This is the gate before BeginRecording: the global flags and the entry's flags must both
        /// be NONE, and settings must exist. Otherwise the call only logs.
        /// </summary>
        private void TryNotifyResume(Guid recordingId, ActiveRecordingSettings settings)
        {
            if (settings != null)
            {
                log.Write(LogLevel.DBG, "RecordingSettingsRepository.TryNotifyResume trakId:{0} gblReason:{1} trkReason:{2} HasSettings:{3}", recordingId, globalReason, settings.Reason, settings.Recording != null);
            }
            else
            {
                log.Write(LogLevel.DBG, "RecordingSettingsRepository.TryNotifyResume trakId:{0} gblReason:{1} ", recordingId, globalReason);
            }

            if (globalReason == SuspendReason.NONE && settings != null && settings.Reason == SuspendReason.NONE && settings.Recording != null)
            {
                log.Write(LogLevel.DBG, "RecordingSettingsRepository.CallOnResumeEvent recordingId:{0} Start", recordingId);
                this.BeginRecording(recordingId, settings.Recording, settings.EventState);
                log.Write(LogLevel.DBG, "RecordingSettingsRepository.CallOnResumeEvent recordingId:{0} Done", recordingId);
            }
        }

        /// <summary>
        /// Subscribes the manager's four handlers and then initializes the monitor; callers here
        /// don't use the returned monitor.
        /// </summary>
        private BaseRecordingMonitor InitMonitor(BaseRecordingMonitor monitor)
        {
            monitor.OnResumeRecording += this.ResumeRecordingHandler;
            monitor.OnSuspendRecording += this.SuspendRecordingHandler;
            monitor.OnResume += this.ResumeAllRecordingsHandler;
            monitor.OnSuspend += this.SuspendAllRecordingsHandler;
            monitor.Initialize();

            return monitor;
        }

        /// <summary>
        /// Returns false when the recording has no running task; otherwise asks the task to update
        /// its streams receiver.
        /// </summary>
        public bool UpdateStreamsReceiver(Guid recordingId)
        { 
            var task = this.GetRecordingTask(recordingId);
            if (task == null)
            {
                return false;
            }

            task.UpdateStreamsReceiver();
            return true;
        }

        /// <summary>
        /// Returns null when the id doesn't parse, when no task is running (a null task compares
        /// unequal to trackId), or when the task writes a different track.
        /// </summary>
        public FileDescriptor? GetCurrentRecordingFileDescriptor(string recordingUuid, long trackId)
        {
            Guid recId;
            if (!Guid.TryParse(recordingUuid, out recId))
            {
                return null;
            }

            var recTask = this.GetRecordingTask(recId);
            if (recTask?.TrackId != trackId)
            {
                return null;
            }
            return recTask?.GetCurrentRecordingFileDescriptor();
        }

        /// <summary>
        /// True only when a task is running for this recording and writes the given track.
        /// </summary>
        public bool IsRecordingActive(string recordingUuid, long trackId)
        {
            Guid recId;
            if (!Guid.TryParse(recordingUuid, out recId))
            {
                return false;
            }

            var recTask = this.GetRecordingTask(recId);
            if (recTask == null)
                return false;

            return recTask.TrackId == trackId;
        }

        /// <summary>
        /// Unlike the string overload, this one doesn't check the track id.
        /// </summary>
        public FileDescriptor? GetCurrentRecordingFileDescriptor(Guid recId)
        {
            return this.GetRecordingTask(recId)?.GetCurrentRecordingFileDescriptor();
        }

        /// <summary>
        /// Null under the same three conditions as the descriptor lookup above.
        /// </summary>
        public IReadableFile GetCurrentRecordingFile(string recordingUuid, long trackId)
        {
            Guid recId;
            if (!Guid.TryParse(recordingUuid, out recId))
            {
                return null;
            }

            var recTask = this.GetRecordingTask(recId);
            if (recTask?.TrackId != trackId)
            {
                return null;
            }

            return recTask?.GetCurrentRecordingFile();
        }

        /// <summary>
        /// Lazy query: it is evaluated each time it is enumerated, against the dictionary's
        /// contents at that moment.
        /// </summary>
        public IEnumerable<RecordingTaskInfo> GetActiveRecordingTasksInfos()
        {
            return this.activeRecordings.Values
                .Where(t => t.RecTask != null)
                .Select(t => new RecordingTaskInfo
                {
                    TaskStartTime = t.RecTask.StartTime,
                    TaskEndTime = t.RecTask.EndTime,
                    RecordingUuid = t.RecTask.RecordingUuid,
                    SourceUuid = t.RecTask.SourceUuid,
                    TrackId = t.RecTask.TrackId
                });
        }

        /// <summary>
        /// Same projection, filtered by ordinal string equality on the task's SourceUuid.
        /// </summary>
        public IEnumerable<RecordingTaskInfo> GetActiveRecordingTasksInfosBySource(string sourceUuid)
        {
            return this.activeRecordings.Values
                .Where(t => t.RecTask != null && t.RecTask.SourceUuid == sourceUuid)
                .Select(t => new RecordingTaskInfo
                {
                    TaskStartTime = t.RecTask.StartTime,
                    TaskEndTime = t.RecTask.EndTime,
                    RecordingUuid = t.RecTask.RecordingUuid,
                    SourceUuid = t.RecTask.SourceUuid,
                    TrackId = t.RecTask.TrackId
                });
        }

        /// <summary>
        /// Takes the first entry whose running task belongs to the source. With none,
        /// FirstOrDefault yields a default pair whose null Value makes the result null. Exceptions
        /// are logged as warnings and also give null.
        /// </summary>
        public IEnumerable<TimeSegment> GetCurrentRecordingFileTimeSegmentsBySource(string sourceId)
        {
            try
            {
                var activeRecTask = this.activeRecordings.FirstOrDefault(
                    pair => pair.Value.RecTask != null && pair.Value.RecTask.SourceUuid == sourceId);
                return activeRecTask.Value?.RecTask.GetCurrentRecordingFileTimeSegments();
            }
            catch (Exception ex)
            {
                this.log.Warn($"RecordingManager - Error getting time segments of current recording file. Source:{sourceId}  '{ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Returns true as soon as any running task belongs to the source, compared by ordinal
        /// string equality.
        /// </summary>
        public bool IsSourceRecording(string sourceUuid)
        {
            foreach(var recTask in this.activeRecordings.Values
                .Where(rt => rt.RecTask != null)
                .Select(rt => rt.RecTask))
            {
                if (recTask.SourceUuid == sourceUuid)
                    return true;
            }

            return false;
        }
    }
}
