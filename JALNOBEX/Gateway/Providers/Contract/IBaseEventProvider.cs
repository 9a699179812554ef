/*
 * Declares the system-event callback and the base interface that stream providers extend.
 */
using JALNOBEX.Common.Events;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public delegate void OnEvent(SystemEvent sysEvent);

    public interface IBaseEventProvider
    {
        event OnEvent onEvent;
    }
}
