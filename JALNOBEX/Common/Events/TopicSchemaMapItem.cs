/*
 * Extends a topic mapping with XSD type names for its source and data fields and with a text node
 * holding the topic; the base receives an empty key name.
 */
using System.Xml;

namespace JALNOBEX.Common.Events
{
    public class TopicSchemaMapItem : TopicMapItem
    {
        public readonly string sourceXsdType;
        public readonly string dataXsdType;
        public readonly string keyXsdType;
        public readonly XmlText node;

        public TopicSchemaMapItem(XmlDocument xmlDoc,
            EventType eventType, SourceType sourceType,
            string modelName, string topic,
            string sourceXsdName, string sourceXsdType,
            string dataXsdName, string dataXsdType,
            string dataOnValue, string dataOffValue,
            EventMode eventMode, bool includeData)
            : base(modelName, topic,
                sourceXsdName, "", dataXsdName,
                dataOnValue, dataOffValue,
                eventMode, includeData,
                eventType, sourceType)
        {
            this.sourceXsdType = sourceXsdType;
            this.dataXsdType = dataXsdType;

            // CreateTextNode only creates a node owned by xmlDoc; it is not inserted into the
            // document.
            node = xmlDoc.CreateTextNode(topic);
        }
    }
}
