namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A relay output of the device (tt:RelayOutput).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RelayOutput : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public RelayOutputSettings Properties { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Mode, delay and idle state of a relay output (tt:RelayOutputSettings).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RelayOutputSettings
    {
        [XmlElement(Order = 0)]
        public RelayMode Mode { get; set; }

        /// <summary>Time after which a monostable relay returns to its idle state (xs:duration).</summary>
        [XmlElement(DataType = "duration", Order = 1)]
        public string DelayTime { get; set; }

        [XmlElement(Order = 2)]
        public RelayIdleState IdleState { get; set; }
    }

    /// <summary>
    /// Relay modes (tt:RelayMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum RelayMode
    {
        Monostable,
        Bistable,
    }

    /// <summary>
    /// Idle states of a relay (tt:RelayIdleState).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum RelayIdleState
    {
        closed,
        open,
    }

    /// <summary>
    /// Logical states of a relay (tt:RelayLogicalState).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum RelayLogicalState
    {
        active,
        inactive,
    }

    /// <summary>
    /// Modes, delay times and discrete support of a relay output (tmd:RelayOutputOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.DeviceIO)]
    public class RelayOutputOptions
    {
        [XmlElement("Mode", Order = 0)]
        public RelayMode[] Mode { get; set; }

        /// <summary>Supported delay times in seconds, separated by spaces.</summary>
        [XmlElement(Order = 1)]
        public string DelayTimes { get; set; }

        [XmlElement(Order = 2)]
        public bool Discrete { get; set; }

        [XmlIgnore]
        public bool DiscreteSpecified { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    /// <summary>
    /// A digital input of the device (tt:DigitalInput).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DigitalInput : DeviceEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public DigitalIdleState IdleState { get; set; }

        [XmlIgnore]
        public bool IdleStateSpecified { get; set; }
    }

    /// <summary>
    /// Idle states of a digital input (tt:DigitalIdleState).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum DigitalIdleState
    {
        closed,
        open,
    }

    /// <summary>
    /// Idle states a digital input supports (tmd:DigitalInputConfigurationInputOptions).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = OnvifNamespaces.DeviceIO)]
    public class DigitalInputConfigurationInputOptions
    {
        [XmlElement("IdleState", Order = 0)]
        public DigitalIdleState[] IdleState { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A serial port of the device (tmd:SerialPort).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.DeviceIO)]
    public class SerialPort : DeviceEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Data sent to or received from a serial port, binary or text (tmd:SerialData).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.DeviceIO)]
    public class SerialData
    {
        [XmlElement("Binary", typeof(byte[]), DataType = "base64Binary", Order = 0)]
        [XmlElement("String", typeof(string), Order = 0)]
        public object Item { get; set; }
    }

    /// <summary>
    /// Settings of a serial port (tmd:SerialPortConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.DeviceIO)]
    public class SerialPortConfiguration
    {
        [XmlElement(Order = 0)]
        public int BaudRate { get; set; }

        [XmlElement(Order = 1)]
        public string ParityBit { get; set; }

        [XmlElement(Order = 2)]
        public int CharacterLength { get; set; }

        [XmlElement(Order = 3)]
        public float StopBit { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public string type { get; set; }
    }

    /// <summary>
    /// Allowed settings of a serial port (tmd:SerialPortConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.DeviceIO)]
    public class SerialPortConfigurationOptions
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    /// <summary>
    /// A video output of the device (tt:VideoOutput).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoOutput : DeviceEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Configuration of a video output (tt:VideoOutputConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoOutputConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string OutputToken { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed values of a video output configuration (tt:VideoOutputConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoOutputConfigurationOptions
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }
}
