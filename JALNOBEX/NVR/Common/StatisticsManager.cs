/*
 * Collects bitrate and motion statistics for each source and for outgoing traffic, writes them to
 * an XML file and restores them when started. Callers get aggregators through static methods that
 * resolve the tenant's instance and lazily create one StatisticsCollection per source id, all
 * sharing one BaseTimer that ticks every 10 seconds. dataFile is only assigned through the ref
 * passed to ConfigVerifier.VerifyFile in LoadData, so SaveData writes nothing until Start has run.
 * A one-shot timer then periodically saves the snapshot built by GetStatistics, which first drops
 * sources no longer present in the database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Common.Types;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;
using RecordingPlan = JALNOBEX.NVR.Types.RecordingPlan;

namespace JALNOBEX.NVR.Common
{
    public class StatisticsManager : IDisposable
    {
        /// <summary>
        /// Shared by every StatisticsCollection here; its tick also records sampleTime, which is
        /// saved so that loaded series can be passed to ShiftByTime.
        /// </summary>
        private readonly BaseTimer baseTimer;
        /// <summary>
        /// One-shot timer that is re-armed only after each save finishes, so two timed saves never
        /// run at once.
        /// </summary>
        private readonly Timer saveTimer;
        /// <summary>
        /// Not readonly because LoadData replaces it with restored data, so GetOutgoingBRSampler
        /// returns the restored aggregator only when called after that load.
        /// </summary>
        private StatisticsCollection outgoingStatistics;

        /// <summary>
        /// Each map is keyed by source id and filled either by the sampler getters or from the
        /// saved file; GetOrAdd keeps whichever collection was added first for an id.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, StatisticsCollection> videoRecordingStatistics =
            new ConcurrentDictionary<Guid, StatisticsCollection>();

        private readonly ConcurrentDictionary<Guid, StatisticsCollection> audioRecordingStatistics =
            new ConcurrentDictionary<Guid, StatisticsCollection>();

        private readonly ConcurrentDictionary<Guid, StatisticsCollection> videoIncomingStatistics =
            new ConcurrentDictionary<Guid, StatisticsCollection>();

        private readonly ConcurrentDictionary<Guid, StatisticsCollection> audioIncomingStatistics =
            new ConcurrentDictionary<Guid, StatisticsCollection>();

        /// <summary>
        /// Keyed by video source id; Purge checks these keys against video sources only.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, StatisticsCollection> motionStatistics =
            new ConcurrentDictionary<Guid, StatisticsCollection>();

        /// <summary>
        /// Holds this run's start time first, then saved start times up to five entries in total.
        /// </summary>
        private readonly List<DateTime> upTimeList = new List<DateTime>();

        private string dataFile;
        /// <summary>
        /// Starts at construction time and is overwritten by each base timer tick.
        /// </summary>
        private DateTime sampleTime = DateTime.UtcNow;

        /// <summary>
        /// Both stay null until AddDataFuncs is called; GetRecordingInfo and GetRecordingStorage
        /// skip their part of the report while null.
        /// </summary>
        private Func<IEnumerable<TrackRecordingSummary>> getPlaybacks;
        private Func<Task<RecordingStorageData>> getRecStorage;

        private ILogger log = new NullLog();

        public StatisticsManager()
        {
            log = TenantLocator.ResolveLog("JALNOBEX.NVR.Common");

            // The setting is in minutes; the default of 60 gives 60 * 60 * 1000 = 3,600,000 ms
            // between saves.
            var saveTimeOut = Configuration.Get<int>("Configuration/NVR/Statistics/SaveFileTimeout", 60) * 60 * 1000; // in ms

            baseTimer = new BaseTimer(TimeSpan.FromSeconds(10));
            baseTimer.OnTick += time => sampleTime = time;
            outgoingStatistics = new StatisticsCollection(baseTimer, new BitRateAgrigator());
            // With period Infinite the timer fires once; the callback blocks on SaveData and then
            // re-arms, so the next save starts a full interval after the previous one ends.
            saveTimer = new Timer(o =>
            {
                SaveData().WaitForFinish();
                try
                {
                    saveTimer.Change(saveTimeOut, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                    // Stop disposed the timer while this save ran; nothing left to re-arm.
                }
            }, null, saveTimeOut, Timeout.Infinite);
            upTimeList.Add(DateTime.UtcNow);
        }

        /// <summary>
        /// Resolves the file path, merges saved data into the in-memory maps, then rewrites the
        /// file; a missing file triggers an immediate save, while an unreadable one leaves memory
        /// and file unchanged.
        /// </summary>
        private async Task LoadData()
        {
            // On success dataFile holds the path to read; otherwise the default relative path is
            // the fallback given to the verifier.
            if (!ConfigVerifier.VerifyFile(ref dataFile, "Configuration/NVR/Statistics/DataFile",
                @".\Statistics\Statistics.xml"))
            {
                log.Warn("StatisticsManager.LoadData : File Not Fount");
                // SaveData writes only if VerifyFile left a non-empty path in dataFile.
                await SaveData();
                return;
            }

            StatisticsResponse savedObject;
            try
            {
                savedObject = await SerializationHelper.ReadObject<StatisticsResponse>(dataFile);
            }
            catch (Exception)
            {
                log.Warn("StatisticsManager.LoadData : File is currupted");
                // Returns without saving; in-memory statistics stay as collected since
                // construction.
                return;
            }


            // The constructor already added one entry, so at most four saved times are kept, in
            // the saved order; e.g. ten saved entries yield the first four.
            foreach (var upingTime in savedObject.UpTimeUtc)
            {
                if (upTimeList.Count >= 5)
                {
                    break;
                }

                upTimeList.Add(upingTime);
            }

            // MinValue means the file carried no sample time, so the current time is used as the
            // shift reference.
            if (savedObject.SampleTime == DateTime.MinValue)
            {
                savedObject.SampleTime = DateTime.UtcNow;
            }

            // Any source type other than VideoSource goes into the audio map; if a sampler for
            // that id was requested before loading, GetOrAdd keeps the live collection and the
            // saved data for it is dropped.
            foreach (var source in savedObject.RecordingBitrate)
            {
                source.Data.ShiftByTime(savedObject.SampleTime);
                if (source.SourceType == SourceType.VideoSource)
                {
                    videoRecordingStatistics.GetOrAdd(source.Id, id => new StatisticsCollection(baseTimer,
                        new BitRateAgrigator(), source.Data));
                }
                else
                {
                    audioRecordingStatistics.GetOrAdd(source.Id, id => new StatisticsCollection(baseTimer,
                        new BitRateAgrigator(), source.Data));
                }
            }

            foreach (var source in savedObject.IncomingBitrate)
            {
                source.Data.ShiftByTime(savedObject.SampleTime);
                if (source.SourceType == SourceType.VideoSource)
                {
                    videoIncomingStatistics.GetOrAdd(source.Id, id => new StatisticsCollection(baseTimer,
                        new BitRateAgrigator(), source.Data));
                }
                else
                {
                    audioIncomingStatistics.GetOrAdd(source.Id, id => new StatisticsCollection(baseTimer,
                        new BitRateAgrigator(), source.Data));
                }
            }

            foreach (var source in savedObject.MotionPercentage)
            {
                source.Data.ShiftByTime(savedObject.SampleTime);
                motionStatistics.GetOrAdd(source.Id,
                    id => new StatisticsCollection(baseTimer, new ActivityAgrigator(), source.Data));
            }

            // Replaces the outgoing collection outright instead of merging, unlike the per-source
            // maps.
            savedObject.OutgoingBitrate.ShiftByTime(savedObject.SampleTime);
            outgoingStatistics =
                new StatisticsCollection(baseTimer, new BitRateAgrigator(), savedObject.OutgoingBitrate);

            log.Info("StatisticsManager.LoadData : Save Uptime");
            // Saving right away stores this run's start time in the file's uptime list.
            await SaveData();
        }

        /// <summary>
        /// Does nothing until dataFile is set; any failure, including one thrown while building the
        /// snapshot, is logged and swallowed so the save timer keeps re-arming.
        /// </summary>
        private async Task SaveData()
        {
            if (!string.IsNullOrEmpty(dataFile))
            {
                try
                {
                    log.Info("StatisticsManager : Save Statistics Data");

                    await SerializationHelper.SaveObject(await GetStatistics(), dataFile);
                }
                catch (Exception ex)
                {
                    log.Warn($"StatisticsManager. Save data filed {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Each static getter resolves the instance through TenantLocator on every call, so a
        /// StatisticsManager must be registered there.
        /// </summary>
        public static BitRateAgrigator GetRecordingBRSampler(Guid sourceId, MediaType mediaType)
        {
            return TenantLocator.Resolve<StatisticsManager>().InternalGetRecordingBRSampler(sourceId, mediaType);
        }

        /// <summary>
        /// Any media type other than VIDEO uses the audio map; the cast holds because every
        /// collection in both recording maps is built with a BitRateAgrigator.
        /// </summary>
        private BitRateAgrigator InternalGetRecordingBRSampler(Guid sourceId, MediaType mediaType)
        {
            StatisticsCollection sampler;
            if (mediaType == MediaType.VIDEO)
            {
                sampler =
                    videoRecordingStatistics.GetOrAdd(sourceId,
                        id => new StatisticsCollection(baseTimer, new BitRateAgrigator()));
            }
            else //MediaType.AUDIO
            {
                sampler =
                    audioRecordingStatistics.GetOrAdd(sourceId,
                        id => new StatisticsCollection(baseTimer, new BitRateAgrigator()));
            }

            return (BitRateAgrigator) sampler.sampleObject;
        }

        public static BitRateAgrigator GetIncomingBRSampler(Guid sourceId, MediaType mediaType)
        {
            return TenantLocator.Resolve<StatisticsManager>().InternalGetIncomingBRSampler(sourceId, mediaType);
        }

        /// <summary>
        /// Same pattern as the recording getter, against the incoming maps.
        /// </summary>
        private BitRateAgrigator InternalGetIncomingBRSampler(Guid sourceId, MediaType mediaType)
        {
            StatisticsCollection sampler;
            if (mediaType == MediaType.VIDEO)
            {
                sampler = videoIncomingStatistics.GetOrAdd(sourceId,
                    id => new StatisticsCollection(baseTimer, new BitRateAgrigator()));
            }
            else //MediaType.AUDIO
            {
                sampler = audioIncomingStatistics.GetOrAdd(sourceId,
                    id => new StatisticsCollection(baseTimer, new BitRateAgrigator()));
            }

            return (BitRateAgrigator) sampler.sampleObject;
        }


        public static ActivityAgrigator GetMotionSampler(Guid sourceId)
        {
            return TenantLocator.Resolve<StatisticsManager>().InternalGetMotionSampler(sourceId);
        }

        /// <summary>
        /// Motion collections are always built with an ActivityAgrigator, both here and in
        /// LoadData, which makes the cast valid.
        /// </summary>
        private ActivityAgrigator InternalGetMotionSampler(Guid sourceId)
        {
            var sampler = motionStatistics.GetOrAdd(sourceId,
                id => new StatisticsCollection(baseTimer, new ActivityAgrigator()));
            return (ActivityAgrigator) sampler.sampleObject;
        }

        public static BitRateAgrigator GetOutgoingBRSampler()
        {
            return TenantLocator.Resolve<StatisticsManager>().InternalGetOutgoingBRSampler();
        }

        /// <summary>
        /// Overwrites both delegates on each call; passing null turns off the matching section of
        /// the report.
        /// </summary>
        public static void AddDataFuncs(Func<IEnumerable<TrackRecordingSummary>> getPlaybacks, Func<Task<RecordingStorageData>> getRecStorage)
        {
            StatisticsManager sMgr = TenantLocator.Resolve<StatisticsManager>();

            sMgr.getPlaybacks = getPlaybacks;
            sMgr.getRecStorage = getRecStorage;
        }

        private BitRateAgrigator InternalGetOutgoingBRSampler()
        {
            return (BitRateAgrigator) outgoingStatistics.sampleObject;
        }


        /// <summary>
        /// The base timer starts before loading, and the returned task completes only after the
        /// load and its follow-up save.
        /// </summary>
        public Task Start()
        {
            baseTimer.Start();
            return LoadData();
        }

        /// <summary>
        /// Stops sampling and timed saves; no final save is written here.
        /// </summary>
        public void Stop()
        {
            baseTimer.Stop();
            saveTimer.Dispose();
        }

        /// <summary>
        /// Disposes only the base timer; the save timer is disposed by Stop.
        /// </summary>
        public void Dispose()
        {
            baseTimer.Dispose();
        }


        /// <summary>
        /// Removes every map entry whose id is no longer returned by the database source tables;
        /// removing inside the loop works because ConcurrentDictionary.Keys returns a snapshot.
        /// </summary>
        private void Purge()
        {
            var videoSources = new DBVideoSource().GetVideoSources();
            var videoSourcesIds = new HashSet<Guid>(videoSources.Select(s => s.Id));

            var audioSources = new DBAudioSource().GetAudioSources();
            var audioSourcesIds = new HashSet<Guid>(audioSources.Select(s => s.Id));

            foreach (var sourceId in videoIncomingStatistics.Keys)
            {
                if (!videoSourcesIds.Contains(sourceId))
                {
                    videoIncomingStatistics.TryRemove(sourceId, out _);
                }
            }

            foreach (var sourceId in audioIncomingStatistics.Keys)
            {
                if (!audioSourcesIds.Contains(sourceId))
                {
                    audioIncomingStatistics.TryRemove(sourceId, out _);
                }
            }

            foreach (var sourceId in videoRecordingStatistics.Keys)
            {
                if (!videoSourcesIds.Contains(sourceId))
                {
                    videoRecordingStatistics.TryRemove(sourceId, out _);
                }
            }

            foreach (var sourceId in audioRecordingStatistics.Keys)
            {
                if (!audioSourcesIds.Contains(sourceId))
                {
                    audioRecordingStatistics.TryRemove(sourceId, out _);
                }
            }


            // Motion entries are kept only for ids that exist as video sources.
            foreach (var sourceId in motionStatistics.Keys)
            {
                if (!videoSourcesIds.Contains(sourceId))
                {
                    motionStatistics.TryRemove(sourceId, out _);
                }
            }
        }


        /// <summary>
        /// Prunes first, then copies hour, day and week data from each collection; e.g. an id found
        /// only in the audio tables survives in the audio maps but is removed from the video and
        /// motion maps.
        /// </summary>
        public async Task<StatisticsResponse> GetStatistics()
        {
            Purge();
            var incomingSources = new List<SourceStatisticsData>();
            foreach (KeyValuePair<Guid, StatisticsCollection> pair in videoIncomingStatistics)
            {
                incomingSources.Add(new SourceStatisticsData(pair.Key, SourceType.VideoSource,
                    new StatisticsBaseData(
                        pair.Value.HourData,
                        pair.Value.DayData,
                        pair.Value.WeekData)));
            }

            foreach (KeyValuePair<Guid, StatisticsCollection> pair in audioIncomingStatistics)
            {
                incomingSources.Add(new SourceStatisticsData(pair.Key, SourceType.AudioSource,
                    new StatisticsBaseData(
                        pair.Value.HourData,
                        pair.Value.DayData,
                        pair.Value.WeekData)));
            }


            var recordingSources = new List<SourceStatisticsData>();
            foreach (KeyValuePair<Guid, StatisticsCollection> pair in videoRecordingStatistics)
            {
                recordingSources.Add(new SourceStatisticsData(pair.Key, SourceType.VideoSource,
                    new StatisticsBaseData(
                        pair.Value.HourData,
                        pair.Value.DayData,
                        pair.Value.WeekData)));
            }

            foreach (KeyValuePair<Guid, StatisticsCollection> pair in audioRecordingStatistics)
            {
                recordingSources.Add(new SourceStatisticsData(pair.Key, SourceType.AudioSource,
                    new StatisticsBaseData(
                        pair.Value.HourData,
                        pair.Value.DayData,
                        pair.Value.WeekData)));
            }

            // This deferred query runs when ToArray is called below.
            var motionSources = motionStatistics
                .Select(a => new SourceStatisticsData(a.Key, SourceType.VideoSource,
                    new StatisticsBaseData(
                        a.Value.HourData,
                        a.Value.DayData,
                        a.Value.WeekData)));


            return new StatisticsResponse
            {
                UpTimeUtc = upTimeList.ToArray(),
                SampleTime = this.sampleTime,
                IncomingBitrate = incomingSources.ToArray(),
                RecordingBitrate = recordingSources.ToArray(),
                MotionPercentage = motionSources.ToArray(),
                OutgoingBitrate = new StatisticsBaseData(
                    outgoingStatistics.HourData,
                    outgoingStatistics.DayData,
                    outgoingStatistics.WeekData),
                RecordingInfo = await GetRecordingInfo(),
                RecordingStorage = await GetRecordingStorage()
            };
        }

        /// <summary>
        /// Returns null when no delegate is set or when it throws; the error is logged once as a
        /// message and once in full at verbose level.
        /// </summary>
        private async Task<RecordingStorageData> GetRecordingStorage()
        {
            try
            {
                if (getRecStorage == null)
                    return null;

                return await getRecStorage();
            }
            catch (Exception ex)
            {
                log.Warn($"StatisticsManager - GetRecordingStorage, Error ex:{ex.Message}");
                log.Verbose($"StatisticsManager - GetRecordingStorage, Error ex:{ex}");
            }

            return null;
        }

        /// <summary>
        /// Schedules without a matching recording are skipped. A later schedule for the same
        /// source replaces the earlier entry.
        /// </summary>
        private async Task<KeyValuePair<Guid, StatisticsRecordingInfo>[]> GetRecordingInfo()
        {
            var schedules = await new DBRecordingSchedule().GetAllRecordingSchedules();

            Dictionary<Guid, StatisticsRecordingInfo> recordingInfos =
                new Dictionary<Guid, StatisticsRecordingInfo>();

            // A null schedule list yields an empty array rather than an error.
            if (schedules == null)
            {
                return recordingInfos.ToArray();
            }

            // Each schedule's recording is then found by a linear search of this full list.
            var recordings = new DBRecording().GetAllRecordings();

            // Stays null when AddDataFuncs has not supplied a delegate, which leaves both
            // recording times unset.
            var playbacks = getPlaybacks?.Invoke();

            foreach (var schedule in schedules)
            {
                var recordingJob = recordings.FirstOrDefault(x => x.Id == schedule.RecordingId);

                if (recordingJob == null)
                {
                    log.Warn($"StatisticsManager - GetRecordingInfo, Error find recording for recording id:{schedule.RecordingId}");
                    continue;
                }

                // Playback summaries are matched on the string form of the source id.
                var sourceStr = recordingJob.SourceId.ToString();

                StatisticsRecordingInfo recInfo = new StatisticsRecordingInfo
                {
                    SourceId = recordingJob.SourceId,
                    Enabled = recordingJob.Enabled,
                    Mode = GetRecordingModes(schedule.Plans),
                    Retention = schedule.MaxRetention
                };

                var sourcePlaybacks = playbacks?.Where(x => x.SourceId == sourceStr);

                if (sourcePlaybacks != null && sourcePlaybacks.Any())
                {
                    // Newest is the latest end time and oldest the earliest start time; e.g.
                    // playbacks of 08:00–09:00 and 10:00–12:00 give 12:00 and 08:00.
                    recInfo.NewestRecordingTime = sourcePlaybacks?.Max(x => x.EndTime);
                    recInfo.OldestRecordingTime = sourcePlaybacks?.Min(x => x.StartTime);
                }

                recordingInfos[recordingJob.SourceId] = recInfo;
            }

            return recordingInfos.ToArray();
        }

        /// <summary>
        /// Maps each plan's settings type to a recording mode in plan order; a null plan array
        /// yields an empty array plus a warning.
        /// </summary>
        private RecordingMode[] GetRecordingModes(RecordingPlan[] plans)
        {
            var retVal = new List<RecordingMode>();

            if (plans == null)
            {
                log.Warn($"StatisticsManager - GetRecordingModes, Error plans are null");
                return retVal.ToArray();
            }

            foreach (var plan in plans)
            {
                // A null Settings is logged and then also reaches the final else, because an is
                // check on null is false.
                if (plan.Settings == null)
                {
                    log.Warn($"StatisticsManager - GetRecordingModes, Error plan.Settings == null, scheduleId:{plan.ScheduleId}");
                }

                if (plan.Settings is ContinuesRecordingSettings)
                {
                    retVal.Add(RecordingMode.Continues);
                }
                else if (plan.Settings is EventRecordingSettings)
                {
                    retVal.Add(RecordingMode.Event);
                }
                else if (plan.Settings is BoostRecordingSettings)
                {
                    retVal.Add(RecordingMode.Boost);
                }
                else
                {
                    // The exception propagates out of GetRecordingInfo and GetStatistics; when it
                    // happens during SaveData it is caught there, so that save is skipped.
                    throw new ArgumentOutOfRangeException("Settings", $"StatisticsManager - GetRecordingModes, Error unknown type: {plan.Settings}");
                }
            }

            return retVal.ToArray();

        }

        /// <summary>
        /// Returns the full snapshot, including the pruning that GetStatistics performs.
        /// </summary>
        public async Task<object> DumpStatus()
        {
            return await this.GetStatistics();
        }
    }
}
