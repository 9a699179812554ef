using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;
using JALNOBEX.Recording.Manager;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The pre-alarm queue (GopFramesQueue inside PreAlarmFilter): frames without motion wait in
    /// whole GOPs, and motion sends the waiting frames on in order.
    /// </summary>
    public class PreAlarmFilterTests
    {
        private static readonly DateTime Start = new DateTime(2024, 1, 1, 10, 0, 0, DateTimeKind.Utc);

        private readonly List<int> passedSeconds = new List<int>();

        private PreAlarmFilter CreateFilter(TimeSpan memory, int queueSize)
        {
            var filter = new PreAlarmFilter(memory, queueSize, null, new ActivityAgrigator());
            filter.SetTermination(frame => { lock (this.passedSeconds) this.passedSeconds.Add((int)(frame.Time - Start).TotalSeconds); });
            return filter;
        }

        private static Frame NewFrame(int second, bool key, bool motion = false)
        {
            var type = key ? FrameType.I : FrameType.P;
            if (motion)
                type |= FrameType.Event;
            return new Frame { Type = type, Time = Start.AddSeconds(second) };
        }

        private int[] WaitForPassed(int count)
        {
            var deadline = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < deadline)
            {
                lock (this.passedSeconds)
                {
                    if (this.passedSeconds.Count >= count)
                        return this.passedSeconds.ToArray();
                }
                Thread.Sleep(10);
            }
            lock (this.passedSeconds)
                return this.passedSeconds.ToArray();
        }

        [Fact]
        public void FramesWithoutMotionWaitAndAreSentInOrderWithTheFirstMotionFrame()
        {
            var filter = this.CreateFilter(TimeSpan.FromMinutes(1), 100);

            filter.Process(NewFrame(0, key: true));
            filter.Process(NewFrame(1, key: false));
            filter.Process(NewFrame(2, key: false));
            Assert.Empty(this.passedSeconds);

            filter.Process(NewFrame(3, key: false, motion: true));

            Assert.Equal(new[] { 0, 1, 2, 3 }, this.WaitForPassed(4));
        }

        [Fact]
        public void AFullQueueDropsItsOldestGopSoItStillStartsOnAKeyFrame()
        {
            var filter = this.CreateFilter(TimeSpan.FromMinutes(1), 4);

            filter.Process(NewFrame(0, key: true));
            filter.Process(NewFrame(1, key: false));
            filter.Process(NewFrame(2, key: false));
            filter.Process(NewFrame(3, key: true));
            filter.Process(NewFrame(4, key: false));
            filter.Process(NewFrame(5, key: false, motion: true));

            Assert.Equal(new[] { 3, 4, 5 }, this.WaitForPassed(3));
        }

        [Fact]
        public void AGopOlderThanThePreAlarmTimeIsDroppedOnlyWhileAnotherGopIsQueued()
        {
            var filter = this.CreateFilter(TimeSpan.FromSeconds(2), 100);

            filter.Process(NewFrame(0, key: true));
            // Three seconds after the key frame, but the only GOP queued is kept.
            filter.Process(NewFrame(3, key: false));
            filter.Process(NewFrame(4, key: true));
            filter.Process(NewFrame(5, key: false));
            // The first GOP ended when the key frame at 4 came; at 6 it is two seconds old and
            // is dropped.
            filter.Process(NewFrame(6, key: false));
            filter.Process(NewFrame(7, key: false, motion: true));

            Assert.Equal(new[] { 4, 5, 6, 7 }, this.WaitForPassed(4));
        }
    }
}
