namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A PTZ unit of the device with its coordinate spaces and limits (tt:PTZNode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZNode : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public PTZSpaces SupportedPTZSpaces { get; set; }

        [XmlElement(Order = 2)]
        public int MaximumNumberOfPresets { get; set; }

        [XmlElement(Order = 3)]
        public bool HomeSupported { get; set; }

        [XmlElement("AuxiliaryCommands", Order = 4)]
        public string[] AuxiliaryCommands { get; set; }

        [XmlElement(Order = 5)]
        public PTZNodeExtension Extension { get; set; }

        [XmlAttribute]
        public bool FixedHomePosition { get; set; }

        [XmlIgnore]
        public bool FixedHomePositionSpecified { get; set; }
    }

    /// <summary>
    /// Preset tour support of a PTZ node (tt:PTZNodeExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZNodeExtension
    {
        [XmlElement(Order = 0)]
        public PTZPresetTourSupported SupportedPresetTour { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Number of preset tours and the tour operations a node supports (tt:PTZPresetTourSupported).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourSupported
    {
        [XmlElement(Order = 0)]
        public int MaximumNumberOfPresetTours { get; set; }

        [XmlElement("PTZPresetTourOperation", Order = 1)]
        public PTZPresetTourOperation[] PTZPresetTourOperation { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// The coordinate spaces a PTZ node supports (tt:PTZSpaces).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZSpaces
    {
        [XmlElement("AbsolutePanTiltPositionSpace", Order = 0)]
        public Space2DDescription[] AbsolutePanTiltPositionSpace { get; set; }

        [XmlElement("AbsoluteZoomPositionSpace", Order = 1)]
        public Space1DDescription[] AbsoluteZoomPositionSpace { get; set; }

        [XmlElement("RelativePanTiltTranslationSpace", Order = 2)]
        public Space2DDescription[] RelativePanTiltTranslationSpace { get; set; }

        [XmlElement("RelativeZoomTranslationSpace", Order = 3)]
        public Space1DDescription[] RelativeZoomTranslationSpace { get; set; }

        [XmlElement("ContinuousPanTiltVelocitySpace", Order = 4)]
        public Space2DDescription[] ContinuousPanTiltVelocitySpace { get; set; }

        [XmlElement("ContinuousZoomVelocitySpace", Order = 5)]
        public Space1DDescription[] ContinuousZoomVelocitySpace { get; set; }

        [XmlElement("PanTiltSpeedSpace", Order = 6)]
        public Space1DDescription[] PanTiltSpeedSpace { get; set; }

        [XmlElement("ZoomSpeedSpace", Order = 7)]
        public Space1DDescription[] ZoomSpeedSpace { get; set; }

        [XmlElement(Order = 8)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// A two-dimensional coordinate space and its ranges (tt:Space2DDescription).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Space2DDescription
    {
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string URI { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange XRange { get; set; }

        [XmlElement(Order = 2)]
        public FloatRange YRange { get; set; }
    }

    /// <summary>
    /// A one-dimensional coordinate space and its range (tt:Space1DDescription).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Space1DDescription
    {
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string URI { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange XRange { get; set; }
    }

    /// <summary>
    /// Node, default spaces, speed, timeout and limits of a PTZ configuration (tt:PTZConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string NodeToken { get; set; }

        /// <summary>Default absolute pan/tilt space (the schema spells it "Pant").</summary>
        [XmlElement(DataType = "anyURI", Order = 1)]
        public string DefaultAbsolutePantTiltPositionSpace { get; set; }

        [XmlElement(DataType = "anyURI", Order = 2)]
        public string DefaultAbsoluteZoomPositionSpace { get; set; }

        [XmlElement(DataType = "anyURI", Order = 3)]
        public string DefaultRelativePanTiltTranslationSpace { get; set; }

        [XmlElement(DataType = "anyURI", Order = 4)]
        public string DefaultRelativeZoomTranslationSpace { get; set; }

        [XmlElement(DataType = "anyURI", Order = 5)]
        public string DefaultContinuousPanTiltVelocitySpace { get; set; }

        [XmlElement(DataType = "anyURI", Order = 6)]
        public string DefaultContinuousZoomVelocitySpace { get; set; }

        [XmlElement(Order = 7)]
        public PTZSpeed DefaultPTZSpeed { get; set; }

        [XmlElement(DataType = "duration", Order = 8)]
        public string DefaultPTZTimeout { get; set; }

        [XmlElement(Order = 9)]
        public PanTiltLimits PanTiltLimits { get; set; }

        [XmlElement(Order = 10)]
        public ZoomLimits ZoomLimits { get; set; }

        [XmlElement(Order = 11)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// E-flip modes (tt:EFlipMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum EFlipMode
    {
        OFF,
        ON,
        Extended,
    }

    /// <summary>
    /// Reverse modes (tt:ReverseMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ReverseMode
    {
        OFF,
        ON,
        AUTO,
        Extended,
    }

    /// <summary>
    /// Pan/tilt limits of a PTZ configuration (tt:PanTiltLimits).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PanTiltLimits
    {
        [XmlElement(Order = 0)]
        public Space2DDescription Range { get; set; }
    }

    /// <summary>
    /// Zoom limits of a PTZ configuration (tt:ZoomLimits).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ZoomLimits
    {
        [XmlElement(Order = 0)]
        public Space1DDescription Range { get; set; }
    }

    /// <summary>
    /// Allowed values of a PTZ configuration (tt:PTZConfigurationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public PTZSpaces Spaces { get; set; }

        [XmlElement(Order = 1)]
        public DurationRange PTZTimeout { get; set; }

        [XmlElement(Order = 2)]
        public PTControlDirectionOptions PTControlDirection { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed e-flip and reverse modes (tt:PTControlDirectionOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTControlDirectionOptions
    {
        [XmlElement(Order = 0)]
        public EFlipOptions EFlip { get; set; }

        [XmlElement(Order = 1)]
        public ReverseOptions Reverse { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed e-flip modes (tt:EFlipOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class EFlipOptions
    {
        [XmlElement("Mode", Order = 0)]
        public EFlipMode[] Mode { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed reverse modes (tt:ReverseOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReverseOptions
    {
        [XmlElement("Mode", Order = 0)]
        public ReverseMode[] Mode { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Pan/tilt and zoom speed (tt:PTZSpeed).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZSpeed
    {
        [XmlElement(Order = 0)]
        public Vector2D PanTilt { get; set; }

        [XmlElement(Order = 1)]
        public Vector1D Zoom { get; set; }
    }

    /// <summary>
    /// Pan/tilt and zoom position or translation (tt:PTZVector).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZVector
    {
        [XmlElement(Order = 0)]
        public Vector2D PanTilt { get; set; }

        [XmlElement(Order = 1)]
        public Vector1D Zoom { get; set; }
    }

    /// <summary>
    /// Position, move status and error of a PTZ unit (tt:PTZStatus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZStatus
    {
        [XmlElement(Order = 0)]
        public PTZVector Position { get; set; }

        [XmlElement(Order = 1)]
        public PTZMoveStatus MoveStatus { get; set; }

        [XmlElement(Order = 2)]
        public string Error { get; set; }

        [XmlElement(Order = 3)]
        public System.DateTime UtcTime { get; set; }

        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Move status of pan/tilt and zoom (tt:PTZMoveStatus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZMoveStatus
    {
        [XmlElement(Order = 0)]
        public MoveStatus PanTilt { get; set; }

        [XmlIgnore]
        public bool PanTiltSpecified { get; set; }

        [XmlElement(Order = 1)]
        public MoveStatus Zoom { get; set; }

        [XmlIgnore]
        public bool ZoomSpecified { get; set; }
    }

    /// <summary>
    /// Move states (tt:MoveStatus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum MoveStatus
    {
        IDLE,
        MOVING,
        UNKNOWN,
    }

    /// <summary>
    /// A PTZ preset (tt:PTZPreset).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPreset
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public PTZVector PTZPosition { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    /// <summary>
    /// A preset tour of a PTZ node (tt:PresetTour).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PresetTour
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public PTZPresetTourStatus Status { get; set; }

        [XmlElement(Order = 2)]
        public bool AutoStart { get; set; }

        [XmlElement(Order = 3)]
        public PTZPresetTourStartingCondition StartingCondition { get; set; }

        [XmlElement("TourSpot", Order = 4)]
        public PTZPresetTourSpot[] TourSpot { get; set; }

        [XmlElement(Order = 5)]
        public XmlElement Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    /// <summary>
    /// One spot of a preset tour (tt:PTZPresetTourSpot).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourSpot
    {
        [XmlElement(Order = 0)]
        public PTZPresetTourPresetDetail PresetDetail { get; set; }

        [XmlElement(Order = 1)]
        public PTZSpeed Speed { get; set; }

        [XmlElement(DataType = "duration", Order = 2)]
        public string StayTime { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Where a tour spot goes: a preset, the home position or a position (tt:PTZPresetTourPresetDetail).
    /// Only one of the three is sent.
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourPresetDetail
    {
        [XmlElement(Order = 0)]
        public string PresetToken { get; set; }

        [XmlElement(Order = 1)]
        public bool Home { get; set; }

        [XmlIgnore]
        public bool HomeSpecified { get; set; }

        [XmlElement(Order = 2)]
        public PTZVector PTZPosition { get; set; }
    }

    /// <summary>
    /// State and current spot of a preset tour (tt:PTZPresetTourStatus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourStatus
    {
        [XmlElement(Order = 0)]
        public PTZPresetTourState State { get; set; }

        [XmlElement(Order = 1)]
        public PTZPresetTourSpot CurrentTourSpot { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Preset tour states (tt:PTZPresetTourState).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum PTZPresetTourState
    {
        Idle,
        Touring,
        Paused,
        Extended,
    }

    /// <summary>
    /// Recurrence and direction of a preset tour (tt:PTZPresetTourStartingCondition).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourStartingCondition
    {
        [XmlElement(Order = 0)]
        public int RecurringTime { get; set; }

        [XmlIgnore]
        public bool RecurringTimeSpecified { get; set; }

        [XmlElement(DataType = "duration", Order = 1)]
        public string RecurringDuration { get; set; }

        [XmlElement(Order = 2)]
        public PTZPresetTourDirection Direction { get; set; }

        [XmlIgnore]
        public bool DirectionSpecified { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }

        [XmlAttribute]
        public bool RandomPresetOrder { get; set; }

        [XmlIgnore]
        public bool RandomPresetOrderSpecified { get; set; }
    }

    /// <summary>
    /// Preset tour directions (tt:PTZPresetTourDirection).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum PTZPresetTourDirection
    {
        Forward,
        Backward,
        Extended,
    }

    /// <summary>
    /// Preset tour operations (tt:PTZPresetTourOperation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum PTZPresetTourOperation
    {
        Start,
        Stop,
        Pause,
        Extended,
    }

    /// <summary>
    /// Allowed values of a preset tour (tt:PTZPresetTourOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourOptions
    {
        [XmlElement(Order = 0)]
        public bool AutoStart { get; set; }

        [XmlElement(Order = 1)]
        public PTZPresetTourStartingConditionOptions StartingCondition { get; set; }

        [XmlElement(Order = 2)]
        public PTZPresetTourSpotOptions TourSpot { get; set; }
    }

    /// <summary>
    /// Allowed recurrences and directions of a preset tour (tt:PTZPresetTourStartingConditionOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourStartingConditionOptions
    {
        [XmlElement(Order = 0)]
        public IntRange RecurringTime { get; set; }

        [XmlElement(Order = 1)]
        public DurationRange RecurringDuration { get; set; }

        [XmlElement("Direction", Order = 2)]
        public PTZPresetTourDirection[] Direction { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed presets and stay times of a tour spot (tt:PTZPresetTourSpotOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourSpotOptions
    {
        [XmlElement(Order = 0)]
        public PTZPresetTourPresetDetailOptions PresetDetail { get; set; }

        [XmlElement(Order = 1)]
        public DurationRange StayTime { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed targets of a tour spot (tt:PTZPresetTourPresetDetailOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPresetTourPresetDetailOptions
    {
        [XmlElement("PresetToken", Order = 0)]
        public string[] PresetToken { get; set; }

        [XmlElement(Order = 1)]
        public bool Home { get; set; }

        [XmlIgnore]
        public bool HomeSpecified { get; set; }

        [XmlElement(Order = 2)]
        public Space2DDescription PanTiltPositionSpace { get; set; }

        [XmlElement(Order = 3)]
        public Space1DDescription ZoomPositionSpace { get; set; }

        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }
}
