namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A media profile: the set of configurations that make one stream (tt:Profile).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Profile
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public VideoSourceConfiguration VideoSourceConfiguration { get; set; }

        [XmlElement(Order = 2)]
        public AudioSourceConfiguration AudioSourceConfiguration { get; set; }

        [XmlElement(Order = 3)]
        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }

        [XmlElement(Order = 4)]
        public AudioEncoderConfiguration AudioEncoderConfiguration { get; set; }

        [XmlElement(Order = 5)]
        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get; set; }

        [XmlElement(Order = 6)]
        public PTZConfiguration PTZConfiguration { get; set; }

        [XmlElement(Order = 7)]
        public MetadataConfiguration MetadataConfiguration { get; set; }

        [XmlElement(Order = 8)]
        public ProfileExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        /// <summary>True when the profile cannot be deleted.</summary>
        [XmlAttribute]
        public bool @fixed { get; set; }

        [XmlIgnore]
        public bool fixedSpecified { get; set; }
    }

    /// <summary>
    /// Audio output and decoder configurations of a profile (tt:ProfileExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ProfileExtension
    {
        [XmlElement(Order = 0)]
        public AudioOutputConfiguration AudioOutputConfiguration { get; set; }

        [XmlElement(Order = 1)]
        public AudioDecoderConfiguration AudioDecoderConfiguration { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// A physical video input (tt:VideoSource).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSource : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public float Framerate { get; set; }

        [XmlElement(Order = 1)]
        public VideoResolution Resolution { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Imaging { get; set; }

        [XmlElement(Order = 3)]
        public VideoSourceExtension Extension { get; set; }
    }

    /// <summary>
    /// Imaging settings of a video source for imaging service 2.0 (tt:VideoSourceExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSourceExtension
    {
        [XmlElement(Order = 0)]
        public ImagingSettings20 Imaging { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// A physical audio input (tt:AudioSource).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioSource : DeviceEntity
    {
        /// <summary>Number of channels (1 mono, 2 stereo).</summary>
        [XmlElement(Order = 0)]
        public int Channels { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A physical audio output (tt:AudioOutput).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioOutput : DeviceEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Source and capture window of a video source configuration (tt:VideoSourceConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSourceConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string SourceToken { get; set; }

        [XmlElement(Order = 1)]
        public IntRectangle Bounds { get; set; }

        [XmlElement(Order = 2)]
        public VideoSourceConfigurationExtension Extension { get; set; }

        [XmlAttribute]
        public string ViewMode { get; set; }
    }

    /// <summary>
    /// Rotation of a video source configuration (tt:VideoSourceConfigurationExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSourceConfigurationExtension
    {
        [XmlElement(Order = 0)]
        public Rotate Rotate { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Rotation mode and angle of the image (tt:Rotate).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Rotate
    {
        [XmlElement(Order = 0)]
        public RotateMode Mode { get; set; }

        [XmlElement(Order = 1)]
        public int Degree { get; set; }

        [XmlIgnore]
        public bool DegreeSpecified { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Rotation modes (tt:RotateMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum RotateMode
    {
        OFF,
        ON,
        AUTO,
    }

    /// <summary>
    /// Allowed values of a video source configuration (tt:VideoSourceConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSourceConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public IntRectangleRange BoundsRange { get; set; }

        [XmlElement("VideoSourceTokensAvailable", Order = 1)]
        public string[] VideoSourceTokensAvailable { get; set; }

        [XmlElement(Order = 2)]
        public VideoSourceConfigurationOptionsExtension Extension { get; set; }

        [XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }
    }

    /// <summary>
    /// Rotation options of a video source configuration (tt:VideoSourceConfigurationOptionsExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoSourceConfigurationOptionsExtension
    {
        [XmlElement(Order = 0)]
        public RotateOptions Rotate { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Supported rotation modes and angles (tt:RotateOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RotateOptions
    {
        [XmlElement("Mode", Order = 0)]
        public RotateMode[] Mode { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] DegreeList { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }

        /// <summary>True when a change of rotation needs a reboot.</summary>
        [XmlAttribute]
        public bool Reboot { get; set; }

        [XmlIgnore]
        public bool RebootSpecified { get; set; }
    }

    /// <summary>
    /// Audio input of an audio source configuration (tt:AudioSourceConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioSourceConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string SourceToken { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Audio inputs an audio source configuration can use (tt:AudioSourceConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioSourceConfigurationOptions
    {
        [XmlElement("InputTokensAvailable", Order = 0)]
        public string[] InputTokensAvailable { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Encoding, resolution, quality and rate of a video encoder (tt:VideoEncoderConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoEncoderConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public VideoEncoding Encoding { get; set; }

        [XmlElement(Order = 1)]
        public VideoResolution Resolution { get; set; }

        [XmlElement(Order = 2)]
        public float Quality { get; set; }

        [XmlElement(Order = 3)]
        public VideoRateControl RateControl { get; set; }

        [XmlElement(Order = 4)]
        public Mpeg4Configuration MPEG4 { get; set; }

        [XmlElement(Order = 5)]
        public H264Configuration H264 { get; set; }

        [XmlElement(Order = 6)]
        public MulticastConfiguration Multicast { get; set; }

        [XmlElement(DataType = "duration", Order = 7)]
        public string SessionTimeout { get; set; }

        [XmlAnyElement(Order = 8)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool GuaranteedFrameRate { get; set; }

        [XmlIgnore]
        public bool GuaranteedFrameRateSpecified { get; set; }
    }

    /// <summary>
    /// Video encodings of media ver10 (tt:VideoEncoding).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum VideoEncoding
    {
        JPEG,
        MPEG4,
        H264,
    }

    /// <summary>
    /// Frame rate, encoding interval and bitrate limits of an encoder (tt:VideoRateControl).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoRateControl
    {
        [XmlElement(Order = 0)]
        public int FrameRateLimit { get; set; }

        [XmlElement(Order = 1)]
        public int EncodingInterval { get; set; }

        [XmlElement(Order = 2)]
        public int BitrateLimit { get; set; }
    }

    /// <summary>
    /// MPEG-4 settings of an encoder (tt:Mpeg4Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Mpeg4Configuration
    {
        [XmlElement(Order = 0)]
        public int GovLength { get; set; }

        [XmlElement(Order = 1)]
        public Mpeg4Profile Mpeg4Profile { get; set; }
    }

    /// <summary>
    /// MPEG-4 profiles (tt:Mpeg4Profile).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum Mpeg4Profile
    {
        SP,
        ASP,
    }

    /// <summary>
    /// H.264 settings of an encoder (tt:H264Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class H264Configuration
    {
        [XmlElement(Order = 0)]
        public int GovLength { get; set; }

        [XmlElement(Order = 1)]
        public H264Profile H264Profile { get; set; }
    }

    /// <summary>
    /// H.264 profiles (tt:H264Profile).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum H264Profile
    {
        Baseline,
        Main,
        Extended,
        High,
    }

    /// <summary>
    /// Allowed values of a video encoder configuration (tt:VideoEncoderConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoEncoderConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public IntRange QualityRange { get; set; }

        [XmlElement(Order = 1)]
        public JpegOptions JPEG { get; set; }

        [XmlElement(Order = 2)]
        public Mpeg4Options MPEG4 { get; set; }

        [XmlElement(Order = 3)]
        public H264Options H264 { get; set; }

        [XmlElement(Order = 4)]
        public VideoEncoderOptionsExtension Extension { get; set; }

        [XmlAttribute]
        public bool GuaranteedFrameRateSupported { get; set; }

        [XmlIgnore]
        public bool GuaranteedFrameRateSupportedSpecified { get; set; }
    }

    /// <summary>
    /// JPEG options of an encoder (tt:JpegOptions).
    /// </summary>
    [XmlInclude(typeof(JpegOptions2))]
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class JpegOptions
    {
        [XmlElement("ResolutionsAvailable", Order = 0)]
        public VideoResolution[] ResolutionsAvailable { get; set; }

        [XmlElement(Order = 1)]
        public IntRange FrameRateRange { get; set; }

        [XmlElement(Order = 2)]
        public IntRange EncodingIntervalRange { get; set; }
    }

    /// <summary>
    /// MPEG-4 options of an encoder (tt:Mpeg4Options).
    /// </summary>
    [XmlInclude(typeof(Mpeg4Options2))]
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Mpeg4Options
    {
        [XmlElement("ResolutionsAvailable", Order = 0)]
        public VideoResolution[] ResolutionsAvailable { get; set; }

        [XmlElement(Order = 1)]
        public IntRange GovLengthRange { get; set; }

        [XmlElement(Order = 2)]
        public IntRange FrameRateRange { get; set; }

        [XmlElement(Order = 3)]
        public IntRange EncodingIntervalRange { get; set; }

        [XmlElement("Mpeg4ProfilesSupported", Order = 4)]
        public Mpeg4Profile[] Mpeg4ProfilesSupported { get; set; }
    }

    /// <summary>
    /// H.264 options of an encoder (tt:H264Options).
    /// </summary>
    [XmlInclude(typeof(H264Options2))]
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class H264Options
    {
        [XmlElement("ResolutionsAvailable", Order = 0)]
        public VideoResolution[] ResolutionsAvailable { get; set; }

        [XmlElement(Order = 1)]
        public IntRange GovLengthRange { get; set; }

        [XmlElement(Order = 2)]
        public IntRange FrameRateRange { get; set; }

        [XmlElement(Order = 3)]
        public IntRange EncodingIntervalRange { get; set; }

        [XmlElement("H264ProfilesSupported", Order = 4)]
        public H264Profile[] H264ProfilesSupported { get; set; }
    }

    /// <summary>
    /// Encoder options with bitrate ranges (tt:VideoEncoderOptionsExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoEncoderOptionsExtension
    {
        [XmlElement(Order = 0)]
        public JpegOptions2 JPEG { get; set; }

        [XmlElement(Order = 1)]
        public Mpeg4Options2 MPEG4 { get; set; }

        [XmlElement(Order = 2)]
        public H264Options2 H264 { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// JPEG options with a bitrate range (tt:JpegOptions2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class JpegOptions2 : JpegOptions
    {
        [XmlElement(Order = 3)]
        public IntRange BitrateRange { get; set; }
    }

    /// <summary>
    /// MPEG-4 options with a bitrate range (tt:Mpeg4Options2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Mpeg4Options2 : Mpeg4Options
    {
        [XmlElement(Order = 5)]
        public IntRange BitrateRange { get; set; }
    }

    /// <summary>
    /// H.264 options with a bitrate range (tt:H264Options2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class H264Options2 : H264Options
    {
        [XmlElement(Order = 5)]
        public IntRange BitrateRange { get; set; }
    }

    /// <summary>
    /// Encoding, bitrate and sample rate of an audio encoder (tt:AudioEncoderConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioEncoderConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public AudioEncoding Encoding { get; set; }

        /// <summary>Bitrate in kbps.</summary>
        [XmlElement(Order = 1)]
        public int Bitrate { get; set; }

        /// <summary>Sample rate in kHz.</summary>
        [XmlElement(Order = 2)]
        public int SampleRate { get; set; }

        [XmlElement(Order = 3)]
        public MulticastConfiguration Multicast { get; set; }

        [XmlElement(DataType = "duration", Order = 4)]
        public string SessionTimeout { get; set; }

        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Audio encodings of media ver10 (tt:AudioEncoding).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum AudioEncoding
    {
        G711,
        G726,
        AAC,
    }

    /// <summary>
    /// Allowed values of an audio encoder configuration (tt:AudioEncoderConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioEncoderConfigurationOptions
    {
        [XmlElement("Options", Order = 0)]
        public AudioEncoderConfigurationOption[] Options { get; set; }
    }

    /// <summary>
    /// Bitrates and sample rates of one audio encoding (tt:AudioEncoderConfigurationOption).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioEncoderConfigurationOption
    {
        [XmlElement(Order = 0)]
        public AudioEncoding Encoding { get; set; }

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
    /// Audio output, send primacy and level of an audio output configuration (tt:AudioOutputConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioOutputConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string OutputToken { get; set; }

        [XmlElement(DataType = "anyURI", Order = 1)]
        public string SendPrimacy { get; set; }

        [XmlElement(Order = 2)]
        public int OutputLevel { get; set; }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed values of an audio output configuration (tt:AudioOutputConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioOutputConfigurationOptions
    {
        [XmlElement("OutputTokensAvailable", Order = 0)]
        public string[] OutputTokensAvailable { get; set; }

        [XmlElement("SendPrimacyOptions", DataType = "anyURI", Order = 1)]
        public string[] SendPrimacyOptions { get; set; }

        [XmlElement(Order = 2)]
        public IntRange OutputLevelRange { get; set; }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// An audio decoder configuration (tt:AudioDecoderConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioDecoderConfiguration : ConfigurationEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Decoding options per audio encoding (tt:AudioDecoderConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AudioDecoderConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public AACDecOptions AACDecOptions { get; set; }

        [XmlElement(Order = 1)]
        public G711DecOptions G711DecOptions { get; set; }

        [XmlElement(Order = 2)]
        public G726DecOptions G726DecOptions { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// AAC decoding options (tt:AACDecOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AACDecOptions
    {
        [XmlArray(Order = 0)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] Bitrate { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] SampleRateRange { get; set; }
    }

    /// <summary>
    /// G.711 decoding options (tt:G711DecOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class G711DecOptions
    {
        [XmlArray(Order = 0)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] Bitrate { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] SampleRateRange { get; set; }
    }

    /// <summary>
    /// G.726 decoding options (tt:G726DecOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class G726DecOptions
    {
        [XmlArray(Order = 0)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] Bitrate { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Items", IsNullable = false)]
        public int[] SampleRateRange { get; set; }
    }

    /// <summary>
    /// Content and transport of a metadata stream (tt:MetadataConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MetadataConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public PTZFilter PTZStatus { get; set; }

        [XmlElement(Order = 1)]
        public EventSubscription Events { get; set; }

        [XmlElement(Order = 2)]
        public bool Analytics { get; set; }

        [XmlIgnore]
        public bool AnalyticsSpecified { get; set; }

        [XmlElement(Order = 3)]
        public MulticastConfiguration Multicast { get; set; }

        [XmlElement(DataType = "duration", Order = 4)]
        public string SessionTimeout { get; set; }

        [XmlElement(Order = 5)]
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration { get; set; }

        [XmlElement(Order = 6)]
        public XmlElement Extension { get; set; }

        [XmlAttribute]
        public string CompressionType { get; set; }
    }

    /// <summary>
    /// PTZ status content of a metadata stream (tt:PTZFilter).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZFilter
    {
        [XmlElement(Order = 0)]
        public bool Status { get; set; }

        [XmlElement(Order = 1)]
        public bool Position { get; set; }
    }

    /// <summary>
    /// Event content of a metadata stream (tt:EventSubscription).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class EventSubscription
    {
        [XmlElement(Order = 0)]
        public JALNOBEX.Onvif.Contract.Events.FilterType Filter { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement SubscriptionPolicy { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed values of a metadata configuration (tt:MetadataConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MetadataConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public PTZStatusFilterOptions PTZStatusFilterOptions { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Which PTZ status content a metadata stream supports (tt:PTZStatusFilterOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZStatusFilterOptions
    {
        [XmlElement(Order = 0)]
        public bool PanTiltStatusSupported { get; set; }

        [XmlElement(Order = 1)]
        public bool ZoomStatusSupported { get; set; }

        [XmlElement(Order = 2)]
        public bool PanTiltPositionSupported { get; set; }

        [XmlIgnore]
        public bool PanTiltPositionSupportedSpecified { get; set; }

        [XmlElement(Order = 3)]
        public bool ZoomPositionSupported { get; set; }

        [XmlIgnore]
        public bool ZoomPositionSupportedSpecified { get; set; }

        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Address and validity of a stream or snapshot URI (tt:MediaUri).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MediaUri
    {
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string Uri { get; set; }

        [XmlElement(Order = 1)]
        public bool InvalidAfterConnect { get; set; }

        [XmlElement(Order = 2)]
        public bool InvalidAfterReboot { get; set; }

        [XmlElement(DataType = "duration", Order = 3)]
        public string Timeout { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Stream type and transport asked for in GetStreamUri (tt:StreamSetup).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class StreamSetup
    {
        [XmlElement(Order = 0)]
        public StreamType Stream { get; set; }

        [XmlElement(Order = 1)]
        public Transport Transport { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Unicast or multicast RTP (tt:StreamType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum StreamType
    {
        [XmlEnum("RTP-Unicast")]
        RTPUnicast,

        [XmlEnum("RTP-Multicast")]
        RTPMulticast,
    }

    /// <summary>
    /// Transport protocol of a stream, possibly tunnelled (tt:Transport).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Transport
    {
        [XmlElement(Order = 0)]
        public TransportProtocol Protocol { get; set; }

        [XmlElement(Order = 1)]
        public Transport Tunnel { get; set; }
    }

    /// <summary>
    /// Transport protocols (tt:TransportProtocol).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum TransportProtocol
    {
        UDP,
        TCP,
        RTSP,
        HTTP,
    }

    /// <summary>
    /// An on screen display of a video source configuration (tt:OSDConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class OSDConfiguration : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public OSDReference VideoSourceConfigurationToken { get; set; }

        [XmlElement(Order = 1)]
        public OSDType Type { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Token of the video source configuration an OSD belongs to (tt:OSDReference).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class OSDReference
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Kinds of on screen display (tt:OSDType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum OSDType
    {
        Text,
        Image,
        Extended,
    }

    /// <summary>
    /// Allowed values of on screen displays (tt:OSDConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class OSDConfigurationOptions
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Capabilities of the media profiles (trt:ProfileCapabilities).
    /// </summary>
    [XmlType(TypeName = "ProfileCapabilities", Namespace = OnvifNamespaces.Media)]
    public class ProfileCapabilities1
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }
    }

    /// <summary>
    /// Streaming capabilities of the media service (trt:StreamingCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media)]
    public class StreamingCapabilities
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool RTPMulticast { get; set; }

        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_TCPSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }
    }

    /// <summary>
    /// A video source mode of media ver10 (trt:VideoSourceMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Media)]
    public class VideoSourceMode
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

    /// <summary>
    /// Transport protocol of a source, set through the vendor media extension service.
    /// </summary>
    public enum CommProtocol
    {
        HTTP,
        HTTPS,
        RTSP,
        UDP,
    }
}
