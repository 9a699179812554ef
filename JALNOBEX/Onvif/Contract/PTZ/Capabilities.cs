namespace JALNOBEX.Onvif.Contract.PTZ
{
    using System.Xml.Serialization;

    /// <summary>
    /// Capabilities of the PTZ service (tptz:Capabilities).
    /// </summary>
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    public class Capabilities
    {
        /// <summary>The device supports e-flip of the image.</summary>
        [XmlAttribute]
        public bool EFlip { get; set; }

        [XmlIgnore]
        public bool EFlipSpecified { get; set; }

        /// <summary>The device supports reversing the pan/tilt direction.</summary>
        [XmlAttribute]
        public bool Reverse { get; set; }

        [XmlIgnore]
        public bool ReverseSpecified { get; set; }

        /// <summary>The device supports GetCompatibleConfigurations.</summary>
        [XmlAttribute]
        public bool GetCompatibleConfigurations { get; set; }

        [XmlIgnore]
        public bool GetCompatibleConfigurationsSpecified { get; set; }
    }
}
