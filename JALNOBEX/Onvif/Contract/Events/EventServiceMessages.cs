namespace JALNOBEX.Onvif.Contract.Events
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Event service capabilities (tev:Capabilities).
    /// </summary>
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public class Capabilities
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool WSSubscriptionPolicySupport { get; set; }

        [XmlIgnore]
        public bool WSSubscriptionPolicySupportSpecified { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// SubscriptionPolicy of CreatePullPointSubscription: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public class CreatePullPointSubscriptionSubscriptionPolicy
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Request of GetEventProperties: an empty tev:GetEventProperties element.
    /// </summary>
    [MessageContract(WrapperName = "GetEventProperties", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class _GetEventPropertiesRequest
    {
    }

    /// <summary>
    /// wsnt:Subscribe body: the consumer to push notifications to, with filter and lifetime.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Subscribe
    {
        [XmlElement(Order = 0)]
        public EndpointReferenceType ConsumerReference { get; set; }

        [XmlElement(Order = 1)]
        public FilterType Filter { get; set; }

        [XmlElement(Order = 2, IsNullable = true)]
        public string InitialTerminationTime { get; set; }

        [XmlElement(Order = 3)]
        public SubscribeSubscriptionPolicy SubscriptionPolicy { get; set; }

        [XmlAnyElement(Order = 4)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// SubscriptionPolicy of Subscribe: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class SubscribeSubscriptionPolicy
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:SubscribeResponse body: the subscription manager reference and its times.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class SubscribeResponse
    {
        [XmlElement(Order = 0)]
        public EndpointReferenceType SubscriptionReference { get; set; }

        [XmlElement(Order = 1)]
        public System.DateTime CurrentTime { get; set; }

        [XmlIgnore]
        public bool CurrentTimeSpecified { get; set; }

        [XmlElement(Order = 2, IsNullable = true)]
        public System.DateTime? TerminationTime { get; set; }

        [XmlAnyElement(Order = 3)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Message contract of Subscribe.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class _SubscribeRequest
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Subscribe Subscribe;
    }

    /// <summary>
    /// Message contract of the Subscribe reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SubscribeResponse1
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public SubscribeResponse SubscribeResponse;
    }

    /// <summary>
    /// wsnt:GetCurrentMessage body: the topic whose last message is asked for.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class GetCurrentMessage
    {
        [XmlElement(Order = 0)]
        public TopicExpressionType Topic { get; set; }

        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:GetCurrentMessageResponse body: the cached message.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class GetCurrentMessageResponse
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Message contract of GetCurrentMessage.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class _GetCurrentMessageRequest
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public GetCurrentMessage GetCurrentMessage;
    }

    /// <summary>
    /// Message contract of the GetCurrentMessage reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetCurrentMessageResponse1
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public GetCurrentMessageResponse GetCurrentMessageResponse;
    }
}
