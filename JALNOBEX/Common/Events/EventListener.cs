/*
 * Subscribes to the tenant's SystemEventPubSub when constructed and re-raises each incoming event
 * through NewEvent unless a filter rejects it. Dispose unsubscribes once.
 */
using System;
using System.Threading;

namespace JALNOBEX.Common.Events
{
    public class EventListener : IDisposable, IEventListener
    {
        private int disposed;
        private readonly SystemEventPubSub eventPubSub;
        private EventFilter[] filters; //ReadOnly if it can be null...

        public event Action<SystemEvent> NewEvent;

        public EventListener()
            : this(null)
        {
        }
        
        /// <summary>
        /// The parameterless constructor passes null here, so filters is null; a call with no
        /// arguments gives an empty array. Both let every event through.
        /// </summary>
        public EventListener(params EventFilter[] filters)
        {
            this.filters = filters;
            this.eventPubSub = TenantLocator.Resolve<SystemEventPubSub>();
            this.eventPubSub.Subscribe(IncomingEvent);
        }

        /// <summary>
        /// An event is dropped as soon as any filter's Omit returns true.
        /// </summary>
        protected virtual void IncomingEvent(SystemEvent systemEvent)
        {
            if (filters != null)
            {
                foreach (EventFilter filter in filters)
                {
                    if (filter.Omit(systemEvent))
                    {
                        return;
                    }
                }
            }
            
            // Copies the delegate so that an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            var onEvent = NewEvent;
            if (onEvent != null)
            {
                onEvent(systemEvent);
            }
        }

        public void Dispose()
        {
            // Only the first Dispose call, even across threads, performs the unsubscribe.
            if (Interlocked.Exchange(ref disposed, 1) == 0)
            {
                if (this.eventPubSub != null)
                {
                    this.eventPubSub.Unsbscribe(IncomingEvent);
                }
            }
        }
    }
}
