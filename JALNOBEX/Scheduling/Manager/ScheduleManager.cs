/*
 * Keeps stored schedules and a ScheduleEngine in step, and turns engine callbacks into system
 * events. Each change validates the schedule, then writes the database and schedules or
 * unschedules it in the engine inside a TaskMutex chosen by schedule id, then sends a create,
 * update or delete notification. Calls on the same schedule therefore run one at a time.
 * SyncSchedules holds its own mutex and reconciles a whole incoming list through the add, update
 * and delete methods. Initialize loads stored schedules into the engine, and Dispose detaches the
 * callback and stops the engine once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.Utilities;
using JALNOBEX.Utilities.Tasks;

namespace JALNOBEX.Scheduling.Manager
{
    public class ScheduleManager : IDisposable
    {
        /// <summary>
        /// Reserved for 24/7 schedule
        /// </summary>
        public const string TWENTYFOURSEVEN_ID = "00000000-0000-0000-0000-000000000001";
        private TaskMutex syncTaskMutex;

        private readonly DBSchedule dbSchedule;
        private readonly ScheduleEngine engine;
        private int disposed;

        private readonly SystemEventPubSub pubSub;

        /// <summary>
        /// Hands out a TaskMutex per schedule id, so add, update, delete and state changes on one
        /// schedule are serialized while different schedules proceed independently.
        /// </summary>
        private ValueRecycler<Guid,TaskMutex> taskMutexValueRecycler =  new ValueRecycler<Guid,TaskMutex>(()=> new TaskMutex(), 10);
        private ILogger logger = new NullLog();
        private NotificationPublisher notification = new NotificationPublisher();

        public ScheduleManager()
        {
            logger = TenantLocator.ResolveLog("NVR.Services.Rule");
            pubSub = TenantLocator.Resolve<SystemEventPubSub>();
            dbSchedule = new DBSchedule();
            // The mutex is given a check that stays true only until Dispose sets disposed to 1.
            syncTaskMutex = new TaskMutex(()=> disposed == 0, logger);
            // The engine reads schedules back through GetSchedule and is told which id is the
            // reserved 24/7 schedule.
            engine = new ScheduleEngine(GetSchedule, Guid.Parse(TWENTYFOURSEVEN_ID), logger);
            engine.OnSchedule += OnSchedule;
        }

        /// <summary>
        /// Initialize the schedule engine with the stored schedules
        /// </summary>
        public void Initialize()
        {
            logger.Write(LogLevel.Normal, "ScheduleManager.Initilaize");

            // Stored schedules go to the engine directly, without the per-id locks the other
            // methods take.
            foreach (var schedule in GetAll())
            {
                engine.Schedule(schedule);
            }
        }

        public async Task AddSchedules(IEnumerable<Schedule> schedules)
        {
            // Existing ids are read once, and incoming schedules whose id already exists are
            // skipped rather than updated.
            var current = GetAll();
            foreach (var schedule in schedules.Where(sc => current.All(s => s.Id != sc.Id)))
            {
                await AddSchedule(schedule);
            }
        }

        public async Task<Guid> AddSchedule(Schedule schedule)
        {
            logger.Write(LogLevel.Normal, "ScheduleManager.AddNewSchedule - New schedule {0}", schedule.Name);
            Validation(schedule);
            // The copy returned by Create replaces the argument, so the lock, the engine and the
            // result all use the id the database holds.
            schedule = dbSchedule.Create(schedule);
            await taskMutexValueRecycler.GetValue(schedule.Id).Lock(() =>
            {
                engine.Schedule(schedule);
                notification.NotifyCreate(schedule.Id, SourceType.Schedule);
                return Task.FromResult(false);
            }, "AddSchedule");
            return await Task.FromResult(schedule.Id);
        }

        /// <summary>
        /// update 
        /// </summary>
        public void UpdateSchedule(Schedule schedule)
        {
            logger.Write(LogLevel.Normal, "ScheduleManager.UpdateSchedule - schedule {0}", schedule.Id);
            Validation(schedule);

            // WaitForFinish makes this method block until the locked work is done. The engine
            // entry is removed before the database update and added back with the stored result.
            taskMutexValueRecycler.GetValue(schedule.Id).Lock(() =>
            {
                engine.UnSchedule(schedule);

                schedule = dbSchedule.Update(schedule);
                engine.Schedule(schedule);
                return Task.FromResult(false);
            }, "UpdateSchedule").WaitForFinish();
       
            // Sent only after the lock is released.
            notification.NotifyUpdate(schedule.Id, SourceType.Schedule);
        }

        public async Task SyncSchedules(Schedule[] schedules)
        {
            await syncTaskMutex.Lock(async () =>
            {
                logger.Write(LogLevel.Normal, "ScheduleManager.SyncSchedules {0} schedules", schedules.Length);

                try
                {
                    // Every stored schedule starts marked false, meaning delete. Example: stored
                    // A, B and C against incoming A unchanged, B changed and D new. A is dropped
                    // from the dictionary, B is marked true with the incoming copy, D goes to
                    // newSc, and C, still false, is deleted below.
                    var syncLst = GetAll().ToDictionary(s => s.Id, s => new Tuple<Schedule, bool>(s, false));
                    var newSc = new List<Schedule>();
                    foreach (var schedule in schedules)
                    {
                        Validation(schedule);
                        if (syncLst.ContainsKey(schedule.Id))
                        {
                            schedule.Id = syncLst[schedule.Id].Item1.Id;

                            if (!schedule.Equals(syncLst[schedule.Id].Item1))
                            {
                                syncLst[schedule.Id] = new Tuple<Schedule, bool>(schedule, true);
                            }
                            else
                            {
                                syncLst.Remove(schedule.Id);
                            }
                        }
                        else
                        {
                            newSc.Add(schedule);
                        }
                    }

                    foreach (var schedule in newSc)
                    {
                        // New schedules are added before any updates or deletes run.
                        await AddSchedule(schedule);
                    }

                    foreach (var kvp in syncLst.Values)
                    {
                        if (kvp.Item2)
                        {
                            UpdateSchedule(kvp.Item1);
                        }
                        else
                        {
                            // DeleteSchedule may skip an in-use schedule with only a warning. For
                            // a fixed schedule it throws, which ends the sync through the catch
                            // below.
                            DeleteSchedule(kvp.Item1.Id);
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    logger.Write(LogLevel.Error, $"ScheduleManager - SyncSchedules, Error ex:{ex.Message}");
                    throw;
                }
            }, "SyncSchedules");
        }
        /// <summary>
        /// Remove schedule from engine and from database
        /// </summary>
        /// <param name="scheduleId"></param>
        public void DeleteSchedule(Guid scheduleId)
        {
            logger.Debug($"ScheduleManager.DeleteSchedule Schedule {scheduleId} ");
            // The in-use check runs before the lock. A schedule referenced by any recording plan
            // is left in place, and the method returns without error or notification.
            if (new DBRecordingSchedule().GetRecordingPlansBySchedule(scheduleId).Any())
            {
                logger.Warn($"ScheduleManager.DeleteSchedule Schedule {scheduleId} fail to delete, schedule in use");
                return;
            }
            taskMutexValueRecycler.GetValue(scheduleId).Lock(() =>
            {
                var schedule = dbSchedule.GetSchdule(scheduleId);
                // A fixed schedule throws from inside the lock, so neither the engine nor the
                // database is changed.
                if (schedule.Fixed)
                {
                    throw ErrorException.ScheduleFixed(schedule.Name, schedule.Id);
                }
                engine.UnSchedule(schedule);
                dbSchedule.Remove(scheduleId);
                return Task.FromResult(false);
            }, "DeleteSchedule").WaitForFinish();

            notification.NotifyDelete(scheduleId, SourceType.Schedule);
 
        }

        /// <summary>
        /// Set schedule state
        /// </summary>
        public void ChangeState(Guid id, bool enable)
        {
            logger.Write(LogLevel.Normal, "ScheduleManager.ChangeState - Schedule enable set to {0} ", enable);
            taskMutexValueRecycler.GetValue(id).Lock(() =>
            {
                var schedule = dbSchedule.GetSchdule(id);
                // Nothing is written or notified when the schedule is already in the requested
                // state.
                if (schedule.Enabled != enable)
                {
                    dbSchedule.ChangeState(id, enable);
                    // Read again so the engine receives the schedule as stored after the state
                    // change.
                    schedule = dbSchedule.GetSchdule(id);
                    if (schedule.Enabled)
                    {
                        engine.Schedule(schedule);
                    }
                    else
                    {
                        engine.UnSchedule(schedule);
                    }
                    notification.NotifyUpdate(schedule.Id, SourceType.Schedule);
                }
                return Task.FromResult(false);
            }, "ChangeState").WaitForFinish();
        }


        /// <summary>
        /// Get schedule
        /// </summary>
        public Task<Schedule> GetSchedule(Guid id)
        {
            return Task.FromResult(dbSchedule.GetSchdule(id));
        }

        /// <summary>
        /// Get all schedules
        /// </summary>
        public Schedule[] GetAll()
        {
            return dbSchedule.GetAll().ToArray();
        }

        public void Dispose()
        {
            // Exchange returns the previous value, so only the first call detaches the handler and
            // stops the engine. Later calls do nothing.
            if (Interlocked.Exchange(ref disposed, 1) == 0)
            {
                engine.OnSchedule -= OnSchedule;
                engine.ShutDown(ShutdownToken.ShutdownType.Stop);
            }
        }

        /// <summary>
        /// Schedule that contains both duration and non duration is not allowed
        /// </summary>
        private void Validation(Schedule schedule)
        {
            ScheduleEngine.Validate(schedule);
            // Example: durations of 0 and 1 hour in one schedule throw, while all-zero or
            // all-positive periods pass. Negative durations fall into neither group.
            var zeroes = schedule.Periods.Where(p => p.Duration == TimeSpan.Zero);
            var nonZeroes = schedule.Periods.Where(p => p.Duration > TimeSpan.Zero);
            if (zeroes.Any()  && nonZeroes.Any())
            {
                throw ErrorException.SchedulePeriodsMix(schedule.Name, schedule.Id);
            }
        }

        private void OnSchedule(Guid scheduleId, uint priority, DateTime? startTime, bool initialize, bool state)
        {
            // Maps one engine callback to an on/off system event. A null start time becomes the
            // current UTC time, and initialize chooses Initialized over Changed. State picks
            // Enabled or Disabled and sets KeepLastState, and priority travels as text in
            // ExtraData.
            pubSub.SubmitItem(new SystemEvent {
                Time = startTime ?? DateTime.UtcNow,
                EventMode = EventMode.ONOFF,
                EventType = EventType.Schedule,
                Scope = EventScope.System,
                Operation = initialize? EventOperation.Initialized : EventOperation.Changed,
                SourceType = SourceType.Schedule,
                KeepLastState =  state,
                EventState = state?EventState.Enabled : EventState.Disabled,
                SourceId = scheduleId,
                ExtraData = new KeyValue[] { new KeyValue("Priotiry", priority.ToString()) }
                });
        }
    }
}
