/*
 * Defines the XML shapes for PTZ node protocols and node configuration in the vendor PTZ
 * namespace. GetNodeProtocolsResponse is a wrapped message whose body holds the NodeProtocol list.
 * NodeConfiguration carries a protocol token, a serial address and an optional serial token.
 * Unknown elements and attributes go to Any and AnyAttr, so extra content survives a read and
 * write.
 */
namespace JALNOBEX.Onvif.Contract.PTZ
{
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    [MessageContract(WrapperName = "GetAllPTZResponse", WrapperNamespace = "http://www.vendor.example/ver1/PTZ/wsdl", IsWrapped = true)]
    public class GetNodeProtocolsResponse
    {
        /// <summary>
        /// XmlElement on the array writes each item as its own NodeProtocol element directly in the
        /// body, with no enclosing list element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl", Order = 0)]
        [XmlElement("NodeProtocol")]
        public NodeProtocol[] Protocols;
    }

    [XmlType(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl")]
    [System.SerializableAttribute()]
    public class NodeProtocol
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Token { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 3)]
        public System.Xml.XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }


    [XmlType(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl")]
    [System.SerializableAttribute()]
    public class NodeConfiguration
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string ProtocolToken { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int PTZSerialAddress { get; set; }

        /// <summary>
        /// This flag is not serialized itself. By the XmlSerializer Specified convention,
        /// SerialToken is written only while it is true, and reading that element sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialTokenSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string SerialToken { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 4)]
        public System.Xml.XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
