/*
 * Runs schedules on a Quartz scheduler with a single worker thread and reports, through
 * OnSchedule, each schedule turning on or off. Schedule builds one durable "on" job per schedule,
 * with one trigger per period. When such a trigger fires, ScheduleOnJob reloads the schedule
 * through the ScheduleProvider. If the schedule is still enabled, it marks it on and plans a
 * one-shot "off" job for the period's duration, and that job's ScheduleOffJob marks it off. The
 * on/off flag for each id is kept in scheduleTriggersState, so repeated firings notify only on a
 * change. Work for one id is serialized by a lock object taken from locksValueRecycler.
 */
using Quartz;
using Quartz.Impl;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;
using JALNOBEX.Utilities;

namespace JALNOBEX.Scheduling
{
    /// <summary>
    /// Returns the current stored version of a schedule by id; on jobs call it at fire time so they
    /// act on fresh data, not the copy captured in the job.
    /// </summary>
    public delegate Task<Schedule> ScheduleProvider(Guid id);
    /// <summary>
    /// startTime is set only when Schedule finds a period already in progress. initialize is true
    /// when raised from Schedule and false for transitions caused by jobs. state is true for on and
    /// false for off.
    /// </summary>
    public delegate void ScheduleDelegate(Guid scheduleId, uint priority, DateTime? startTime, bool initialize, bool state);

    public class ScheduleEngine
    {
        private readonly IScheduler scheduler;
        /// <summary>
        /// Provider and logger entries copied into every job's JobDataMap, so each job can reach
        /// them while executing.
        /// </summary>
        private readonly IDictionary jobInitData;
        private readonly Guid twentyFourSevenId;
        private ILogger logger;
        private readonly ShutdownToken shutdownToken;

        private ValueRecycler<Guid, object> locksValueRecycler = new ValueRecycler<Guid, object>(() => new object(), 10);
        /// <summary>
        /// One flag per scheduled id. Schedule replaces it and UnSchedule removes it, so actions
        /// from jobs that fire after removal find no entry and do nothing.
        /// </summary>
        private ConcurrentDictionary<Guid, StateHolder> scheduleTriggersState = new ConcurrentDictionary<Guid, StateHolder>();

        public event ScheduleDelegate OnSchedule;

        /// <summary>
        /// Keys shared between the job maps built here and the job classes that read them, plus the
        /// trigger priorities.
        /// </summary>
        private static class Constans
        {
            public const string SCHEDULE = "schedule";
            public const string ACTION = "action";
            public const string TRIGGER_OFF = "triggerOff";
            public const int LOW_PRIORITY = 1;
            public const int HIGH_PRIORITY = 2;
            public const string MANUAL_DURATION = "manual_duration";
            public const string DURATION = "duration";
            public const string PROVIDER = "provider";
            public const string LOGGER = "logger";
        }
        /// <summary>
        /// PersistJobDataAfterExecution makes Quartz keep changes made to this job's JobDataMap
        /// during Execute for later firings.
        /// </summary>
        [PersistJobDataAfterExecution]
        private class ScheduleOnJob : IJob
        {
            public async Task Execute(IJobExecutionContext context)
            {
                try
                {
                    var schedule = (Schedule)context.JobDetail.JobDataMap[Constans.SCHEDULE];
                    var provider = (ScheduleProvider)context.JobDetail.JobDataMap[Constans.PROVIDER];
                    var logger = (ILogger)context.JobDetail.JobDataMap[Constans.LOGGER];
                    var action = (Action<Guid, uint>)context.JobDetail.JobDataMap[Constans.ACTION];
                    var triggerOff = (Action<Schedule, TimeSpan>)context.JobDetail.JobDataMap[Constans.TRIGGER_OFF];

                    // Every trigger built by CreateTriggers carries its period's Duration under
                    // DURATION; a MANUAL_DURATION entry on the trigger takes precedence when
                    // present.
                    TimeSpan duration;
                    if (context.Trigger.JobDataMap.ContainsKey(Constans.MANUAL_DURATION))
                    {
                        duration = (TimeSpan)context.Trigger.JobDataMap[Constans.MANUAL_DURATION];
                        context.JobDetail.JobDataMap.Remove(Constans.MANUAL_DURATION);
                    }
                    else
                    {
                        duration = (TimeSpan)context.Trigger.JobDataMap[Constans.DURATION];
                    }

                    // The enabled check and the state change run off the Quartz thread, so the
                    // single worker is not held up by the provider call.
                    SystemTask.FireAndForget(async () =>
                    {
                        var freshShedule = await provider(schedule.Id);
                        if (freshShedule.Enabled)
                        {
                            logger.Write(LogLevel.Info, "ScheduleOnJob.Execute schedule: {0} ", new object[] { schedule.Name });
                            // CallOnAction notifies only if the schedule was off.
                            // ScheduleOffTrigger then plans the off job or, for durations under
                            // one second, switches off at once.
                            action?.Invoke(schedule.Id, schedule.Priority);
                            triggerOff(schedule, duration);
                        }
                    });
                }
                catch
                {

                }
                finally
                {
                    // The on job is durable and would otherwise stay stored after its last firing,
                    // so it is deleted once none of its triggers can fire again, for example after
                    // a finite repeat count is used up.
                    var ifAny = (await context.Scheduler.GetTriggersOfJob(context.JobDetail.Key)).Any(tr => tr.GetMayFireAgain());
                    if (!ifAny)
                        await context.Scheduler.DeleteJob(context.JobDetail.Key);
                }
            }
        }

