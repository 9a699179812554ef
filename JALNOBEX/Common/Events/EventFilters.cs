/*
 * Event filters in which Omit returning true means the event is dropped. NvrEventFilter drops
 * DeviceStatus and KeepAlive events whatever their scope, PublicEventFilter keeps only
 * Public-scope events, and SystemEventFilter keeps the System and Public scopes.
 */
namespace JALNOBEX.Common.Events
{
    public abstract class EventFilter
    {
        public abstract bool Omit(SystemEvent systemEvent);
    }


    public class NvrEventFilter : EventFilter
    {
        private System.Guid origin;

        public NvrEventFilter(System.Guid origin)
        {
            this.origin = origin;
        }

        public override bool Omit(SystemEvent systemEvent)
        {
            return systemEvent.EventType == EventType.DeviceStatus ||
                systemEvent.EventType == EventType.KeepAlive;
        }
    }


    public class PublicEventFilter : EventFilter
    {
        public override bool Omit(SystemEvent systemEvent)
        {
            return systemEvent.Scope != EventScope.Public;
        }
    }


    public class SystemEventFilter : EventFilter
    {
        public override bool Omit(SystemEvent systemEvent)
        {
            // Private, Device, Channel and Global scopes are omitted.
            return systemEvent.Scope != EventScope.System &&
                systemEvent.Scope != EventScope.Public;
        }
    }
}
