/*
 * Describes how one topic of a device model maps to a SystemEvent: its event type, source type and
 * mode, whether data is included, and optionally the names of the source, key and data fields plus
 * the values that mean On and Off. Only eventType and sourceType stay writable after construction.
 */
namespace JALNOBEX.Common.Events
{
    public class TopicMapItem
    {
        public readonly string modelName = "";
        public readonly string topic;
        public readonly string sourceName;
        public readonly string dataName;
        public readonly string keyName;
        public readonly string stateOnValue;
        public readonly string stateOffValue;
        public readonly EventMode eventMode;
        public readonly bool includeData;
        public EventType eventType;
        /// <summary>
        /// This initializer runs before every constructor body, so only the two-argument and
        /// private constructors keep All; the others overwrite it.
        /// </summary>
        public SourceType sourceType = SourceType.All;
        public bool Prefer { get; private set; }

        private TopicMapItem()
        {
        }

        /// <summary>
        /// Leaves the field names and state values null, eventType Unknown, eventMode ONOFF and
        /// includeData false.
        /// </summary>
        public TopicMapItem(string modelName, string topic)
        {
            this.modelName = modelName;
            this.topic = topic;
        }

        /// <summary>
        /// Chains to the six-argument constructor and then sets Prefer, which every other
        /// constructor leaves false.
        /// </summary>
        public TopicMapItem(string modelName, string topic,
            EventMode eventMode, bool includeData,
            EventType eventType,
            SourceType sourceType,
            bool prefer)
            : this(modelName, topic, eventMode, includeData, eventType, sourceType)
        {
            Prefer = prefer;
        }

        /// <summary>
        /// Sets the field names and state values to empty strings rather than null.
        /// </summary>
        public TopicMapItem(string modelName, string topic,
            EventMode eventMode, bool includeData,
            EventType eventType, SourceType sourceType)
        {
            this.modelName = modelName;
            this.topic = topic;
            this.eventType = eventType;
            this.sourceType = sourceType;
            sourceName = "";
            keyName = "";
            dataName = "";
            stateOnValue = "";
            stateOffValue = "";
            this.eventMode = eventMode;
            this.includeData = includeData;
        }

        public TopicMapItem(string modelName, string topic, string sourceName,
            string keyName, string dataName,
            string stateOnValue, string stateOffValue,
            EventMode eventMode, bool includeData,
            EventType eventType, SourceType sourceType)
        {
            this.modelName = modelName;
            this.topic = topic;
            this.eventType = eventType;
            this.sourceType = sourceType;
            this.sourceName = sourceName;
            this.keyName = keyName;
            this.dataName = dataName;
            this.stateOnValue = stateOnValue;
            this.stateOffValue = stateOffValue;
            this.eventMode = eventMode;
            this.includeData = includeData;
        }
    }
}
