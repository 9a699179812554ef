namespace JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.bf2 {
    using System.Xml.Serialization;

    /// <summary>
    /// WS-BaseFaults fault detail (wsrf-bf:BaseFaultType), the base of the WS-Notification faults;
    /// keeps the detail's XML nodes (Timestamp, Originator, ErrorCode, Description, FaultCause).
    /// </summary>
    public class BaseFaultType : object, System.Xml.Serialization.IXmlSerializable {

        private System.Xml.XmlNode[] nodesField;

        public System.Xml.XmlNode[] Nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            this.nodesField = System.Runtime.Serialization.XmlSerializableServices.ReadNodes(reader);
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            System.Runtime.Serialization.XmlSerializableServices.WriteNodes(writer, this.Nodes);
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
    }
}