        /// <summary>
        /// Runs once when an off trigger fires and switches the schedule off through CallOffAction,
        /// which raises a notification only if the schedule is currently on.
        /// </summary>
        private class ScheduleOffJob : IJob
        {
            public async Task Execute(IJobExecutionContext context)
            {


                try
                {
                    var schedule = (Schedule)context.JobDetail.JobDataMap[Constans.SCHEDULE];
                    var logger = (ILogger)context.JobDetail.JobDataMap[Constans.LOGGER];
                    var action = (Action<Guid, uint>)context.JobDetail.JobDataMap[Constans.ACTION];

                    logger.Write(LogLevel.Info, "ScheduleOffJob.Execute schedule: {0} ", new object[] { schedule.Id });
                    SystemTask.FireAndForget(() =>
                    {
                        action?.Invoke(schedule.Id, schedule.Priority);
                        return Task.FromResult<object>(null);
                    });

                }
                catch
                {

                }
                finally
                {
                    // The off job is deleted after its single run, so the next on firing can plan
                    // a new one under the same key.
                    await context.Scheduler.DeleteJob(context.JobDetail.Key);



                }


            }
        }

        private class StateHolder
        {
            public bool IsOn;
        }

        /// <summary>
        /// The thread count of 1 means Quartz executes at most one job at a time; when several
        /// triggers are due together, trigger priority decides the order. The scheduler is created
        /// and started synchronously. It is stopped through the ShutdownToken resolved from
        /// TenantLocator.
        /// </summary>
        public ScheduleEngine(ScheduleProvider scheduleProvider, Guid twentyFourSevenId, ILogger logger)
        {
            this.twentyFourSevenId = twentyFourSevenId;
            this.logger = logger;

            this.jobInitData = new Dictionary<string, object>()
            {
                {Constans.PROVIDER, scheduleProvider },
                {Constans.LOGGER, logger }
            };


            ISchedulerFactory factory = new StdSchedulerFactory(new NameValueCollection() { { "quartz.threadPool.threadCount", "1" } });

            scheduler = factory.GetScheduler().GetAwaiter().GetResult();
            scheduler.Start().GetAwaiter().GetResult();

            shutdownToken = TenantLocator.Resolve<ShutdownToken>();

            shutdownToken.Shuttingdown += ShutDown;
        }

