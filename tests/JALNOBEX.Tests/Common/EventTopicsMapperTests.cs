/*
 * Checks the shared EventTopicsMapper instance: topic strings map to an event type and a source
 * type, device-specific topics resolve by keyword, and an event and source pair maps back to a
 * topic schema.
 */
using System;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class EventTopicsMapperTests
    {
        [Fact]
        public void AKnownTopicMapsToItsEventAndSourceType()
        {
            TopicMapItem item;

            // Only the first segment carries the tns1 prefix; the later segments take it from
            // there, which the next test compares against.
            Assert.True(EventTopicsMapper.Instance.TryFindEventType("tns1:RuleEngine/CellMotionDetector/Motion", out item));
            Assert.Equal(EventType.VMD, item.eventType);
            Assert.Equal(SourceType.VideoChannel01, item.sourceType);
        }

        [Fact]
        public void SegmentsWithoutPrefixTakeThePrefixBeforeThem()
        {
            TopicMapItem item;

            // Repeating the prefix on every segment gives the same VMD result as the single prefix
            // above.
            Assert.True(EventTopicsMapper.Instance.TryFindEventType("tns1:RuleEngine/tns1:CellMotionDetector/tns1:Motion", out item));
            Assert.Equal(EventType.VMD, item.eventType);
        }

        /// <summary>
        /// WriteDeviceTopics resolves each topic of a device on its own: after a motion topic, a
        /// topic without a keyword stays unmapped and a relay topic still maps as a relay.
        /// </summary>
        [Fact]
        public void DeviceTopicsAreResolvedEachOnItsOwn()
        {
            // A random model name makes these topic strings new to the shared mapper instance on
            // every run.
            var model = "Model" + Guid.NewGuid().ToString("N");

            var items = EventTopicsMapper.Instance.WriteDeviceTopics(model,
                new[] { "tns1:" + model + "/Motion", "tns1:" + model + "/Heartbeat", "tns1:" + model + "/Relay" });

            // The array comparison also requires the items to come back in the order the topics
            // were given.
            Assert.Equal(new[] { EventType.VMD, EventType.Unknown, EventType.RelayOutput }, items.Select(i => i.eventType).ToArray());
        }

        [Fact]
        public void AnEventAndSourcePairMapsBackToItsTopicSchema()
        {
            var schema = EventTopicsMapper.Instance.GetTopicSchemaMapItem(EventType.LowPressure, SourceType.Hardware01);

            Assert.NotNull(schema);
            // An unmatched pair gives null rather than throwing.
            Assert.Null(EventTopicsMapper.Instance.GetTopicSchemaMapItem(EventType.Unknown, SourceType.Storage01));
        }
    }
}
