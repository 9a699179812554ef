/*
 * Runs schedules through a live ScheduleEngine and checks the on/off notifications it raises and
 * when they arrive. The engine reads each schedule by id from the test's `stored` dictionary, so a
 * test can swap an entry to change what the engine sees when a period fires. The engine's event
 * handler pushes each notification into a blocking queue, and `Next` takes them in arrival order
 * with a timeout. Most tests expect an initial notification first, then the period's on and off.
 * Timing asserts allow about 100 ms of clock slack.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;
using JALNOBEX.Scheduling;
using Xunit;

namespace JALNOBEX.Tests.NvrTypes
{
    /// <summary>
    /// Runs schedules through a real ScheduleEngine (Quartz) and records the on/off notifications
    /// it sends, with the time each one came.
    /// </summary>
    public class ScheduleEngineTests : IDisposable
    {
        /// <summary>
        /// One notification as the engine raised it, with `At` recorded on arrival so tests can
        /// compare it with the period's start and end.
        /// </summary>
        private class Note
        {
            public Guid Id;
            public bool Initialize;
            public bool State;
            public DateTime? StartTime;
            public DateTimeOffset At;
        }

        /// <summary>
        /// The engine's loader reads `stored[id]` each time it needs a schedule, so replacing an
        /// entry here changes what a later fire sees.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, Schedule> stored = new ConcurrentDictionary<Guid, Schedule>();
        /// <summary>
        /// Filled from the engine's callback threads and drained by the test thread; `TryTake` with
        /// a timeout lets a test wait for the next notification or prove that none comes.
        /// </summary>
        private readonly BlockingCollection<Note> notes = new BlockingCollection<Note>();
        private readonly ScheduleEngine engine;

        public ScheduleEngineTests()
        {
            // The loader returns a completed task over the dictionary entry, so a lookup for an id
            // that was never added throws `KeyNotFoundException` from the indexer.
            engine = new ScheduleEngine(id => Task.FromResult(stored[id]), Guid.NewGuid(), new NullLog());
            engine.OnSchedule += (id, priority, startTime, initialize, state) =>
                notes.Add(new Note { Id = id, Initialize = initialize, State = state, StartTime = startTime, At = DateTimeOffset.UtcNow });
        }

        public void Dispose()
        {
            // Stops the engine after each test, since xUnit creates a new instance and engine per
            // test.
            engine.ShutDown(JALNOBEX.Common.ShutdownToken.ShutdownType.Stop);
        }

        /// <summary>
        /// Stores a Daily schedule under a fresh id before the engine is given it, so the engine's
        /// loader can find it by id.
        /// </summary>
        private Schedule Add(bool enabled, params Period[] periods)
        {
            var schedule = new Schedule { Id = Guid.NewGuid(), Name = "test", Enabled = enabled, Type = ScheduleType.Daily, Periods = periods };
            stored[schedule.Id] = schedule;
            return schedule;
        }

        private static Period Interval(DateTimeOffset start, TimeSpan every, TimeSpan duration, int? repeat = null)
        {
            return new Period { Duration = duration, ScheduleInterval = new ScheduleInterval { StartTime = start, Interval = every, RepeatCount = repeat } };
        }

        /// <summary>
        /// Waits up to `seconds` for the next notification and fails the test with a message if
        /// none arrives.
        /// </summary>
        private Note Next(int seconds = 10)
        {
            Assert.True(notes.TryTake(out Note note, TimeSpan.FromSeconds(seconds)), "no notification came");
            return note;
        }

        [Fact]
        public void FuturePeriodStartsOffThenTurnsOnAtItsStartAndOffAfterItsDuration()
        {
            // Starts 2 s ahead, repeats hourly and lasts 2 s, so exactly one on at about +2 s and
            // one off at about +4 s fall inside the test.
            var start = DateTimeOffset.UtcNow.AddSeconds(2);
            var schedule = Add(true, Interval(start, TimeSpan.FromHours(1), TimeSpan.FromSeconds(2)));

            engine.Schedule(schedule);

            // The first notification is the initial state, off, because the period has not begun
            // yet.
            var initial = Next();
            Assert.False(initial.State);
            Assert.Equal(start, engine.NextTimeTrigger(schedule.Id).Value, TimeSpan.FromSeconds(1));

            var on = Next();
            Assert.True(on.State);
            Assert.False(on.Initialize);
            Assert.True(on.At >= start.AddMilliseconds(-100), $"on came at {on.At:O}, before the start {start:O}");

            var off = Next();
            Assert.False(off.State);
            Assert.True(off.At >= start.AddSeconds(2).AddMilliseconds(-100), $"off came at {off.At:O}, before the end");
            // The next fire is an hour away, so nothing more may come within a second.
            Assert.False(notes.TryTake(out _, TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public void PeriodInProgressIsOnAtOnceFromItsStart()
        {
            // Began 30 s ago and lasts an hour, so the schedule is already inside its period when
            // it is scheduled.
            var start = DateTimeOffset.UtcNow.AddSeconds(-30);
            var schedule = Add(true, Interval(start, TimeSpan.FromDays(1), TimeSpan.FromHours(1)));

            engine.Schedule(schedule);

            // The on must come within a second, flagged as initialize and carrying the period's
            // real start rather than the time of the notification.
            var on = Next(1);
            Assert.True(on.State);
            Assert.True(on.Initialize);
            Assert.Equal(start.UtcDateTime, on.StartTime.Value, TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void PeriodThatEndedAndDoesNotRepeatNeverFires()
        {
            // With `repeat: 0` the only occurrence started 2 hours ago and lasted 1 minute, so it
            // is long over. The engine must send nothing, not even an initial off, and report no
            // next trigger.
            var schedule = Add(true, Interval(DateTimeOffset.UtcNow.AddHours(-2), TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(1), repeat: 0));

            engine.Schedule(schedule);

            Assert.False(notes.TryTake(out _, TimeSpan.FromSeconds(1)));
            Assert.Null(engine.NextTimeTrigger(schedule.Id));
        }

        [Fact]
        public void CronPeriodFiresOnItsCronAndEndsAfterItsDuration()
        {
            // The cron fires at every third second and each fire lasts 1 s.
            var schedule = Add(true, new Period { ScheduleCron = "0/3 * * * * ?", Duration = TimeSpan.FromSeconds(1) });
            // Scheduled well after one fire and its duration, so it starts off.
            while (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() % 3000 < 1200) Thread.Sleep(50);

            // Example: at 500 ms into a 3 s cycle the loop above sleeps until about 1200 ms. The
            // last fire and its 1 s duration are then over, so the initial notification is off.
            engine.Schedule(schedule);
            // The next trigger must land on a second divisible by 3, and the on must arrive
            // between 100 ms before it and 1.5 s after it.
            var next = engine.NextTimeTrigger(schedule.Id).Value;
            Assert.Equal(0, next.Second % 3);

            Assert.False(Next().State);
            var on = Next();
            Assert.True(on.State);
            Assert.True(on.At >= next.AddMilliseconds(-100) && on.At < next.AddSeconds(1.5), $"on came at {on.At:O}, the cron's fire is {next:O}");
            var off = Next();
            Assert.False(off.State);
            Assert.True(off.At - on.At >= TimeSpan.FromSeconds(0.9), $"off came {(off.At - on.At).TotalMilliseconds} ms after on");
        }

        [Fact]
        public void DisabledScheduleDoesNotTurnOnWhenItsPeriodFires()
        {
            var schedule = Add(true, Interval(DateTimeOffset.UtcNow.AddSeconds(1), TimeSpan.FromHours(1), TimeSpan.FromSeconds(5)));
            engine.Schedule(schedule);
            Assert.False(Next().State);

            // The replacement keeps the id and periods but is disabled, and the engine reads it
            // through the loader when the period fires at +1 s. No on may arrive within 3 s.
            stored[schedule.Id] = new Schedule { Id = schedule.Id, Enabled = false, Periods = schedule.Periods };

            Assert.False(notes.TryTake(out _, TimeSpan.FromSeconds(3)));
        }

        [Fact]
        public void UnScheduleTurnsARunningScheduleOff()
        {
            // Already running: the period began a second ago and lasts an hour.
            var schedule = Add(true, Interval(DateTimeOffset.UtcNow.AddSeconds(-1), TimeSpan.FromDays(1), TimeSpan.FromHours(1)));
            engine.Schedule(schedule);
            Assert.True(Next(1).State);

            engine.UnSchedule(schedule);

            // Unscheduling a running schedule must send an off and leave no next trigger.
            Assert.False(Next(1).State);
            Assert.Null(engine.NextTimeTrigger(schedule.Id));
        }

        [Fact]
        public void ValidateRejectsABadCron()
        {
            var schedule = Add(true, new Period { ScheduleCron = "not a cron", Duration = TimeSpan.FromMinutes(1) });

            // `Validate` is static and needs no engine. An unparsable cron surfaces as an
            // `ErrorException` carrying `CronIncorrectFormat`.
            var e = Assert.Throws<ErrorException>(() => ScheduleEngine.Validate(schedule));

            Assert.Equal(ErrorCodes.CronIncorrectFormat, e.Error.Code);
        }
    }
}
