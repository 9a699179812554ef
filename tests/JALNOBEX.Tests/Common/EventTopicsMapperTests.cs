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

            Assert.True(EventTopicsMapper.Instance.TryFindEventType("tns1:RuleEngine/CellMotionDetector/Motion", out item));
            Assert.Equal(EventType.VMD, item.eventType);
            Assert.Equal(SourceType.VideoChannel01, item.sourceType);
        }

        [Fact]
        public void SegmentsWithoutPrefixTakeThePrefixBeforeThem()
        {
            TopicMapItem item;

            Assert.True(EventTopicsMapper.Instance.TryFindEventType("tns1:RuleEngine/tns1:CellMotionDetector/tns1:Motion", out item));
            Assert.Equal(EventType.VMD, item.eventType);
        }

        [Fact]
        public void AnEventAndSourcePairMapsBackToItsTopicSchema()
        {
            var schema = EventTopicsMapper.Instance.GetTopicSchemaMapItem(EventType.LowPressure, SourceType.Hardware01);

            Assert.NotNull(schema);
            Assert.Null(EventTopicsMapper.Instance.GetTopicSchemaMapItem(EventType.Unknown, SourceType.Storage01));
        }
    }
}
