/*
 * Lets implementers raise each SystemEvent to NewEvent subscribers.
 */
using System;

namespace JALNOBEX.Common.Events
{

    public interface IEventListener
    {
        event Action<SystemEvent> NewEvent;
    }

}
