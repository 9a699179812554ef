/*
 * Fans events from one listener out to many subscribers while keeping a store of the latest state
 * per event type, source type and source id. Each incoming event passes through
 * StoreAndRemoveEventsState, which updates or prunes the store and flags repeats. It then goes
 * through the optional filter and on to every subscriber's queue. Subscribers share the same store
 * dictionary and copy it to replay current state when they register or when SendInitialEvents is
 * called. ResetEvents ends all stored events of one NVR origin and pushes them out as a single
 * aggregate event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Events
{
    public class EventDistributer
    {
        private readonly EventListener eventListener;
        private readonly EventFilter filter;
        private readonly OriginType defaultOrigin;
        private readonly DumpLogger dumpLogger;

        // key: event type, val - SystemEvent
        private readonly ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent> eventsStore = new ConcurrentDictionary<ComplexKey<EventType, SourceType, Guid>, SystemEvent>();
        /// <summary>
        /// Keyed by subscriber id; ProcessEvent and ResetEvents enumerate it while Register and
        /// Unregister may add or remove entries on other threads.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, Subscriber> subscribers = new ConcurrentDictionary<Guid, Subscriber>();

        /// <summary>
        /// Throws on a null listener; filter may be null, in which case nothing is omitted. Hooking
        /// NewEvent here means every event the listener raises from now on runs ProcessEvent
        /// synchronously on the raising thread.
        /// </summary>
        public EventDistributer(EventListener eventListener, OriginType defaultOrigin, EventFilter filter)
        {
            if (eventListener == null) throw new ArgumentNullException("eventListener");
            this.defaultOrigin = defaultOrigin;
            this.filter = filter;
            this.eventListener = eventListener;
            this.eventListener.NewEvent += OnIncomingEvent;
            dumpLogger = TenantLocator.Resolve<DumpLogger>();
        }

        private void OnIncomingEvent(SystemEvent systemEvent)
        {
            ProcessEvent(systemEvent);
        }

        /// <summary>
        /// Unpacks aggregate events so onEvent sees single events only, e.g. a ResetEvents batch of
        /// three ended events arrives as three separate calls.
        /// </summary>
        public void RegisterNoAggrigate(Guid subscriberId, Action<SystemEvent> onEvent)
        {
            Register(subscriberId, e =>
            {
                if (e.EventType == EventType.AggrigateEvent)
                {
                    e.AggrigateEvents.ForEach(onEvent);
                }
                else
                {
                    onEvent.Invoke(e);
                }
            });
        }

        /// <summary>
        /// With a duplicate id, TryAdd keeps the earlier entry, so the new subscriber is started
        /// but is not reached by ProcessEvent or Unregister.
        /// </summary>
        public void Register(Guid subscriberId, Action<SystemEvent> onEvent)
        {
            var subscriber = new Subscriber(subscriberId, onEvent, eventsStore);
            subscribers.TryAdd(subscriberId, subscriber);

            // Called before Start, so the replay flag is already set when the worker first checks
            // it, and the initial events reach the callback before any replayed or queued event.
            subscriber.SendInitialized(GetInitialEventsToSendFirst());
            subscriber.Start();
        }

        /// <summary>
        /// Unknown ids are ignored; the subscriber's queue is disposed after it leaves the
        /// dictionary.
        /// </summary>
        public void Unregister(Guid subscriberId)
        {
            Subscriber subscriber;
            if (subscribers.TryRemove(subscriberId, out subscriber))
            {
                subscriber.Dispose();
            }
        }

        /// <summary>
        /// The base class supplies no initial events, so SendInitialized then only schedules the
        /// snapshot replay.
        /// </summary>
        protected virtual IEnumerable<SystemEvent> GetInitialEventsToSendFirst()
        {
            return new SystemEvent[0];
        }

        /// <summary>
        /// Sends the initial events again and schedules another snapshot replay for a registered
        /// subscriber; unknown ids are ignored.
        /// </summary>
        public void SendInitialEvents(Guid subscriberId)
        {
            Subscriber subscriber;
            if (subscribers.TryGetValue(subscriberId, out subscriber))
            {
                subscriber.SendInitialized(GetInitialEventsToSendFirst());
            }
        }

        /// <summary>
        /// Unhooks from the listener before disposing it, so no further event reaches ProcessEvent;
        /// subscribers are disposed but stay in the dictionary.
        /// </summary>
        public void Dispose()
        {
            eventListener.NewEvent -= OnIncomingEvent;
            eventListener.Dispose();

            foreach (var subscriber in subscribers)
            {
                subscriber.Value.Dispose();
            }
        }

        /// <summary>
        /// Steps run in a fixed order: store update and duplicate check, then filter, then origin
        /// defaulting, then fan-out. Because the store is updated first, an event the filter omits
        /// still changes the stored state. Exceptions are caught and not passed back to the
        /// listener; only VMD events leave a trace of them.
        /// </summary>
        private void ProcessEvent(SystemEvent systemEvent)
        {
            try
            {
                if (systemEvent.EventType == EventType.VMD)
                {
                    dumpLogger.LogVmdEvent(systemEvent.OriginId, "EventDistributer", "ProcessEvent",
                                           systemEvent.SourceId, systemEvent.EventState);
                }

                bool isDuplicateEvent;
                StoreAndRemoveEventsState(systemEvent, out isDuplicateEvent);
                if (isDuplicateEvent)
                {
                    if (systemEvent.EventType == EventType.VMD)
                    {
                        dumpLogger.LogVmdEvent(systemEvent.OriginId, "EventDistributer", "ProcessEvent (isDuplicateEvent)",
                                               systemEvent.SourceId, systemEvent.EventState);
                    }
                    return;
                }

                if (filter != null && filter.Omit(systemEvent))
                {
                    if (systemEvent.EventType == EventType.VMD)
                    {
                        dumpLogger.LogVmdEvent(systemEvent.OriginId, "EventDistributer", "ProcessEvent (filter)",
                                               systemEvent.SourceId, systemEvent.EventState);
                    }
                    return;
                }

                // Runs after the store update and before fan-out, so subscribers never see Unknown
                // as the origin type.
                if (systemEvent.OriginType == OriginType.Unknown)
                {
                    systemEvent.OriginType = defaultOrigin;
                }

                // Only enqueues; each callback runs later on that subscriber's worker task.
                foreach (var subscriber in subscribers.Values)
                {
                    subscriber.OnEvent(systemEvent);
                }

                if (systemEvent.EventType == EventType.VMD)
                {
                    dumpLogger.LogVmdEvent(systemEvent.OriginId, "EventDistributer", "ProcessEvent(finish)",
                                           systemEvent.SourceId, systemEvent.EventState);
                }
            }
            catch (Exception exception)
            {
                if (systemEvent.EventType == EventType.VMD)
                {
                    dumpLogger.LogVmdEvent(systemEvent.OriginId, "EventDistributer", String.Format("ProcessEvent(Exception){0}",exception),
                                           systemEvent.SourceId, systemEvent.EventState);
                }
            }
        }

        /// <summary>
        /// KeepAlive never touches the store and is never a duplicate. Deleted drops every stored
        /// entry for the source across all event types. KeepLastState events replace the entry for
        /// their type, source type and source id. Other events in state End remove that entry, and
        /// all remaining events leave the store unchanged.
        /// </summary>
        private void StoreAndRemoveEventsState(SystemEvent systemEvent, out bool isDuplicateEvent)
        {
            isDuplicateEvent = false;

            if (systemEvent.EventType == EventType.KeepAlive) return;

            if (systemEvent.Operation == EventOperation.Deleted)
            {
                RemoveEvents(key => key.Y == systemEvent.SourceType && key.Z == systemEvent.SourceId);
            }
            else
            {
                if (systemEvent.KeepLastState)
                {
                    var key = new ComplexKey<EventType, SourceType, Guid>(systemEvent.EventType, systemEvent.SourceType, systemEvent.SourceId);
                    SystemEvent systemState;
                    if (eventsStore.TryGetValue(key, out systemState))
                    {
                        // A repeat is flagged only when the stored event is VMD or ONOFF; e.g. two
                        // ONOFF events with the same state and equal extra data in a row cause the
                        // second to be dropped.
                        if ((systemState.EventType == EventType.VMD || systemState.EventMode == EventMode.ONOFF) && systemState.EventState == systemEvent.EventState
                            && IsExtraDataEqual(systemState.ExtraData, systemEvent.ExtraData))
                        {
                            isDuplicateEvent = true;
                            return;
                        }
                    }

                    // The event itself is changed before it is stored, so snapshot replays carry
                    // the Initialized operation.
                    systemEvent.Operation = EventOperation.Initialized;

                    eventsStore[key] = systemEvent;
                }
                else if (systemEvent.EventState == EventState.End)
                {
                    var key = new ComplexKey<EventType, SourceType, Guid>(systemEvent.EventType, systemEvent.SourceType, systemEvent.SourceId);
                    SystemEvent systemState;
                    eventsStore.TryRemove(key, out systemState);
                }
            }
        }

        /// <summary>
        /// Entry order does not matter: [a, b] and [b, a] compare as equal, since lengths must
        /// match and each entry of first needs one in second with the same key, value and
        /// description.
        /// </summary>
        private bool IsExtraDataEqual(KeyValue[] first, KeyValue[] second)
        {
            if (first == null && second == null) return true;
            // With exactly one side null, null counts as empty: null against [] is equal, while
            // null against [x] is not.
            if (first == null || second == null) return (first == null ? 0 : first.Length) == (second == null ? 0 : second.Length);

            return first.Length == second.Length && first.All(x => second.Any(y => y.Value == x.Value && y.Description == x.Description && y.Key == x.Key));
        }

        /// <summary>
        /// Matching keys are collected in one pass and removed in a second; TryRemove simply skips
        /// a key another thread removed in between.
        /// </summary>
        private void RemoveEvents(Func<ComplexKey<EventType, SourceType, Guid>, bool> filterEvent)
        {
            var removeEventsKeys = new List<ComplexKey<EventType, SourceType, Guid>>();
            foreach (var key in eventsStore.Keys)
            {
                if (filterEvent.Invoke(key))
                    removeEventsKeys.Add(key);
            }

            foreach (var removeKey in removeEventsKeys)
            {
                SystemEvent systemEvent;
                eventsStore.TryRemove(removeKey, out systemEvent);
            }
        }

        /// <summary>
        /// Removes each stored NVR-origin event of this nvrId, except DeviceStatus and the excluded
        /// types, marks it End and sends all of them as one aggregate event. The query is lazy and
        /// runs over the live store during the loop; only entries this call actually removes are
        /// reported.
        /// </summary>
        public void ResetEvents(Guid nvrId, IEnumerable<EventType> excludeEvents = null)
        {
            // clean all the events which is relevant to this nvr
            var events = eventsStore.Where(x => x.Value.OriginId == nvrId && x.Value.OriginType == OriginType.NVR
                                                && x.Value.EventType != EventType.DeviceStatus);
            if (excludeEvents != null)
            {
                events = events.Where(e => excludeEvents.All(eventType => e.Value.EventType != eventType));
            }

            List<SystemEvent> endedEvents = new List<SystemEvent>();
            foreach (var event1 in events)
            {
                SystemEvent systemEvent;
                if (eventsStore.TryRemove(event1.Key, out systemEvent))
                {
                    systemEvent.EventState = EventState.End;
                    endedEvents.Add(systemEvent);
                }
            }
            // If nothing was removed, subscribers receive nothing.
            if (endedEvents.Any() == false) return;

            //send the items to all subscribers
            var eventsArray = endedEvents.ToArray();
            // Each subscriber gets its own aggregate object, but all of them share one array of
            // ended events.
            foreach (var subscriber in subscribers.Values)
            {
                subscriber.OnEvent(new SystemEvent
                {
                    EventType = EventType.AggrigateEvent,
                    AggrigateEvents = eventsArray,
                    Time = DateTime.UtcNow,
                    Operation = EventOperation.Initialized
                });
            }
        }
    }
}
