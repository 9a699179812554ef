/*
 * Empty abstract base marking push-style event receivers; it adds nothing to
 * IEventReceiverStrategy.
 */
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Utilities;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF
{
    public abstract class EventPushStrategy : IEventReceiverStrategy
	{
	}
}
