/*
 * Describes the serial port listing returned by the vendor PTZ service. GetAllSerialPortsResponse
 * is a wrapped message whose body lists SerialPortConfigurationItem entries, each pairing a token
 * with one SerialPortConfiguration of line settings. Unknown elements and attributes land in Any
 * and AnyAttr on each type, so they survive a round trip.
 */
namespace JALNOBEX.Onvif.Contract.PTZ
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    [MessageContract(WrapperName = "GetAllSerialPortsResponse", WrapperNamespace = "http://www.vendor.example/ver1/PTZ/wsdl", IsWrapped = true)]
    public class GetAllSerialPortsResponse
    {
        /// <summary>
        /// Each array item is written as a separate SerialPortConfiguration element in the body,
        /// with no wrapping list element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl", Order = 0)]
        [XmlElement("SerialPortConfiguration")]
        public SerialPortConfigurationItem[] configurations;
    }

    [XmlType(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl")]
    [System.SerializableAttribute()]
    public class SerialPortConfigurationItem
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Token { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public SerialPortConfiguration configuration { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 3)]
        public System.Xml.XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://www.vendor.example/ver1/PTZ/wsdl")]
    [System.SerializableAttribute()]
    public class SerialPortConfiguration
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string portName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int baudRate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public Parity parity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public int dataBits { get; set; }

        /// <summary>
        /// This is a public field rather than a property, and XmlSerializer handles both. Its Order
        /// of 5 places it between dataBits and DeviceToken.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public StopBits stopBits;

        /// <summary>
        /// This flag is excluded from the XML. DeviceToken is written only while it is true, and
        /// reading a DeviceToken element sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeviceTokenSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string DeviceToken { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 7)]
        public System.Xml.XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
