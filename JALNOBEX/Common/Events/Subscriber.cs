/*
 * Delivers one subscriber's events: OnEvent queues them, and a worker task launched by Start pulls
 * batches of up to 100 and hands them to the callback. When SendInitialized sets the replay flag,
 * the worker copies the shared store, queues a snapshot marker and replays the copy ordered by
 * time. It then drains the queue up to that marker, skipping stored-state events that are no newer
 * than their snapshot copy. A second marker only wakes the worker and is never delivered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Events
{
    internal class Subscriber
    {
        private readonly Action<SystemEvent> onEvent;
        /// <summary>
        /// Holds at most 10000 messages; the worker is its only consumer, also during a replay.
        /// </summary>
        private readonly AsyncProducerOneConsumerBulkItems<SystemEvent> queue;

        /// <summary>
        /// Owned by EventDistributer and shared by all subscribers; it is only read here, through
        /// GetSnapshot.
        /// </summary>
        private readonly ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent> eventsStore;
        private readonly DumpLogger dumpLogger;
        /// <summary>
        /// Queued right after the snapshot is taken, so any event ahead of it in the queue may
        /// already be reflected in the snapshot.
        /// </summary>
        private Guid snapshotMarkerGuid = Guid.Parse("DeadBeaf-1000-0000-0000-000000000000");
        /// <summary>
        /// Queued by SendInitialized to end the worker's current wait early; it is skipped wherever
        /// it is dequeued.
        /// </summary>
        private Guid awakeQueueMarkerGuid = Guid.Parse("DeadBeaf-2000-0000-0000-000000000000");

        /// <summary>
        /// Set on the caller's thread and cleared on the worker; marked volatile so the worker
        /// reads the latest value.
        /// </summary>
        private volatile bool sendInitialized;
        private ILogger logger = null;
        public Guid ID { get; private set; }

        public Subscriber(Guid subscriberId, Action<SystemEvent> onEvent, ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent> eventsStore)
        {
            if (onEvent == null) throw new ArgumentNullException("onEvent");
            if (eventsStore == null) throw new ArgumentNullException("eventsStore");

            ID = subscriberId;
            logger = TenantLocator.ResolveLog("AppServer.Notifications.EventDistributer");
            dumpLogger = TenantLocator.Resolve<DumpLogger>();
            this.eventsStore = eventsStore;
            this.onEvent = onEvent;
            queue = new AsyncProducerOneConsumerBulkItems<SystemEvent>(maxQueueMessagesCount: 10000);
        }

        public void OnEvent(SystemEvent systemEvent)
        {
            if (systemEvent.EventType == EventType.VMD)
            {
                dumpLogger.LogVmdEvent(systemEvent.OriginId, "Subscriber", "OnEvent", systemEvent.SourceId, systemEvent.EventState);
            }
            queue.Add(systemEvent);
        }

        public void Start()
        {
            Task.Run(() => SubscriberWorker());
        }

        /// <summary>
        /// Each batch wait is bounded by a 10-second timeout, so the replay flag is checked again
        /// at regular intervals.
        /// </summary>
        private async Task SubscriberWorker()
        {
            const int bulkSize = 100;
            var eventsArray = new SystemEvent[bulkSize];
            var timeout = TimeSpan.FromSeconds(10);
            try
            {
                while (true)
                {
                    if (sendInitialized)
                    {
                        // Cleared before the replay starts, so a SendInitialized call that arrives
                        // during the replay sets it again and triggers another replay.
                        sendInitialized = false;

                        await SendInitializedImplementation();
                    }

                    var itemsCount = await queue.GetAsync(eventsArray, bulkSize, timeout);
                    for (var i = 0; i < itemsCount; i++)
                    {
                        var systemEvent = eventsArray[i];
                        if (systemEvent.EventType == EventType.VMD)
                        {
                            dumpLogger.LogVmdEvent(systemEvent.OriginId, "Subscriber", "SubscriberWorker", systemEvent.SourceId, systemEvent.EventState);
                        }

                        if (systemEvent.SourceId == awakeQueueMarkerGuid) continue;
                        onEvent?.Invoke(systemEvent);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (Exception exception)
            {
                // Any other exception ends the loop after it is logged, and from then on nothing
                // more reaches this subscriber's callback.
                logger.Error("System Event distributer's subscriber failed at something. ", exception);
            }
        }

        /// <summary>
        /// Example: the snapshot holds key K at time 10:00, and the queue holds K at 09:59 and K at
        /// 10:01 before the marker. The first is dropped and the second delivered, while PULSE
        /// events are always delivered. The wait has no timeout because the marker is already in
        /// the queue.
        /// </summary>
        private async Task SendInitializedImplementation()
        {
            const int bulkSize = 100;
            var eventsArray = new SystemEvent[bulkSize];
            var snapshot = GetSnapshot();
            queue.Add(new SystemEvent { EventType = EventType.Unknown, SourceId = snapshotMarkerGuid });

            foreach (var systemEvent in snapshot.Values.OrderBy(item => item.Time))
            {
                onEvent?.Invoke(systemEvent);
            }

            var markerFound = false;
            while (!markerFound)
            {
                var itemsCount = await queue.GetAsync(eventsArray, bulkSize, System.Threading.Timeout.InfiniteTimeSpan);
                for (var i = 0; i < itemsCount; i++)
                {
                    var systemEvent = eventsArray[i];
                    if (systemEvent.SourceId == awakeQueueMarkerGuid) continue;
                    if (systemEvent.EventType == EventType.Unknown && systemEvent.SourceId == snapshotMarkerGuid)
                    {
                        markerFound = true;
                        continue;
                    }
                    if (systemEvent.EventMode == EventMode.PULSE)
                    {
                        onEvent?.Invoke(systemEvent);
                        continue;
                    }

                    var key = new ComplexKey<EventType, SourceType, Guid>(systemEvent.EventType,
                                                                          systemEvent.SourceType,
                                                                          systemEvent.SourceId);
                    SystemEvent snapshotEvent;
                    if (snapshot.TryGetValue(key, out snapshotEvent))
                    {
                        if (systemEvent.Time <= snapshotEvent.Time)
                        {
                            continue;
                        }
                    }

                    onEvent?.Invoke(systemEvent);
                }
            }
        }

        public void SendInitialized()
        {
            SendInitialized(null);
        }

        /// <summary>
        /// Sends the additional events right away on the caller's thread, as a single event or
        /// wrapped in an aggregate when there are several. It then sets the replay flag and wakes
        /// the worker.
        /// </summary>
        public void SendInitialized(IEnumerable<SystemEvent> additionalEvents)
        {
            if (additionalEvents != null && additionalEvents.Any())
            {
                SystemEvent eventsToSend;
                if (additionalEvents.Count() == 1)
                {
                    eventsToSend = additionalEvents.First();
                }
                else
                {
                    eventsToSend = new SystemEvent
                    {
                        EventType = EventType.AggrigateEvent,
                        AggrigateEvents = additionalEvents.ToArray(),
                        Time = DateTime.UtcNow,
                        Operation = EventOperation.Initialized
                    };
                }

                onEvent?.Invoke(eventsToSend);
            }

            sendInitialized = true;
            queue.Add(new SystemEvent {EventType = EventType.Unknown, SourceId = awakeQueueMarkerGuid});
        }

        public void Dispose()
        {
            queue?.Dispose();
        }

        /// <summary>
        /// Copies the live store entry by entry, so later store changes do not affect a replay
        /// already in progress.
        /// </summary>
        private ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent> GetSnapshot()
        {
            var snapshot = new ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent>();
            foreach (var storeEvent in eventsStore)
            {
                snapshot.TryAdd(storeEvent.Key, storeEvent.Value);
            }
            return snapshot;
        }
    }
}
