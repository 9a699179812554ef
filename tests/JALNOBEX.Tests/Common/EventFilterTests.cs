/*
 * Checks which events each filter drops by scope and by type; Omit returns true for an event that
 * is to be dropped.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class EventFilterTests
    {
        /// <summary>
        /// Builds an event with only scope and type set, the type being VMD unless given.
        /// </summary>
        private static SystemEvent Event(EventScope scope, EventType type = EventType.VMD)
        {
            return new SystemEvent { Scope = scope, EventType = type };
        }

        [Fact]
        public void PublicFilterPassesOnlyPublicEvents()
        {
            var filter = new PublicEventFilter();

            // These three events differ only in scope; all are VMD.
            Assert.False(filter.Omit(Event(EventScope.Public)));
            Assert.True(filter.Omit(Event(EventScope.System)));
            Assert.True(filter.Omit(Event(EventScope.Private)));
        }

        [Fact]
        public void SystemFilterPassesSystemAndPublicEventsButNotPrivate()
        {
            var filter = new SystemEventFilter();

            Assert.False(filter.Omit(Event(EventScope.System)));
            Assert.False(filter.Omit(Event(EventScope.Public)));
            Assert.True(filter.Omit(Event(EventScope.Private)));
        }

        [Fact]
        public void NvrFilterDropsKeepAliveAndDeviceStatusWhateverTheScope()
        {
            // Here the type decides before the scope: keep-alive and device-status events drop
            // even when public, while a private VMD event passes.
            var filter = new NvrEventFilter(Guid.NewGuid());

            Assert.True(filter.Omit(Event(EventScope.Public, EventType.KeepAlive)));
            Assert.True(filter.Omit(Event(EventScope.Public, EventType.DeviceStatus)));
            Assert.False(filter.Omit(Event(EventScope.Private, EventType.VMD)));
        }
    }
}
