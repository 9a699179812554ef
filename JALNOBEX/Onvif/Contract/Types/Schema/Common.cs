namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XML namespaces of the ONVIF schema and of the service WSDLs whose types live in this namespace.
    /// </summary>
    internal static class OnvifNamespaces
    {
        public const string Schema = "http://www.onvif.org/ver10/schema";
        public const string Device = "http://www.onvif.org/ver10/device/wsdl";
        public const string Media = "http://www.onvif.org/ver10/media/wsdl";
        public const string Media2 = "http://www.onvif.org/ver20/media/wsdl";
        public const string PTZ = "http://www.onvif.org/ver20/ptz/wsdl";
        public const string Imaging = "http://www.onvif.org/ver20/imaging/wsdl";
        public const string DeviceIO = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public const string Analytics = "http://www.onvif.org/ver20/analytics/wsdl";
        public const string Search = "http://www.onvif.org/ver10/search/wsdl";
        public const string Recording = "http://www.onvif.org/ver10/recording/wsdl";
    }

    /// <summary>
    /// Base class for physical entities like inputs and outputs (tt:DeviceEntity).
    /// </summary>
    [XmlInclude(typeof(VideoSource))]
    [XmlInclude(typeof(AudioSource))]
    [XmlInclude(typeof(AudioOutput))]
    [XmlInclude(typeof(RelayOutput))]
    [XmlInclude(typeof(DigitalInput))]
    [XmlInclude(typeof(PTZNode))]
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DeviceEntity
    {
        /// <summary>Unique identifier referencing the physical entity.</summary>
        [XmlAttribute("token")]
        public string token { get; set; }
    }

    /// <summary>
    /// Base type of the configurations of a media profile (tt:ConfigurationEntity).
    /// </summary>
    [XmlInclude(typeof(VideoSourceConfiguration))]
    [XmlInclude(typeof(AudioSourceConfiguration))]
    [XmlInclude(typeof(VideoEncoderConfiguration))]
    [XmlInclude(typeof(AudioEncoderConfiguration))]
    [XmlInclude(typeof(VideoAnalyticsConfiguration))]
    [XmlInclude(typeof(PTZConfiguration))]
    [XmlInclude(typeof(MetadataConfiguration))]
    [XmlInclude(typeof(AudioOutputConfiguration))]
    [XmlInclude(typeof(AudioDecoderConfiguration))]
    [XmlInclude(typeof(VideoEncoder2Configuration))]
    [XmlInclude(typeof(AudioEncoder2Configuration))]
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ConfigurationEntity
    {
        /// <summary>User readable name.</summary>
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        /// <summary>Number of internal references currently using this configuration.</summary>
        [XmlElement(Order = 1)]
        public int UseCount { get; set; }

        /// <summary>Token that uniquely references this configuration.</summary>
        [XmlAttribute("token")]
        public string token { get; set; }
    }

    /// <summary>
    /// Description of an event message (tt:MessageDescription); named in known-type lists only.
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MessageDescription
    {
    }

    /// <summary>
    /// Range of integer values between Min and Max (tt:IntRange).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IntRange
    {
        [XmlElement(Order = 0)]
        public int Min { get; set; }

        [XmlElement(Order = 1)]
        public int Max { get; set; }
    }

    /// <summary>
    /// Range of float values between Min and Max (tt:FloatRange).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FloatRange
    {
        [XmlElement(Order = 0)]
        public float Min { get; set; }

        [XmlElement(Order = 1)]
        public float Max { get; set; }
    }

    /// <summary>
    /// Range of durations between Min and Max, in xs:duration form (tt:DurationRange).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DurationRange
    {
        [XmlElement(DataType = "duration", Order = 0)]
        public string Min { get; set; }

        [XmlElement(DataType = "duration", Order = 1)]
        public string Max { get; set; }
    }

    /// <summary>
    /// Rectangle defined by its lower left corner and its size, in pixels (tt:IntRectangle).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IntRectangle
    {
        [XmlAttribute]
        public int x { get; set; }

        [XmlAttribute]
        public int y { get; set; }

        [XmlAttribute]
        public int width { get; set; }

        [XmlAttribute]
        public int height { get; set; }
    }

    /// <summary>
    /// Ranges of the position and size of a rectangle (tt:IntRectangleRange).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IntRectangleRange
    {
        [XmlElement(Order = 0)]
        public IntRange XRange { get; set; }

        [XmlElement(Order = 1)]
        public IntRange YRange { get; set; }

        [XmlElement(Order = 2)]
        public IntRange WidthRange { get; set; }

        [XmlElement(Order = 3)]
        public IntRange HeightRange { get; set; }
    }

    /// <summary>
    /// Rectangle given by its bottom, top, right and left borders (tt:Rectangle).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Rectangle
    {
        [XmlAttribute]
        public float bottom { get; set; }

        [XmlIgnore]
        public bool bottomSpecified { get; set; }

        [XmlAttribute]
        public float top { get; set; }

        [XmlIgnore]
        public bool topSpecified { get; set; }

        [XmlAttribute]
        public float right { get; set; }

        [XmlIgnore]
        public bool rightSpecified { get; set; }

        [XmlAttribute]
        public float left { get; set; }

        [XmlIgnore]
        public bool leftSpecified { get; set; }
    }

    /// <summary>
    /// Horizontal and vertical size in pixels (tt:VideoResolution).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoResolution
    {
        [XmlElement(Order = 0)]
        public int Width { get; set; }

        [XmlElement(Order = 1)]
        public int Height { get; set; }
    }

    /// <summary>
    /// Two-dimensional vector with an optional coordinate space (tt:Vector2D).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Vector2D
    {
        [XmlAttribute]
        public float x { get; set; }

        [XmlAttribute]
        public float y { get; set; }

        /// <summary>URI of the coordinate space of the vector.</summary>
        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    /// <summary>
    /// One-dimensional vector with an optional coordinate space (tt:Vector1D).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Vector1D
    {
        [XmlAttribute]
        public float x { get; set; }

        /// <summary>URI of the coordinate space of the vector.</summary>
        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    /// <summary>
    /// IPv4 or IPv6 address (tt:IPAddress).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPAddress
    {
        [XmlElement(Order = 0)]
        public IPType Type { get; set; }

        [XmlElement(DataType = "token", Order = 1)]
        public string IPv4Address { get; set; }

        [XmlElement(DataType = "token", Order = 2)]
        public string IPv6Address { get; set; }
    }

    /// <summary>
    /// Version of the internet protocol (tt:IPType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum IPType
    {
        IPv4,
        IPv6,
    }

    /// <summary>
    /// Multicast address, port and time to live of a stream (tt:MulticastConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MulticastConfiguration
    {
        [XmlElement(Order = 0)]
        public IPAddress Address { get; set; }

        [XmlElement(Order = 1)]
        public int Port { get; set; }

        [XmlElement(Order = 2)]
        public int TTL { get; set; }

        [XmlElement(Order = 3)]
        public bool AutoStart { get; set; }
    }

    /// <summary>
    /// Binary content with its MIME type (tt:BinaryData).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class BinaryData
    {
        [XmlElement(DataType = "base64Binary", Order = 0)]
        public byte[] Data { get; set; }

        [XmlAttribute("contentType", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/2005/05/xmlmime")]
        public string contentType { get; set; }
    }

    /// <summary>
    /// An XOP include of a binary attachment (tt:AttachmentData).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AttachmentData
    {
        [XmlElement(Namespace = "http://www.w3.org/2004/08/xop/include", Order = 0)]
        public Include Include { get; set; }

        [XmlAttribute("contentType", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/2005/05/xmlmime")]
        public string contentType { get; set; }
    }

    /// <summary>
    /// XOP include element that points at a MIME part (xop:Include).
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2004/08/xop/include")]
    public class Include
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string href { get; set; }
    }
}
