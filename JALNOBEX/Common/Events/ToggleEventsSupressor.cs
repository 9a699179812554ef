/*
 * Holds back On/Off toggles per event type, source type and source id so that brief Off periods
 * are hidden. An Off that follows an On is delayed. If a new On arrives within supressTime, both
 * are dropped; otherwise a one-second timer fires the Off. An On that arrives after that fire is
 * queued to a worker that waits for the timer batch to finish.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Pool;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Events
{
    public class ToggleEventsSupressor : IDisposable
    {
        private readonly Timer timer;
        private readonly ManualResetEvent resetEvent = new ManualResetEvent(true);
        private readonly ConcurrentPool<EventContainer> containersPool;
        private readonly ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, EventContainer> offEvents;
        /// <summary>
        /// Keys whose On has passed through; only an Off with an entry here is delayed, and
        /// delaying it removes the entry.
        /// </summary>
        private readonly ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, byte> onState;
        /// <summary>
        /// On events whose Off the timer already fired; the worker delivers them so that they
        /// follow that Off.
        /// </summary>
        private readonly BlockingCollection<SystemEvent> pendingOnEvents;
        private readonly Action<SystemEvent> eventAction;
        private readonly Task pendingOnTask;
        private readonly TimeSpan supressTime;
        private readonly ILogger log;
        private bool disposed;


        public ToggleEventsSupressor(Action<SystemEvent> action, TimeSpan supressTime, ILogger log = null)
        {
            containersPool = new ConcurrentPool<EventContainer>(pool => new EventContainer(),
                container =>
                {
                    container.Pending = false;
                    container.Event = default(SystemEvent);
                }, 50, 1000, false);
            this.log = log;
            this.supressTime = supressTime;
            offEvents = new ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, EventContainer>();
            pendingOnEvents = new BlockingCollection<SystemEvent>(new ConcurrentQueue<SystemEvent>());
            onState = new ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, byte>();
            eventAction = action;
            // Ticks start after one second and repeat every second, so an Off fires between
            // supressTime and about one second later.
            timer = new Timer(OnTimeout, null, 1000, 1000);
            pendingOnTask = Task.Run(() => FirePendingOnEvents());
        }


        ~ToggleEventsSupressor()
        {
            Dispose(false);
        }


        private void OnTimeout(object state)
        {
            // Closing the gate stops FirePendingOnEvents from delivering an On before the Offs of
            // this batch have fired.
            resetEvent.Reset();
            var now = DateTime.UtcNow;
            // Age is measured from the event's own Time: with supressTime of 5 s, an Off stamped
            // 10:00:00 fires on the first tick at or after 10:00:05.
            Parallel.ForEach(
                offEvents.Where(e => e.Value.Event.EventState == EventState.Off && e.Value.Event.Time.Add(supressTime) <= now)
                    .Select(e =>
                    {
                        e.Value.Pending = true;
                        return e.Value.Event;
                    }), e => eventAction.Invoke(e));
            resetEvent.Set();
            foreach (var key in offEvents.Where(e => e.Value.Pending))
            {
                EventContainer removedEvent;
                // If a Push of the matching On runs between marking and this removal, it takes the
                // container first, so TryRemove fails and the warning is logged.
                if (offEvents.TryRemove(key.Key, out removedEvent))
                {
                    containersPool.PushBack(removedEvent);
                }
                else
                {
                    log?.Warn($"{nameof(ToggleEventsSupressor)} - {nameof(OnTimeout)}: " +
                              "Off event missing, could not be removed from list.");
                }
            }
        }


        public void Push(SystemEvent e)
        {
            var key = new ComplexKey<EventType, SourceType, Guid>(e.EventType, e.SourceType, e.SourceId);

            if (e.EventState == EventState.On)
            {
                // register on_state event..
                onState[key] = 0;
                // test if off-event is pending
                EventContainer container;
                // Example: an On fires and the following Off is held; a second On within
                // supressTime removes the unfired Off, so neither that Off nor this On is
                // delivered.
                if (!offEvents.TryRemove(key, out container))
                {
                    eventAction.Invoke(e);
                    return;
                }
                // The timer has already fired the Off, so this On must also be delivered, but only
                // after the current batch.
                if (container.Pending)
                    pendingOnEvents.Add(e);
                containersPool.PushBack(container);
                return;
            }
            // An Off without a preceding On is passed straight through.
            byte b;
            // test if coupled on-event registered
            if (!onState.TryRemove(key, out b))
            {
                eventAction.Invoke(e);
                return;
            }
            var evntCntr = containersPool.Get();
            evntCntr.Event = e;

            offEvents[key] = evntCntr;
        }


        private void FirePendingOnEvents()
        {
            while (!disposed)
            {
                resetEvent.WaitOne();
                var eventItem = pendingOnEvents.Take();
                // Waiting again after Take covers a timer batch that began while Take was blocked.
                resetEvent.WaitOne();
                eventAction.Invoke(eventItem);
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
            resetEvent.Set();
            timer?.Dispose();
        }
    }


    internal class EventContainer
    {
        public bool Pending { get; set; }
        public SystemEvent Event { get; set; }
    }
}
