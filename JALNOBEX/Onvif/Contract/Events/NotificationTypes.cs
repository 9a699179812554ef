namespace JALNOBEX.Onvif.Contract.Events
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-BaseNotification filter (wsnt:FilterType): topic and message content expressions.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class FilterType
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// WS-BaseNotification topic expression (wsnt:TopicExpressionType): mixed content such as
    /// "tns1:VideoSource/MotionAlarm", with its dialect.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType
    {
        [XmlText]
        [XmlAnyElement]
        public System.Xml.XmlNode[] Any { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string Dialect { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// WS-Topics topic set (wstop:TopicSetType): the device's topic tree as elements.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class TopicSetType
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// One notification (wsnt:NotificationMessageHolderType). Message is the payload element
    /// inside wsnt:Message (the tt:Message of an ONVIF event).
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class NotificationMessageHolderType
    {
        [XmlElement(Order = 0)]
        public EndpointReferenceType SubscriptionReference { get; set; }

        [XmlElement(Order = 1)]
        public TopicExpressionType Topic { get; set; }

        [XmlElement(Order = 2)]
        public EndpointReferenceType ProducerReference { get; set; }

        [XmlElement("Message", Order = 3)]
        public NotificationMessageHolderTypeMessage MessageHolder { get; set; }

        [XmlIgnore]
        public System.Xml.XmlElement Message
        {
            get { return this.MessageHolder?.Any; }
            set { this.MessageHolder = new NotificationMessageHolderTypeMessage { Any = value }; }
        }
    }

    /// <summary>
    /// The wsnt:Message wrapper, holding the payload element.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class NotificationMessageHolderTypeMessage
    {
        [XmlAnyElement]
        public System.Xml.XmlElement Any { get; set; }
    }

    /// <summary>
    /// wsnt:Notify body: the notifications pushed to a consumer.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Notify
    {
        [XmlElement("NotificationMessage", Order = 0)]
        public NotificationMessageHolderType[] NotificationMessage { get; set; }

        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Message contract of the Notify operation.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class Notify1
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Notify Notify;

        public Notify1()
        {
        }

        public Notify1(Notify Notify)
        {
            this.Notify = Notify;
        }
    }
}
