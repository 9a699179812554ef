// Stand-in for an ONVIF camera (a device these machines lack): the event service (tev) - the
// topic set, and pull-point subscriptions that deliver the relay and digital input property events
// (Initialized on subscribing, Changed when a relay's state changes).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    class EventService : IService
    {
        const string Dialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
        const string RelayTopic = "tns1:Device/Trigger/Relay";
        const string InputTopic = "tns1:Device/Trigger/DigitalInput";
        static readonly TimeSpan DefaultTermination = TimeSpan.FromSeconds(60);

        readonly CameraState s;

        public EventService(CameraState state)
        {
            s = state;
            s.PropertyChanged = (topic, token, value) =>
            {
                foreach (var sub in s.Subscriptions)
                    sub.Pending.Add(Message(topic, token, value, "Changed"));
            };
        }

        public XNamespace Namespace => Ns.Tev;
        public string Path => "event_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Tev + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Tev + "GetEventProperties", GetEventProperties);
            d.Add(Ns.Tev + "CreatePullPointSubscription", CreatePullPointSubscription);
            d.Add(Ns.Tev + "PullMessages", PullMessages);
            d.Add(Ns.Tev + "SetSynchronizationPoint", SetSynchronizationPoint);
            d.Add(Ns.Wsnt + "Renew", Renew);
            d.Add(Ns.Wsnt + "Unsubscribe", Unsubscribe);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Tev + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Tev + local, content);

        static XElement N(string local, params object[] content) => new XElement(Ns.Wsnt + local, content);

        public XElement Capabilities() =>
            E("Capabilities", new XAttribute("WSSubscriptionPolicySupport", false), new XAttribute("WSPullPointSupport", true),
                new XAttribute("WSPausableSubscriptionManagerInterfaceSupport", false),
                new XAttribute("MaxNotificationProducers", 0), new XAttribute("MaxPullPoints", 4));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        #region Topics

        static XElement Description(string sourceName, string sourceType, string dataName, string dataType) =>
            T("MessageDescription", new XAttribute("IsProperty", true),
                T("Source", T("SimpleItemDescription", new XAttribute("Name", sourceName), new XAttribute("Type", sourceType))),
                T("Data", T("SimpleItemDescription", new XAttribute("Name", dataName), new XAttribute("Type", dataType))));

        static XElement Topic(string name, XElement description) =>
            new XElement(name, new XAttribute(Ns.Wstop + "topic", true), description);

        XElement GetEventProperties(XElement req) =>
            R("GetEventProperties",
                E("TopicNamespaceLocation", "http://www.onvif.org/onvif/ver10/topics/topicns.xml"),
                N("FixedTopicSet", true),
                new XElement(Ns.Wstop + "TopicSet",
                    new XElement(Ns.Tns1 + "Device",
                        new XElement("Trigger",
                            Topic("Relay", Description("RelayToken", "tt:ReferenceToken", "LogicalState", "tt:RelayLogicalState")),
                            Topic("DigitalInput", Description("InputToken", "tt:ReferenceToken", "LogicalState", "xs:boolean"))))),
                N("TopicExpressionDialect", "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet"),
                N("TopicExpressionDialect", "http://docs.oasis-open.org/wsn/t-1/TopicExpression/Concrete"),
                E("MessageContentFilterDialect", "http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter"),
                E("MessageContentSchemaLocation", "http://www.onvif.org/onvif/ver10/schema/onvif.xsd"));

        XElement Message(string topic, string token, string value, string operation) =>
            N("NotificationMessage",
                N("Topic", new XAttribute("Dialect", Dialect), topic),
                N("Message",
                    T("Message", new XAttribute("UtcTime", UtcText(s.UtcNow)), new XAttribute("PropertyOperation", operation),
                        T("Source", T("SimpleItem", new XAttribute("Name", topic == RelayTopic ? "RelayToken" : "InputToken"), new XAttribute("Value", token))),
                        T("Data", T("SimpleItem", new XAttribute("Name", "LogicalState"), new XAttribute("Value", value))))));

        /// <summary>The current value of every property, as a new subscription or a synchronization point gets them.</summary>
        void QueueInitialized(Subscription sub)
        {
            foreach (var r in s.Relays)
                sub.Pending.Add(Message(RelayTopic, r.Token, r.LogicalState, "Initialized"));
            // Every digital input is always reported with LogicalState "false" here, whereas a
            // real ONVIF camera reports each input's actual current state.
            foreach (var i in s.DigitalInputs)
                sub.Pending.Add(Message(InputTopic, i.Token, "false", "Initialized"));
        }

        #endregion

        #region Subscriptions

        /// <summary>A termination time given as a duration ("PT60S") or as an absolute time.</summary>
        DateTime Termination(string value)
        {
            if (string.IsNullOrEmpty(value)) return s.UtcNow + DefaultTermination;
            try
            {
                return value.StartsWith("P", StringComparison.Ordinal) || value.StartsWith("-P", StringComparison.Ordinal)
                    ? s.UtcNow + XmlConvert.ToTimeSpan(value)
                    : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
            }
            catch (FormatException)
            {
                throw new SoapFault(true, "Invalid termination time", $"termination time '{value}'", Ns.Wsnt + "UnacceptableInitialTerminationTimeFault");
            }
        }

        /// <summary>The subscription whose address this request came to; expired ones are dropped first.</summary>
        Subscription Current()
        {
            s.Subscriptions.RemoveAll(x => x.TerminationTime < s.UtcNow);
            var m = Regex.Match(SoapServer.CurrentPath ?? "", @"/subscription/(\d+)$");
            var sub = m.Success ? s.Subscriptions.FirstOrDefault(x => x.Id == int.Parse(m.Groups[1].Value)) : null;
            return sub ?? throw SoapFault.InvalidArg("ResourceUnknown", $"no subscription at {SoapServer.CurrentPath}");
        }

        XElement CreatePullPointSubscription(XElement req)
        {
            s.Subscriptions.RemoveAll(x => x.TerminationTime < s.UtcNow);
            if (s.Subscriptions.Count >= 4)
                throw new SoapFault(false, "Too many pull points", "at most 4 subscriptions", Ns.Ter + "Action", Ns.Ter + "TooManyPullPoints");
            // Only InitialTerminationTime is read from the request, so any Filter element is
            // ignored and every subscription gets every relay and input message, unlike a real
            // ONVIF camera, which delivers only the topics that match the filter.
            var sub = new Subscription { Id = s.NextSubscription++, TerminationTime = Termination(req.Text("InitialTerminationTime")) };
            s.Subscriptions.Add(sub);
            QueueInitialized(sub);
            return R("CreatePullPointSubscription",
                E("SubscriptionReference", new XElement(Ns.Wsa + "Address", s.XAddr($"{Path}/subscription/{sub.Id}"))),
                N("CurrentTime", UtcText(s.UtcNow)),
                N("TerminationTime", UtcText(sub.TerminationTime)));
        }

        XElement PullMessages(XElement req)
        {
            // The request's Timeout is not read: the reply comes at once, with zero messages if
            // none are pending, whereas a real ONVIF camera holds a PullMessages request until
            // messages arrive or the timeout runs out.
            var sub = Current();
            var limit = req.Int("MessageLimit") ?? 100;
            var messages = sub.Pending.Take(Math.Max(0, limit)).ToList();
            sub.Pending.RemoveRange(0, messages.Count);
            return R("PullMessages",
                E("CurrentTime", UtcText(s.UtcNow)),
                E("TerminationTime", UtcText(sub.TerminationTime)),
                messages);
        }

        XElement SetSynchronizationPoint(XElement req)
        {
            var path = SoapServer.CurrentPath ?? "";
            foreach (var sub in path.Contains("/subscription/") ? new[] { Current() }.ToList() : s.Subscriptions)
                QueueInitialized(sub);
            return R("SetSynchronizationPoint");
        }

        XElement Renew(XElement req)
        {
            var sub = Current();
            sub.TerminationTime = Termination(req.Text("TerminationTime"));
            return new XElement(Ns.Wsnt + "RenewResponse",
                N("TerminationTime", UtcText(sub.TerminationTime)),
                N("CurrentTime", UtcText(s.UtcNow)));
        }

        XElement Unsubscribe(XElement req)
        {
            s.Subscriptions.Remove(Current());
            return new XElement(Ns.Wsnt + "UnsubscribeResponse");
        }

        #endregion
    }
}