        /// <summary>
        /// Unsubscribes before shutting down so that a second shutdown signal does not reach the
        /// stopped scheduler.
        /// </summary>
        public void ShutDown(ShutdownToken.ShutdownType obj)
        {
            shutdownToken.Shuttingdown -= ShutDown;
            scheduler.Shutdown().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Replaces any existing on job for the id, because ScheduleJob and AddJob are called with
        /// replace set, and resets the state to off. The twentyFourSevenId schedule gets no Quartz
        /// job: it is marked on at once and reported with initialize set.
        /// </summary>
        public void Schedule(Schedule schedule)
        {
            lock (locksValueRecycler.GetValue(schedule.Id))
            {
                scheduleTriggersState[schedule.Id] = new StateHolder();
                if (schedule.Id == twentyFourSevenId)
                {
                    scheduleTriggersState[schedule.Id].IsOn = true;
                    OnSchedule?.Invoke(schedule.Id, schedule.Priority, new DateTime(2000, 1, 1), true, true);
                    return;
                }

                var now = DateTimeOffset.UtcNow;

                var jobKey = CreateOnJobKey(schedule.Id);
                var job = CreateJob(schedule, jobKey);

                DateTimeOffset? nextStartTime;
                TimeSpan? runDuration;
                var triggers = CreateTriggers(schedule, now, out nextStartTime, out runDuration);

                // CreateTriggers has already dropped triggers with no future fire time, so this is
                // false only when no period can fire again.
                var anyExist = triggers.Any(x => x.GetFireTimeAfter(now) != null);

                if (!anyExist)
                {
                    // Quartz accepts a job without triggers only if it is durable, which CreateJob
                    // ensures with StoreDurably.
                    scheduler.AddJob(job, true).GetAwaiter().GetResult();
                }
                else
                {
                    try
                    {
                        scheduler.ScheduleJob(job, new HashSet<ITrigger>(triggers), true).GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        logger.Write(LogLevel.Error, string.Format("ScheduleEngine - Schedule, Error set schedule ex:{0}", ex.Message));
                    }
                }

                // A period is already in progress: report on with its start time, mark the flag
                // on, and plan the off job for the remaining time. For example, a 10:00 start with
                // a two-hour duration, scheduled at 11:30, gives an off trigger 30 minutes later.
                if (runDuration.HasValue && nextStartTime.HasValue)
                {
                    if (scheduleTriggersState.TryGetValue(schedule.Id, out StateHolder state))
                    {
                        OnSchedule?.Invoke(schedule.Id, schedule.Priority, nextStartTime.Value.DateTime, true, true);
                        state.IsOn = true;
                        ScheduleOffTrigger(schedule, runDuration.Value);
                    }
                }
                else if (!anyExist)
                {
                    scheduler.DeleteJob(job.Key).GetAwaiter().GetResult();
                }
                else
                {
                    // Not currently in a period but with future triggers: report off directly,
                    // without going through the flag.
                    NotifyOff(schedule.Id, schedule.Priority);
                }
            }
        }

        /// <summary>
        /// The off job exists only while a period is running, so its presence decides whether an
        /// off notification is sent. The state entry is removed last, which turns later actions for
        /// this id into no-ops.
        /// </summary>
        public void UnSchedule(Schedule schedule)
        {
            lock (locksValueRecycler.GetValue(schedule.Id))
            {
                if (schedule.Id == twentyFourSevenId)
                {
                    CallOffAction(schedule.Id, schedule.Priority);
                    scheduleTriggersState.TryRemove(schedule.Id, out StateHolder _);
                    return;
                }

                scheduler.DeleteJob(CreateOnJobKey(schedule.Id)).GetAwaiter().GetResult();

                var offKey = CreateOffJobKey(schedule.Id);

                if (scheduler.CheckExists(offKey).GetAwaiter().GetResult())
                {
                    scheduler.DeleteJob(offKey).GetAwaiter().GetResult();
                    NotifyOff(schedule.Id, schedule.Priority);
                }

                scheduleTriggersState.TryRemove(schedule.Id, out StateHolder _);
            }
        }

        /// <summary>
        /// Checks every cron string with Quartz's parser and wraps a FormatException into
        /// ErrorException.CronIncorrectFormat carrying the schedule's name and id. Periods without
        /// a cron string are not checked.
        /// </summary>
        public static void Validate(Schedule schedule)
        {
            schedule.Periods.ForEach(p =>
            {
                if (!string.IsNullOrEmpty(p.ScheduleCron))
                {
                    try
                    {
                        CronExpression.ValidateExpression(p.ScheduleCron);
                    }
                    catch (FormatException e)
                    {
                        throw ErrorException.CronIncorrectFormat(schedule.Name, schedule.Id, p.ScheduleCron, e.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Earliest next fire time among the on job's triggers, or null when none has one. Sorting
        /// and taking the first entry gives the minimum.
        /// </summary>
        public DateTimeOffset? NextTimeTrigger(Guid scheduleId)
        {
            var triggers = this.scheduler.GetTriggersOfJob(CreateOnJobKey(scheduleId)).GetAwaiter().GetResult();
            var times = new List<DateTimeOffset>();
            foreach (var trigger in triggers)
            {
                var nextTime = trigger.GetNextFireTimeUtc();
                if (nextTime.HasValue) times.Add(nextTime.Value);
            }
            times.Sort();
            if (times.Any()) return times.First();
            return null;
        }

        /// <summary>
        /// Distinct on and off keys per schedule in the default group, so both jobs can exist at
        /// once; the off trigger reuses the off job's name as its trigger key.
        /// </summary>
        private static JobKey CreateOnJobKey(Guid id)
        {
            return new JobKey("on" + id);
        }

        private static JobKey CreateOffJobKey(Guid id)
        {
            return new JobKey("off" + id);
        }

        /// <summary>
        /// A duration under one second switches off immediately, without a job.
        /// </summary>
        private void ScheduleOffTrigger(Schedule schedule, TimeSpan duration)
        {
            lock (locksValueRecycler.GetValue(schedule.Id))
            {
                if (duration < TimeSpan.FromSeconds(1))
                {
                    CallOffAction(schedule.Id, schedule.Priority);
                    return;
                }

                var key = CreateOffJobKey(schedule.Id);

                var trigger = TriggerBuilder.Create()
                    .WithIdentity(key.Name)
                    .StartAt(DateTimeOffset.UtcNow + duration)
                    .WithPriority(Constans.LOW_PRIORITY)
                    .Build();

                var current = scheduler.GetTrigger(new TriggerKey(key.Name)).GetAwaiter().GetResult();
                // An existing off trigger is replaced only by a later one, so overlapping periods
                // extend the on time and never cut it short. For example, an existing off at 12:00
                // is kept against a new 11:45 but replaced by 12:30.
                if (current == null || current.StartTimeUtc < trigger.StartTimeUtc)
                {
                    logger.Write(LogLevel.Debug, "ScheduleEngine.TriggerOff - Set off trigger for {0}", new object[] { schedule.Id });

                    var map = new JobDataMap(jobInitData);

                    map.Add(Constans.SCHEDULE, schedule);
                    map.Add(Constans.ACTION, new Action<Guid, uint>(CallOffAction));

                    var job = JobBuilder.Create<ScheduleOffJob>()
                        .WithIdentity(key)
                        .SetJobData(map)
                        .Build();

                    // Off triggers use LOW_PRIORITY (1) while on triggers use at least 3, so at
                    // equal fire times the on job runs first.
                    scheduler.ScheduleJob(job, new HashSet<ITrigger>() { trigger }, true).GetAwaiter().GetResult();
                }
            }
        }

        /// <summary>
        /// The map carries the shared provider and logger plus this schedule and the on and off
        /// callbacks that ScheduleOnJob reads by the Constans keys.
        /// </summary>
        private IJobDetail CreateJob(Schedule schedule, JobKey key)
        {
            var map = new JobDataMap(jobInitData);

            map.Add(Constans.SCHEDULE, schedule);
            map.Add(Constans.ACTION, new Action<Guid, uint>(CallOnAction));
            map.Add(Constans.TRIGGER_OFF, new Action<Schedule, TimeSpan>(ScheduleOffTrigger));

            return JobBuilder.Create<ScheduleOnJob>()
                .WithIdentity(key)
                .SetJobData(map)
                .StoreDurably(true)
                .Build();
        }

        /// <summary>
        /// A period counts as running when it started before now and its end is still in the
        /// future. With a start at 10:00, a duration of 2h and now 11:30, the end is 12:00, so it
        /// returns true with 30 minutes left and a start time of 10:00; at 12:30 it returns false.
        /// </summary>
        public bool ShouldRunNow(DateTimeOffset? previousFireTime, Period period, DateTimeOffset now, out DateTimeOffset? startTime, out TimeSpan? runNowDuration)
        {
            startTime = null;
            runNowDuration = null;

            if (previousFireTime.HasValue && previousFireTime < now)
            {
                var end = previousFireTime + period.Duration;
                if (end > now)
                {
                    runNowDuration = end - now;
                    startTime = previousFireTime;
                }
            }
            return runNowDuration.HasValue;
        }

        private IEnumerable<ITrigger> CreateTriggers(Schedule schedule, DateTimeOffset now, out DateTimeOffset? startTime, out TimeSpan? runNowDuration)
        {
            List<ITrigger> ret = new List<ITrigger>(schedule.Periods.Length);
            runNowDuration = null;
            startTime = null;

            foreach (var period in schedule.Periods)
            {
                var triggerMap = new JobDataMap();
                triggerMap.Add(Constans.DURATION, period.Duration);

                // The priority adds the schedule's Priority to HIGH_PRIORITY, so Daily triggers
                // get 3 and SpecificDate triggers get 7.
                var trigger = TriggerBuilder.Create()
                    .WithIdentity(Guid.NewGuid().ToString())
                    .UsingJobData(triggerMap)
                    .WithPriority(Constans.HIGH_PRIORITY + (int)schedule.Priority);

                if (!string.IsNullOrEmpty(period.ScheduleCron))
                {
                    trigger = trigger.WithCronSchedule(period.ScheduleCron);
                    trigger = trigger.StartNow();
                }
                else
                {
                    // Quartz's repeat count excludes the first firing, so a RepeatCount of 2 fires
                    // three times.
                    if (period.ScheduleInterval.RepeatCount != null)
                    {
                        trigger = trigger.WithSimpleSchedule(s =>
                        {
                            s.WithInterval(period.ScheduleInterval.Interval)
                                .WithRepeatCount(period.ScheduleInterval.RepeatCount.Value);
                        });
                    }
                    else
                    {
                        trigger = trigger.WithSimpleSchedule(s =>
                        {
                            s.WithInterval(period.ScheduleInterval.Interval).RepeatForever();
                        });
                    }

                    trigger = trigger.StartAt(period.ScheduleInterval.StartTime);
                }

                var triggerRealized = trigger.Build();

                DateTimeOffset? previousStart;
                DateTimeOffset? nextStart;

                if (!string.IsNullOrEmpty(period.ScheduleCron))
                {
                    var cronExp = new CronExpression(period.ScheduleCron);
                    // The first fire time after now minus the duration is the earliest start that
                    // may still be running; ShouldRunNow then checks whether its window covers
                    // now.
                    previousStart = cronExp.GetNextValidTimeAfter(now - period.Duration);
                    nextStart = cronExp.GetNextValidTimeAfter(DateTimeOffset.UtcNow);
                }
                else
                {
                    previousStart = triggerRealized.GetFireTimeAfter(now - period.Duration);
                    nextStart = triggerRealized.GetFireTimeAfter(DateTimeOffset.UtcNow);
                }

                if (this.ShouldRunNow(previousStart, period, now, out DateTimeOffset? pt, out TimeSpan? duration))
                {
                    // The longest remaining duration and the latest start time are kept
                    // independently, so they may come from different periods.
                    if (!runNowDuration.HasValue || duration.Value > runNowDuration.Value)
                    {
                        runNowDuration = duration;
                    }

                    if (!startTime.HasValue || startTime.Value < pt)
                    {
                        startTime = pt;
                    }
                }

                // Triggers that will never fire again are not returned.
                if (nextStart != null)
                {
                    ret.Add(triggerRealized);
                }
            }

            return ret;
        }

        /// <summary>
        /// Raises on only on an off-to-on change and only while the id is still scheduled.
        /// </summary>
        private void CallOnAction(Guid id, uint priority)
        {
            if (scheduleTriggersState.TryGetValue(id, out StateHolder state))
            {
                if (!state.IsOn)
                {
                    state.IsOn = true;
                    NotifyOn(id, priority);
                }
            }
        }

        /// <summary>
        /// Raises off only on an on-to-off change, so a late off job after UnSchedule or a repeated
        /// off does nothing.
        /// </summary>
        private void CallOffAction(Guid id, uint priority)
        {
            if (scheduleTriggersState.TryGetValue(id, out StateHolder state))
            {
                if (state.IsOn)
                {
                    state.IsOn = false;
                    NotifyOff(id, priority);
                }
            }
        }

        private void NotifyOn(Guid id, uint priority)
        {
            OnSchedule?.Invoke(id, priority, default(DateTime?), false, true);
        }

        private void NotifyOff(Guid id, uint priority)
        {
            OnSchedule?.Invoke(id, priority, default(DateTime?), false, false);
        }
    }
}
