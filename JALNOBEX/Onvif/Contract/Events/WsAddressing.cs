namespace JALNOBEX.Onvif.Contract.Events
{
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Addressing endpoint reference (wsa:EndpointReferenceType): the address of a
    /// subscription, pull point or consumer and the reference parameters to echo as headers.
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class EndpointReferenceType
    {
        [XmlElement(Order = 0)]
        public AttributedURIType Address { get; set; }

        [XmlElement(Order = 1)]
        public ReferenceParametersType ReferenceParameters { get; set; }

        [XmlAnyElement(Order = 2)]
        public System.Xml.XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// WS-Addressing URI value with open attributes (wsa:AttributedURIType).
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class AttributedURIType
    {
        [XmlText(DataType = "anyURI")]
        public string Value { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// WS-Addressing reference parameters (wsa:ReferenceParametersType): any elements, sent back
    /// to the endpoint as SOAP headers.
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class ReferenceParametersType
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
