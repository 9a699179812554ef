/*
 * Converts ONVIF notification messages from one device into SystemEvent values, or null when a
 * message is dropped. Parse first looks for a serialized system event in the message's Extension
 * and, if one is there, deserializes it and maps its source through the source translator.
 * Otherwise it looks the notification topic up in the topic map, reads the source token and state
 * from the SimpleItems, and builds the event in CreateEvent. The instance keeps state between
 * calls. prefers pins one topic per event type, and vmdRegions holds motion regions that are still
 * on, so results depend on the order in which messages arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.Tokens;

namespace JALNOBEX.Provider.ONVIF
{
    public class EventParser
    {
        private readonly ISourceTranslator        sourceTranslator;
        private readonly ILogger                  logger = TenantLocator.ResolveLog("Provider.ONVIF.Event");
        /// <summary>
        /// Maps an event type to the first topic seen for it whose map item is marked Prefer. After
        /// that, messages for the same type from any other topic are dropped.
        /// </summary>
        private readonly Dictionary<EventType,string> prefers = new Dictionary<EventType,string>();
        /// <summary>
        /// Source tokens of VMD regions that are currently on. A HashSet, so a repeated On for the
        /// same region is stored once.
        /// </summary>
        private readonly HashSet<string>          vmdRegions = new HashSet<string>();
        private readonly DumpLogger dumpLogger ;
        internal EventParser(ISourceTranslator sourceTranslator)
        {
            this.sourceTranslator = sourceTranslator;
            dumpLogger = TenantLocator.Resolve<DumpLogger>();
        }

        /// <summary>
        /// Finds the Value attribute of the Extension SimpleItem named by
        /// SystemEvent.JALNOBEX_SYSTEM_EVENT. Returns null when Message is null, when no item
        /// matches, or when the node found is not an attribute.
        /// </summary>
        internal XmlAttribute GetNvrEventAttribute(NotificationMessageHolderType notification)
        {
            var xpath = $"./tt:Extension/tt:SimpleItem[@Name='{SystemEvent.JALNOBEX_SYSTEM_EVENT}']/@Value";
            return notification.Message?.SelectSingleNode(xpath, EventMessage.XmlNamespaceManager) as XmlAttribute;
        }

        internal SystemEvent? Parse(Guid deviceId, NotificationMessageHolderType notification, Func<EventType, bool> eventTypeFilter)
        {
            // Every call sets the thread principal to the system token's identity before parsing,
            // so the calls that follow on this thread run as the system user.
            System.Threading.Thread.CurrentPrincipal = new AuthorizationPrincipal(new AuthenticatedIdentity(Token.System.User, Token.System.AuthorizationRoles), Token.System);
            XmlAttribute nvrEventAttribute = GetNvrEventAttribute(notification);
            if (nvrEventAttribute != null)
                return ParseNVREvent(deviceId, nvrEventAttribute, eventTypeFilter);

            return ParseOnvifEvent(deviceId, notification, eventTypeFilter);
        }

        /// <summary>
        /// Handles a system event carried inside the notification. It deserializes the event,
        /// translates its source id to local keys and forces device scope. A parse or translation
        /// failure is logged and returns null. eventTypeFilter is not consulted on this path.
        /// </summary>
        internal SystemEvent? ParseNVREvent(Guid deviceId, XmlAttribute attribute, Func<EventType, bool> eventTypeFilter)
        {
            SystemEvent systemEvent;
            try
            {
                systemEvent = SystemEvent.FromXml(attribute.Value);
                if (systemEvent.OriginId == Guid.Empty)
                    systemEvent.OriginId = deviceId;    // for legacy systems, where the event emmitedby NVR server, it doesn't have origin device id. but rather the id of the NVR service 
            }
            catch (Exception e)
            {
                // These values are pulled straight from the raw XML because FromXml failed, so the
                // log can still name the event and source type. The inner exception's message is
                // preferred because it is usually the specific cause.
                string origEventType = SystemEvent.ExtractValue(attribute.Value, "SystemEvent/EventType");
                string origSourceType = SystemEvent.ExtractValue(attribute.Value, "SystemEvent/SourceType");
                string innerExceptionMessage = e.Message;
                if (e.InnerException != null)
                    innerExceptionMessage = e.InnerException.Message;
                string exceptionMessage = string.Format("Could not understand system event of type '{0}' from source '{1}'. {2}", origEventType, origSourceType, innerExceptionMessage);
                logger.Write(LogLevel.Fatal, exceptionMessage);
                logger.Write(LogLevel.Debug, "{0} Original system event: {1}{2}", exceptionMessage, Environment.NewLine, attribute.Value);
                return null;
            }

            Common.Events.SourceKeys sourceKeys;
            // The event's own SourceId is passed as the token, using the event's SourceType. If
            // there is no local mapping, the event is dropped.
            if (!sourceTranslator.TryTranslate(deviceId, systemEvent.OriginType, systemEvent.SourceId.ToString(), out sourceKeys, systemEvent.SourceType))
            {
                var msg = $"EventParser.Parse = Failed on TryTranslate event: {systemEvent}";
                logger.Write(LogLevel.Fatal, msg);
                return null;
            }

            // Because of the else-if, OriginType is filled in only when the source type was not
            // remapped. For example, an UploadCamDongle event with OriginType Unknown becomes
            // VideoSource and keeps Unknown.
            if (systemEvent.SourceType == SourceType.UploadCamDongle || systemEvent.SourceType == SourceType.WifiCamera)
            {
                systemEvent.SourceType = SourceType.VideoSource;
            }
            else if (systemEvent.OriginType == OriginType.Unknown)
            {
                systemEvent.OriginType = sourceTranslator.TranslatorOrigin;
            }

            // The device-side id is replaced with the translated local id.
            systemEvent.SourceId = sourceKeys.Id;
            systemEvent.Scope = EventScope.Device;
            return systemEvent;
        }

        /// <summary>
        /// First looks for the SimpleItem with the given name under any tt element called nodeName
        /// anywhere in the message. If there is none, it takes the first SimpleItem of that element
        /// whatever its name. Example: with Source items VideoSourceToken and Rule, asking for
        /// "Rule" gives Rule's value, while asking for an absent name gives VideoSourceToken's
        /// value. Returns null when neither query matches.
        /// </summary>
        private string GetAttributeValue(XmlElement doc, XmlNamespaceManager xmlNamespaceManager, string nodeName, string simpleItemName)
        {
            XmlNode node = null;
            if (!string.IsNullOrEmpty(simpleItemName))
            {
                node = doc.SelectSingleNode(string.Format("//tt:{0}/tt:SimpleItem[@Name = '{1}']/@Value", nodeName, simpleItemName), xmlNamespaceManager);
            }

            if (node == null)
            {
                node = doc.SelectSingleNode(string.Format("//tt:{0}/tt:SimpleItem/@Value", nodeName), xmlNamespaceManager);
            }
            return node?.Value;
        }

        /// <summary>
        /// Returns the first descendant tt element with that name, or null.
        /// </summary>
        private XmlNode GetNodeXml(XmlElement doc, XmlNamespaceManager xmlNamespaceManager, string nodeName)
        {
            return doc.SelectSingleNode(String.Format("//tt:{0}", nodeName), xmlNamespaceManager);
        }

        /// <summary>
        /// If the map supplies stateOnValue, the state is a case-sensitive exact match and the
        /// method always succeeds. For example, with stateOnValue "Alarm", the value "alarm" gives
        /// true with state false. Otherwise the value is matched case-insensitively against the
        /// keyword lists. An empty or unknown value returns false, and the caller then drops the
        /// event.
        /// </summary>
        private bool TryParseState(string stateOnValue, string value, out bool state)
        {
            state = false;
            if (!string.IsNullOrEmpty(stateOnValue))
            {
                state = value == stateOnValue;
                return true;
            }

            if (string.IsNullOrEmpty(value))
                return false;

            switch (value.ToLower())
            {
                case "on":
                case "active":
                case "true":
                case "1":
                // "close" and "closed" count as On and "open" as Off.
                case "close":
                case "closed":
                    state = true;
                    return true;

                case "off":
                case "inactive":
                case "false":
                case "0":
                case "open":
                    state = false;
                    return true;

                default :
                    return false;
            }

        }

        /// <summary>
        /// Builds an event from a standard ONVIF topic notification. Each gate below can return
        /// null: no topic, an unmapped topic, a non-preferred topic, the caller's filter, or an
        /// unreadable state. Only after passing them all does it translate the source and apply the
        /// VMD region logic.
        /// </summary>
        internal SystemEvent? ParseOnvifEvent(Guid deviceId, NotificationMessageHolderType notification, Func<EventType, bool> eventTypeFilter)
        {
            if (notification?.Topic == null || notification.Topic.Any.Length == 0)
                return null;

            // Only the first topic element's text is looked up.
            string onvifEventType = notification.Topic.Any[0].InnerText;
            TopicMapItem topicMapItem;
            if (!EventTopicsMapper.Instance.TryFindEventType(onvifEventType, out topicMapItem))
            {
                return null;
            }

            // A topic that reaches here before any preferred topic is recorded for its type still
            // passes. Example: topic B, not marked Prefer, arrives first and is published; once
            // preferred topic A has arrived, later B messages are dropped. The bookkeeping runs
            // before the caller's filter, so a topic that is filtered out can still be pinned.
            if (prefers.ContainsKey(topicMapItem.eventType))
            {
                if (prefers[topicMapItem.eventType] != topicMapItem.topic)
                    return null;
            }
            else
                if (topicMapItem.Prefer)
                    prefers.Add(topicMapItem.eventType, topicMapItem.topic);

            if (!eventTypeFilter(topicMapItem.eventType))
                return null;

            string operation = "";
            string eventSourceToken = "";
            bool state = false;
            // PropertyOperation stays empty when absent, and CreateEvent then treats the message
            // as Changed.
            XmlAttribute attri = notification.Message.SelectSingleNode("./@PropertyOperation") as XmlAttribute;
            if (attri != null)
            {
                operation = attri.Value;
            }

            // The token may be null when the message has no Source SimpleItem.
            eventSourceToken = GetAttributeValue(notification.Message, EventMessage.XmlNamespaceManager, "Source", topicMapItem.sourceName);
            // Events in ONOFF mode need a readable data value. Events in any other mode are always
            // reported as On.
            if (topicMapItem.eventMode == EventMode.ONOFF)
            {
                string dataValue = GetAttributeValue(notification.Message, EventMessage.XmlNamespaceManager, "Data", topicMapItem.dataName);
                if (!TryParseState(topicMapItem.stateOnValue, dataValue, out state))
                {
                    return null;
                }
            }
            else
            {
                state = true;
            }

            KeyValue[] extraData = null;
            // Copies every Data SimpleItem that has both Name and Value.
            if (topicMapItem.includeData)
                extraData = BuildDataInfo(notification.Message, "Data");

            SystemEvent? systemEvent = CreateEvent(deviceId, topicMapItem, eventSourceToken, state, operation, extraData);
            if (systemEvent != null)
            {
                // SystemEvent is a value type, so changes to this copy reach the result only
                // through the assignment further down.
                SystemEvent tmpSystemEvent = systemEvent.Value;
                if (tmpSystemEvent.OriginType == OriginType.Unknown)
                    tmpSystemEvent.OriginType = sourceTranslator.TranslatorOrigin;


                // VMD events are written to the dump log before region handling, after it, and at
                // the end, so a state change can be traced.
                if (tmpSystemEvent.EventType == EventType.VMD)
                {
                    dumpLogger.LogVmdEvent(deviceId, "EvntParser", "ParseOnvifEvent", tmpSystemEvent.SourceId, eventSourceToken, tmpSystemEvent.EventState);
                }

                // special VMD handling.
                if (!string.IsNullOrEmpty(topicMapItem.sourceName) && topicMapItem.sourceName.ToLower() != "source" && tmpSystemEvent.EventType == EventType.VMD)
                {
                    // Region merging applies only when the map names a source item other than
                    // "source", compared case-insensitively.
                    HandleVMDEvent(ref tmpSystemEvent, eventSourceToken, notification.Message, topicMapItem.includeData);
                    dumpLogger.LogVmdEvent(deviceId, "EvntParser", "ParseOnvifEvent(HandleVMDEvent)", tmpSystemEvent.SourceId, eventSourceToken, tmpSystemEvent.EventState);
                }

                // OriginId is always set to the notifying device, whatever the translator
                // produced.
                tmpSystemEvent.OriginId = deviceId;

                systemEvent = tmpSystemEvent;

                if (tmpSystemEvent.EventType == EventType.VMD)
                {
                    dumpLogger.LogVmdEvent(deviceId, "EvntParser", "ParseOnvifEvent (Finish)", tmpSystemEvent.SourceId, tmpSystemEvent.EventState);
                }


            }
            return systemEvent;
        }

        /// <summary>
        /// Merges per-token VMD states into one state. Example: R1 and R2 are on. When R1 goes off
        /// the set is {R2}, so the event is reported On. When R2 then goes off the set is empty and
        /// the event is Off. Other states are left as they are. With includeData set, ExtraData is
        /// replaced by the Source items, not the Data items.
        /// </summary>
        private void HandleVMDEvent(ref SystemEvent sysEvent, string eventSourceToken, XmlElement notification, bool includeData)
        {
            if (sysEvent.EventState == EventState.On)
            {
                vmdRegions.Add(eventSourceToken); 
            }
            else if (sysEvent.EventState == EventState.Off)
            {
                vmdRegions.Remove(eventSourceToken);
                sysEvent.EventState = vmdRegions.Any() ? EventState.On : EventState.Off;
            }
            if (includeData)
                sysEvent.ExtraData = BuildDataInfo(notification, "Source");
        }

        /// <summary>
        /// Returns null when the element is missing, and an empty array when it has no usable
        /// items. Child nodes without attributes, such as text, or without both Name and Value are
        /// skipped.
        /// </summary>
        private KeyValue[] BuildDataInfo(XmlElement doc, string elementName)
        {
            var dataElement = GetNodeXml(doc, EventMessage.XmlNamespaceManager, elementName);
            if (dataElement == null)
                return null;
            var res = new List<KeyValue>();
            foreach (XmlNode itemNode in dataElement.ChildNodes)
            {
                string name = itemNode.Attributes?["Name"]?.Value;
                if (name != null)
                {
                    string value = itemNode.Attributes?["Value"]?.Value;
                    if (value != null)
                    {
                        res.Add(new KeyValue(name, value));
                    }
                }
            }
            return res.ToArray();
        }

        /// <summary>
        /// Translates the token with OriginType.Device and the map's source type. Both a failed
        /// translation and an exception return null.
        /// </summary>
        private SystemEvent? CreateEvent(Guid deviceId, TopicMapItem topicMapItem, string eventSourceToken, bool state, string operation, KeyValue[] extraData)
        {
            Common.Events.SourceKeys sourceKeys;
            var sourceType = topicMapItem.sourceType;

            try
            {
                if (!sourceTranslator.TryTranslate(deviceId, OriginType.Device, eventSourceToken, out sourceKeys, sourceType))
                    return null; // if TryTranslate fails, return, else ex will be thrown
                // The GPIO types are remapped only after translation, so the translator sees the
                // original type.
                if (sourceType == SourceType.DeviceGpio)
                    sourceType = SourceType.VideoOutputChannel;

                if (sourceType == SourceType.DeviceGpin)
                    sourceType = SourceType.VideoInputChannel;
            }
            catch (Exception e)
            {
                logger.Write(LogLevel.Error, $"EventParser - CreateEvent, Error {e.Message}");
                return null;
            }

            // Time is taken when the message is parsed, not from the message. Only ONOFF events
            // keep their last state. Analytic events get channel scope and all others get global
            // scope.
            var systemEvent = new SystemEvent
            {
                EventType = topicMapItem.eventType,
                Time = DateTime.UtcNow,
                SourceId = sourceKeys.Id,
                SourceType = sourceType,
                KeepLastState = topicMapItem.eventMode == EventMode.ONOFF,
                EventMode = topicMapItem.eventMode,
                EventState = state ? EventState.On : EventState.Off,
                ExtraData = extraData,
                Scope = topicMapItem.eventType == EventType.AnalyticEvent ? EventScope.Channel : EventScope.Global
            };

            // Only the exact strings "Initialized" and "Deleted" are recognised. Anything else,
            // including an empty string, is Changed.
            if (operation == "Initialized")
            {
                systemEvent.Operation = EventOperation.Initialized;
            }
            else if (operation == "Deleted")
            {
                systemEvent.Operation = EventOperation.Deleted;
            }
            else
            {
                systemEvent.Operation = EventOperation.Changed;
            }


            return systemEvent;
        }
    }
}
