namespace JALNOBEX.Onvif.Contract.ReceiverPort
{
    using System.Xml.Serialization;

    /// <summary>
    /// Capabilities of the receiver service (trv:Capabilities); the content is kept as read.
    /// </summary>
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/receiver/wsdl")]
    public class Capabilities
    {
        [XmlAnyElement(Order = 0)]
        public System.Xml.XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
