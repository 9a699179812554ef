namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A media profile of the media2 service (tr2:MediaProfile).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class MediaProfile
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public ConfigurationSet Configurations { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        /// <summary>True when the profile cannot be deleted.</summary>
        [XmlAttribute]
        public bool @fixed { get; set; }

        [XmlIgnore]
        public bool fixedSpecified { get; set; }
    }

    /// <summary>
    /// The configurations of a media2 profile (tr2:ConfigurationSet).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class ConfigurationSet
    {
        [XmlElement(Order = 0)]
        public VideoSourceConfiguration VideoSource { get; set; }

        [XmlElement(Order = 1)]
        public AudioSourceConfiguration AudioSource { get; set; }

        [XmlElement(Order = 2)]
        public VideoEncoder2Configuration VideoEncoder { get; set; }

        [XmlElement(Order = 3)]
        public AudioEncoder2Configuration AudioEncoder { get; set; }

        [XmlElement(Order = 4)]
        public VideoAnalyticsConfiguration Analytics { get; set; }

        [XmlElement(Order = 5)]
        public PTZConfiguration PTZ { get; set; }

        [XmlElement(Order = 6)]
        public MetadataConfiguration Metadata { get; set; }

        [XmlElement(Order = 7)]
        public AudioOutputConfiguration AudioOutput { get; set; }

        [XmlElement(Order = 8)]
        public AudioDecoderConfiguration AudioDecoder { get; set; }

        [XmlAnyElement(Order = 9)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Type and token of a configuration added to or removed from a media2 profile (tr2:ConfigurationRef).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class ConfigurationRef
    {
        /// <summary>Configuration type, such as VideoEncoder or PTZ.</summary>
        [XmlElement(Order = 0)]
        public string Type { get; set; }

        [XmlElement(Order = 1)]
        public string Token { get; set; }
    }

    /// <summary>
    /// A video encoder configuration of the media2 service (tt:VideoEncoder2Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>Encoding name as registered by IANA, such as H264 or H265.</summary>
        [XmlElement(Order = 0)]
        public string Encoding { get; set; }

        [XmlElement(Order = 1)]
        public VideoResolution2 Resolution { get; set; }

        [XmlElement(Order = 2)]
        public VideoRateControl2 RateControl { get; set; }

        [XmlElement(Order = 3)]
        public MulticastConfiguration Multicast { get; set; }

        [XmlElement(Order = 4)]
        public float Quality { get; set; }

        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int GovLength { get; set; }

        [XmlIgnore]
        public bool GovLengthSpecified { get; set; }

        [XmlAttribute]
        public string Profile { get; set; }

        [XmlAttribute]
        public bool GuaranteedFrameRate { get; set; }

        [XmlIgnore]
        public bool GuaranteedFrameRateSpecified { get; set; }
    }

    /// <summary>
    /// Width and height of a media2 encoder (tt:VideoResolution2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoResolution2
    {
        [XmlElement(Order = 0)]
        public int Width { get; set; }

        [XmlElement(Order = 1)]
        public int Height { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Frame rate and bitrate limits of a media2 encoder (tt:VideoRateControl2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoRateControl2
    {
        [XmlElement(Order = 0)]
        public float FrameRateLimit { get; set; }

        [XmlElement(Order = 1)]
        public int BitrateLimit { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool ConstantBitRate { get; set; }

        [XmlIgnore]
        public bool ConstantBitRateSpecified { get; set; }
    }

    /// <summary>
    /// Allowed values of a media2 video encoder for one encoding (tt:VideoEncoder2ConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoEncoder2ConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public string Encoding { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange QualityRange { get; set; }

        [XmlElement("ResolutionsAvailable", Order = 2)]
        public VideoResolution2[] ResolutionsAvailable { get; set; }

        [XmlElement(Order = 3)]
        public IntRange BitrateRange { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }

        /// <summary>Lower and upper bound of the group of video frames length.</summary>
        [XmlAttribute]
        public int[] GovLengthRange { get; set; }

        [XmlAttribute]
        public float[] FrameRatesSupported { get; set; }

        [XmlAttribute]
        public string[] ProfilesSupported { get; set; }

        [XmlAttribute]
        public bool ConstantBitRateSupported { get; set; }

        [XmlIgnore]
        public bool ConstantBitRateSupportedSpecified { get; set; }

        [XmlAttribute]
        public bool GuaranteedFrameRateSupported { get; set; }

        [XmlIgnore]
        public bool GuaranteedFrameRateSupportedSpecified { get; set; }
    }

    /// <summary>
    /// An audio encoder configuration of the media2 service (tt:AudioEncoder2Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>Encoding name as registered by IANA, such as PCMU or MP4A-LATM.</summary>
        [XmlElement(Order = 0)]
        public string Encoding { get; set; }

        [XmlElement(Order = 1)]
        public MulticastConfiguration Multicast { get; set; }

        /// <summary>Bitrate in kbps.</summary>
        [XmlElement(Order = 2)]
        public int Bitrate { get; set; }

        /// <summary>Sample rate in kHz.</summary>
        [XmlElement(Order = 3)]
        public int SampleRate { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Bitrates and sample rates of one media2 audio encoding (tt:AudioEncoder2ConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioEncoder2ConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public string Encoding { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] BitrateList { get; set; }

        [XmlArray(Order = 2)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] SampleRateList { get; set; }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// How many encoder instances a video source can run, in total and per codec (tr2:EncoderInstanceInfo).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class EncoderInstanceInfo
    {
        [XmlElement("Codec", Order = 0)]
        public EncoderInstance[] Codec { get; set; }

        [XmlElement(Order = 1)]
        public int Total { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Number of instances of one encoding (tr2:EncoderInstance).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class EncoderInstance
    {
        [XmlElement(Order = 0)]
        public string Encoding { get; set; }

        [XmlElement(Order = 1)]
        public int Number { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Capabilities of the media2 service (tr2:Capabilities2).
    /// </summary>
    [XmlType(TypeName = "Capabilities2", Namespace = OnvifNamespaces.Media2)]
    public class Capabilities21
    {
        [XmlElement(Order = 0)]
        public ProfileCapabilities ProfileCapabilities { get; set; }

        [XmlElement(Order = 1)]
        public StreamingCapabilities1 StreamingCapabilities { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool SnapshotUri { get; set; }

        [XmlIgnore]
        public bool SnapshotUriSpecified { get; set; }

        [XmlAttribute]
        public bool Rotation { get; set; }

        [XmlIgnore]
        public bool RotationSpecified { get; set; }

        [XmlAttribute]
        public bool VideoSourceMode { get; set; }

        [XmlIgnore]
        public bool VideoSourceModeSpecified { get; set; }

        [XmlAttribute]
        public bool OSD { get; set; }

        [XmlIgnore]
        public bool OSDSpecified { get; set; }

        [XmlAttribute]
        public bool Mask { get; set; }

        [XmlIgnore]
        public bool MaskSpecified { get; set; }
    }

    /// <summary>
    /// Capabilities of the media2 profiles (tr2:ProfileCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class ProfileCapabilities
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }

        [XmlAttribute]
        public string[] ConfigurationsSupported { get; set; }
    }

    /// <summary>
    /// Streaming capabilities of the media2 service (tr2:StreamingCapabilities).
    /// </summary>
    [XmlType(TypeName = "StreamingCapabilities", Namespace = OnvifNamespaces.Media2)]
    public class StreamingCapabilities1
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool RTSPStreaming { get; set; }

        [XmlIgnore]
        public bool RTSPStreamingSpecified { get; set; }

        [XmlAttribute]
        public bool RTPMulticast { get; set; }

        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        [XmlAttribute]
        public bool NonAggregateControl { get; set; }

        [XmlIgnore]
        public bool NonAggregateControlSpecified { get; set; }
    }

    /// <summary>
    /// A privacy mask of a video source configuration (tr2:Mask).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class Mask : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string ConfigurationToken { get; set; }

        [XmlElement(Order = 1)]
        public Polygon Polygon { get; set; }

        /// <summary>Mask type, such as Color, Pixelated or Blurred.</summary>
        [XmlElement(Order = 2)]
        public string Type { get; set; }

        [XmlElement(Order = 3)]
        public Color Color { get; set; }

        [XmlElement(Order = 4)]
        public bool Enabled { get; set; }

        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed values of privacy masks (tr2:MaskOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media2)]
    public class MaskOptions
    {
        [XmlElement("Types", Order = 0)]
        public string[] Types { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int MaxMasks { get; set; }

        [XmlAttribute]
        public int MaxPoints { get; set; }
    }

    /// <summary>
    /// Polygon given by its points (tt:Polygon).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Polygon
    {
        [XmlElement("Point", Order = 0)]
        public Vector[] Point { get; set; }
    }

    /// <summary>
    /// Point of a polygon (tt:Vector).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Vector
    {
        [XmlAttribute]
        public float x { get; set; }

        [XmlIgnore]
        public bool xSpecified { get; set; }

        [XmlAttribute]
        public float y { get; set; }

        [XmlIgnore]
        public bool ySpecified { get; set; }
    }

    /// <summary>
    /// A colour in a colour space (tt:Color).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Color
    {
        [XmlAttribute]
        public float X { get; set; }

        [XmlAttribute]
        public float Y { get; set; }

        [XmlAttribute]
        public float Z { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string Colorspace { get; set; }
    }

    /// <summary>
    /// A video source mode of media2 (tr2:VideoSourceMode).
    /// </summary>
    [XmlType(TypeName = "VideoSourceMode", Namespace = OnvifNamespaces.Media2)]
    public class VideoSourceMode1
    {
        [XmlElement(Order = 0)]
        public float MaxFramerate { get; set; }

        [XmlElement(Order = 1)]
        public VideoResolution MaxResolution { get; set; }

        [XmlElement(Order = 2)]
        public string Encodings { get; set; }

        [XmlElement(Order = 3)]
        public bool Reboot { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }
    }
}
