/*
 * Turns a SystemEvent into an XML message element and a one-node topic array, using the topic
 * schema found for the event's type and source type. TryCreate looks up the schema, has
 * BuildMessage produce the element through EventMessage, and hands back a filled builder only when
 * both steps succeed. If no schema is found, it logs and returns false with a null builder.
 * Initialize sets the shared ProducerUri, which TryCreate does not read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Events
{
    public class EventBuilder
    {
        public SystemEvent SystemEvent { get; private set; }
        
        public XmlElement Message { get; private set; }

        public static string ProducerUri { get; private set; }
        public XmlNode[] TopicAny { get; private set; }

        /// <summary>
        /// Private, so instances only come from TryCreate, which always sets Message and TopicAny.
        /// </summary>
        private EventBuilder() { }

        public static void Initialize(Guid id)
        { 
            ProducerUri = "uri://" + id + "/ProducerReference";
        }

        public static bool TryCreate(SystemEvent systemEvent, out EventBuilder eventBuilder)
        {
            TopicSchemaMapItem topicSchema = EventTopicsMapper.Instance.GetTopicSchemaMapItem(systemEvent.EventType, systemEvent.SourceType);

            // A missing schema is not an exception: it writes a short warning and a verbose entry
            // with the full event text, then reports failure.
            if (topicSchema == null)
            {
                var log = TenantLocator.ResolveLog("Common.Events");
                log.Warn(string.Format("Event Schema not found for {0} {1}.", systemEvent.EventType, systemEvent.SourceType));
                log.Verbose(string.Format("Event Schema not found for {0} {1}.{2}{3}", systemEvent.EventType, systemEvent.SourceType, System.Environment.NewLine, systemEvent));
                eventBuilder = null;
                return false;
            }

            XmlNode[] topic = new XmlNode[] { topicSchema.node };


            XmlElement message = BuildMessage(systemEvent, topicSchema);
            if (message == null)
            {
                eventBuilder = null;
                return false;
            }

            eventBuilder = new EventBuilder
            {
                SystemEvent = systemEvent,
                Message = message,
                TopicAny = topic,
            };
            return true;
        }

        /// <summary>
        /// Source pairs the schema's source name with the event's source id. A data pair is made
        /// only when the schema names a data field. On and Off map to the schema's configured
        /// strings, and any other state maps to its enum name. For example, dataName "State" with
        /// stateOnValue "1" and EventState.On gives ("State", "1").
        /// </summary>
        private static XmlElement BuildMessage(SystemEvent systemEvent, TopicSchemaMapItem topicMapItem)
        {
            KeyValuePair<string, string> source = new KeyValuePair<string, string>(topicMapItem.sourceName, systemEvent.SourceId.ToString());
            KeyValuePair<string, string>? data = null;
            if (!string.IsNullOrEmpty(topicMapItem.dataName))
            {
                string stateValue;
                if (systemEvent.EventState == EventState.On)
                {
                    stateValue = topicMapItem.stateOnValue;
                }
                else if (systemEvent.EventState == EventState.Off)
                {
                    stateValue = topicMapItem.stateOffValue;
                }
                else
                {
                    stateValue = systemEvent.EventState.ToString();
                }
                data = new KeyValuePair<string, string>(topicMapItem.dataName, stateValue);
            }

            EventMessage message = new EventMessage(systemEvent, source, data);
            return message.ToXmlElement();
        }
    }
}
