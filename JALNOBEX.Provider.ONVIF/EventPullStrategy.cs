/*
 * Empty abstract base marking pull-style receivers of IEventReceiverStrategy.
 */
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public abstract class EventPullStrategy : IEventReceiverStrategy
    {
    }
}
