/*
 * Contract for publishing one SystemEvent at a time; publishers are also disposable.
 */
using System;

namespace JALNOBEX.Common.Events
{
    public interface IEventPublisher : IDisposable
    {
        void Publish(SystemEvent sysEvent);
    }
}
