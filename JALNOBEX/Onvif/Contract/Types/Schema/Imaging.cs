/*
 * Maps the ONVIF imaging schema types onto classes that XmlSerializer reads and writes in SOAP
 * messages. The settings classes carry the values a client reads from or sends to a video source.
 * The options classes mirror them, giving a FloatRange bound for each number and an array of
 * allowed values for each mode. Newer settings sit at the end of nested Extension chains, which
 * end in a raw XmlElement. A value-type member that has a matching Specified flag is only written
 * when that flag is true, and reading sets the flag when the element is present.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Image settings of a video source for imaging service 2.0 (tt:ImagingSettings20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingSettings20
    {
        /// <summary>
        /// A null class-typed member such as this one is left out of the XML. The same holds for
        /// every reference-typed element in this file.
        /// </summary>
        [XmlElement(Order = 0)]
        public BacklightCompensation20 BacklightCompensation { get; set; }

        /// <summary>
        /// XmlSerializer pairs this with BrightnessSpecified by name. Setting Brightness = 50 while
        /// the flag stays false writes no Brightness element at all.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Brightness { get; set; }

        /// <summary>
        /// Set this to true together with Brightness when sending. After reading, a false value
        /// means the device sent no Brightness, not that it sent 0.
        /// </summary>
        [XmlIgnore]
        public bool BrightnessSpecified { get; set; }

        [XmlElement(Order = 2)]
        public float ColorSaturation { get; set; }

        [XmlIgnore]
        public bool ColorSaturationSpecified { get; set; }

        [XmlElement(Order = 3)]
        public float Contrast { get; set; }

        [XmlIgnore]
        public bool ContrastSpecified { get; set; }

        /// <summary>
        /// Exposure, Focus, WideDynamicRange and WhiteBalance are whole sub-objects. They are sent
        /// only when they are non-null.
        /// </summary>
        [XmlElement(Order = 4)]
        public Exposure20 Exposure { get; set; }

        [XmlElement(Order = 5)]
        public FocusConfiguration20 Focus { get; set; }

        /// <summary>
        /// When the property is unset it holds ON, the first member of IrCutFilterMode with value
        /// 0. It still reaches the wire only if IrCutFilterSpecified is true.
        /// </summary>
        [XmlElement(Order = 6)]
        public IrCutFilterMode IrCutFilter { get; set; }

        [XmlIgnore]
        public bool IrCutFilterSpecified { get; set; }

        [XmlElement(Order = 7)]
        public float Sharpness { get; set; }

        [XmlIgnore]
        public bool SharpnessSpecified { get; set; }

        [XmlElement(Order = 8)]
        public WideDynamicRange20 WideDynamicRange { get; set; }

        [XmlElement(Order = 9)]
        public WhiteBalance20 WhiteBalance { get; set; }

        /// <summary>
        /// This is the first link of the extension chain. To send ToneCompensation, a caller must
        /// create this object, then ImagingSettingsExtension202 in its Extension, then
        /// ImagingSettingsExtension203 in that one's Extension.
        /// </summary>
        [XmlElement(Order = 10)]
        public ImagingSettingsExtension20 Extension { get; set; }
    }

    /// <summary>
    /// Image stabilization settings (tt:ImagingSettingsExtension20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingSettingsExtension20
    {
        /// <summary>
        /// Image stabilization is the first setting reached through the extension chain.
        /// </summary>
        [XmlElement(Order = 0)]
        public ImageStabilization ImageStabilization { get; set; }

        /// <summary>
        /// This is the second link of the chain. Leaving it null also drops every setting held
        /// further down.
        /// </summary>
        [XmlElement(Order = 1)]
        public ImagingSettingsExtension202 Extension { get; set; }
    }

    /// <summary>
    /// IR cut filter auto adjustment settings (tt:ImagingSettingsExtension202).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingSettingsExtension202
    {
        /// <summary>
        /// Array items are written as sibling IrCutFilterAutoAdjustment elements with no wrapper
        /// element. A null array writes none of them, and reading collects every repeated element
        /// into the array.
        /// </summary>
        [XmlElement("IrCutFilterAutoAdjustment", Order = 0)]
        public IrCutFilterAutoAdjustment[] IrCutFilterAutoAdjustment { get; set; }

        /// <summary>
        /// This is the third link, which holds tone compensation, defogging and noise reduction.
        /// </summary>
        [XmlElement(Order = 1)]
        public ImagingSettingsExtension203 Extension { get; set; }
    }

    /// <summary>
    /// Tone compensation, defogging and noise reduction settings (tt:ImagingSettingsExtension203).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingSettingsExtension203
    {
        [XmlElement(Order = 0)]
        public ToneCompensation ToneCompensation { get; set; }

        [XmlElement(Order = 1)]
        public Defogging Defogging { get; set; }

        [XmlElement(Order = 2)]
        public NoiseReduction NoiseReduction { get; set; }

        /// <summary>
        /// The chain ends here. Any content of this element is kept as a raw XmlElement and is not
        /// mapped onto typed members.
        /// </summary>
        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Backlight compensation mode and level (tt:BacklightCompensation20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class BacklightCompensation20
    {
        /// <summary>
        /// Mode has no Specified flag, so it is always written. A newly created instance therefore
        /// sends OFF, the first member.
        /// </summary>
        [XmlElement(Order = 0)]
        public BacklightCompensationMode Mode { get; set; }

        /// <summary>
        /// Level is written only when LevelSpecified is true. This lets a caller switch the mode
        /// without sending a level.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }
    }

    /// <summary>
    /// Backlight compensation modes (tt:BacklightCompensationMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum BacklightCompensationMode
    {
        /// <summary>
        /// The member order fixes the default. OFF has value 0, so it is what an unset Mode
        /// property holds.
        /// </summary>
        OFF,
        ON,
    }

    /// <summary>
    /// Exposure mode, priority, window and limits (tt:Exposure20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Exposure20
    {
        /// <summary>
        /// Mode is always written. On a new instance it is AUTO, the first member of ExposureMode.
        /// </summary>
        [XmlElement(Order = 0)]
        public ExposureMode Mode { get; set; }

        /// <summary>
        /// When unset this holds LowNoise, the first member. It is sent only if PrioritySpecified
        /// is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public ExposurePriority Priority { get; set; }

        [XmlIgnore]
        public bool PrioritySpecified { get; set; }

        /// <summary>
        /// The Window is omitted when null.
        /// </summary>
        [XmlElement(Order = 2)]
        public Rectangle Window { get; set; }

        /// <summary>
        /// Each minimum and maximum has its own flag, so a caller may send only one side of a
        /// limit. Nothing here checks that a minimum is no greater than its maximum.
        /// </summary>
        [XmlElement(Order = 3)]
        public float MinExposureTime { get; set; }

        [XmlIgnore]
        public bool MinExposureTimeSpecified { get; set; }

        [XmlElement(Order = 4)]
        public float MaxExposureTime { get; set; }

        [XmlIgnore]
        public bool MaxExposureTimeSpecified { get; set; }

        [XmlElement(Order = 5)]
        public float MinGain { get; set; }

        [XmlIgnore]
        public bool MinGainSpecified { get; set; }

        [XmlElement(Order = 6)]
        public float MaxGain { get; set; }

        [XmlIgnore]
        public bool MaxGainSpecified { get; set; }

        [XmlElement(Order = 7)]
        public float MinIris { get; set; }

        [XmlIgnore]
        public bool MinIrisSpecified { get; set; }

        [XmlElement(Order = 8)]
        public float MaxIris { get; set; }

        [XmlIgnore]
        public bool MaxIrisSpecified { get; set; }

        /// <summary>
        /// ExposureTime, Gain and Iris are single values, each with its own flag. Their flags do
        /// not depend on the limit flags above.
        /// </summary>
        [XmlElement(Order = 9)]
        public float ExposureTime { get; set; }

        [XmlIgnore]
        public bool ExposureTimeSpecified { get; set; }

        [XmlElement(Order = 10)]
        public float Gain { get; set; }

        [XmlIgnore]
        public bool GainSpecified { get; set; }

        [XmlElement(Order = 11)]
        public float Iris { get; set; }

        [XmlIgnore]
        public bool IrisSpecified { get; set; }
    }

    /// <summary>
    /// Exposure modes (tt:ExposureMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ExposureMode
    {
        AUTO,
        MANUAL,
    }

    /// <summary>
    /// What the automatic exposure favours (tt:ExposurePriority).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ExposurePriority
    {
        LowNoise,
        FrameRate,
    }

    /// <summary>
    /// Focus mode, speed and limits (tt:FocusConfiguration20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FocusConfiguration20
    {
        /// <summary>
        /// AutoFocusMode is always written, and it is AUTO on a new instance.
        /// </summary>
        [XmlElement(Order = 0)]
        public AutoFocusMode AutoFocusMode { get; set; }

        /// <summary>
        /// DefaultSpeed, NearLimit and FarLimit are written only when their Specified flags are
        /// true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float DefaultSpeed { get; set; }

        [XmlIgnore]
        public bool DefaultSpeedSpecified { get; set; }

        [XmlElement(Order = 2)]
        public float NearLimit { get; set; }

        [XmlIgnore]
        public bool NearLimitSpecified { get; set; }

        [XmlElement(Order = 3)]
        public float FarLimit { get; set; }

        [XmlIgnore]
        public bool FarLimitSpecified { get; set; }

        /// <summary>
        /// Content of the focus extension is kept as a raw XmlElement.
        /// </summary>
        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Focus modes (tt:AutoFocusMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum AutoFocusMode
    {
        AUTO,
        MANUAL,
    }

    /// <summary>
    /// Wide dynamic range mode and level (tt:WideDynamicRange20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class WideDynamicRange20
    {
        /// <summary>
        /// Mode is always written, and it is OFF on a new instance.
        /// </summary>
        [XmlElement(Order = 0)]
        public WideDynamicMode Mode { get; set; }

        /// <summary>
        /// Level is written only when LevelSpecified is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }
    }

    /// <summary>
    /// Wide dynamic range modes (tt:WideDynamicMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum WideDynamicMode
    {
        OFF,
        ON,
    }

    /// <summary>
    /// White balance mode and gains (tt:WhiteBalance20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class WhiteBalance20
    {
        /// <summary>
        /// Mode is always written, and it is AUTO on a new instance.
        /// </summary>
        [XmlElement(Order = 0)]
        public WhiteBalanceMode Mode { get; set; }

        /// <summary>
        /// CrGain and CbGain each have their own flag, so either one can be sent alone.
        /// </summary>
        [XmlElement(Order = 1)]
        public float CrGain { get; set; }

        [XmlIgnore]
        public bool CrGainSpecified { get; set; }

        [XmlElement(Order = 2)]
        public float CbGain { get; set; }

        [XmlIgnore]
        public bool CbGainSpecified { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// White balance modes (tt:WhiteBalanceMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum WhiteBalanceMode
    {
        AUTO,
        MANUAL,
    }

    /// <summary>
    /// IR cut filter modes (tt:IrCutFilterMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum IrCutFilterMode
    {
        /// <summary>
        /// The member names are written as the XML text. Because ON comes first, ON is the default
        /// value of this enum.
        /// </summary>
        ON,
        OFF,
        AUTO,
    }

    /// <summary>
    /// Image stabilization mode and level (tt:ImageStabilization).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImageStabilization
    {
        /// <summary>
        /// Mode is always written, and it is OFF on a new instance.
        /// </summary>
        [XmlElement(Order = 0)]
        public ImageStabilizationMode Mode { get; set; }

        /// <summary>
        /// Level is written only when LevelSpecified is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Image stabilization modes (tt:ImageStabilizationMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ImageStabilizationMode
    {
        OFF,
        ON,
        AUTO,

        /// <summary>
        /// XmlEnum makes EXTENDED travel as the text "Extended". The other members use their own
        /// names, so incoming text must match "Extended" exactly to read as this member.
        /// </summary>
        [XmlEnum("Extended")]
        EXTENDED,
    }

    /// <summary>
    /// When the IR cut filter switches automatically (tt:IrCutFilterAutoAdjustment).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IrCutFilterAutoAdjustment
    {
        /// <summary>Common, ToOn or ToOff.</summary>
        [XmlElement(Order = 0)]
        public string BoundaryType { get; set; }

        /// <summary>
        /// BoundaryOffset is sent only when BoundaryOffsetSpecified is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float BoundaryOffset { get; set; }

        [XmlIgnore]
        public bool BoundaryOffsetSpecified { get; set; }

        /// <summary>
        /// With the duration data type, the string is written as it stands, for example "PT30S".
        /// The text must already be valid xs:duration.
        /// </summary>
        [XmlElement(DataType = "duration", Order = 2)]
        public string ResponseTime { get; set; }

        /// <summary>
        /// Content of this extension is kept as a raw XmlElement.
        /// </summary>
        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Tone compensation mode and level (tt:ToneCompensation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ToneCompensation
    {
        /// <summary>OFF, ON or AUTO.</summary>
        [XmlElement(Order = 0)]
        public string Mode { get; set; }

        /// <summary>
        /// Mode is a plain string, so any text is accepted on reading and writing. Level is sent
        /// only when its flag is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Defogging mode and level (tt:Defogging).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Defogging
    {
        /// <summary>OFF, ON or AUTO.</summary>
        [XmlElement(Order = 0)]
        public string Mode { get; set; }

        /// <summary>
        /// Mode is a plain string here too. Level is sent only when its flag is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Noise reduction level (tt:NoiseReduction).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NoiseReduction
    {
        /// <summary>
        /// Level has no Specified flag, so it is always written and reads as 0 when unset.
        /// </summary>
        [XmlElement(Order = 0)]
        public float Level { get; set; }

        /// <summary>
        /// Child elements that match no typed member are collected here.
        /// </summary>
        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed image settings of a video source (tt:ImagingOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingOptions20
    {
        /// <summary>
        /// Each member mirrors the same-named setting in ImagingSettings20. Numbers become
        /// FloatRange bounds, and modes become lists of allowed values.
        /// </summary>
        [XmlElement(Order = 0)]
        public BacklightCompensationOptions20 BacklightCompensation { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Brightness { get; set; }

        [XmlElement(Order = 2)]
        public FloatRange ColorSaturation { get; set; }

        [XmlElement(Order = 3)]
        public FloatRange Contrast { get; set; }

        [XmlElement(Order = 4)]
        public ExposureOptions20 Exposure { get; set; }

        [XmlElement(Order = 5)]
        public FocusOptions20 Focus { get; set; }

        /// <summary>
        /// Each allowed mode is read from a repeated IrCutFilterModes element with no wrapper
        /// element.
        /// </summary>
        [XmlElement("IrCutFilterModes", Order = 6)]
        public IrCutFilterMode[] IrCutFilterModes { get; set; }

        [XmlElement(Order = 7)]
        public FloatRange Sharpness { get; set; }

        [XmlElement(Order = 8)]
        public WideDynamicRangeOptions20 WideDynamicRange { get; set; }

        [XmlElement(Order = 9)]
        public WhiteBalanceOptions20 WhiteBalance { get; set; }

        /// <summary>
        /// This is the options extension chain. It runs through ImagingOptions20Extension2 and
        /// ImagingOptions20Extension3 in the same way as the settings chain.
        /// </summary>
        [XmlElement(Order = 10)]
        public ImagingOptions20Extension Extension { get; set; }
    }

    /// <summary>
    /// Allowed image stabilization settings (tt:ImagingOptions20Extension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingOptions20Extension
    {
        [XmlElement(Order = 0)]
        public ImageStabilizationOptions ImageStabilization { get; set; }

        /// <summary>
        /// Leaving this null drops the IR cut filter, tone compensation, defogging and noise
        /// reduction options.
        /// </summary>
        [XmlElement(Order = 1)]
        public ImagingOptions20Extension2 Extension { get; set; }
    }

    /// <summary>
    /// Allowed IR cut filter auto adjustment settings (tt:ImagingOptions20Extension2).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingOptions20Extension2
    {
        [XmlElement(Order = 0)]
        public IrCutFilterAutoAdjustmentOptions IrCutFilterAutoAdjustment { get; set; }

        [XmlElement(Order = 1)]
        public ImagingOptions20Extension3 Extension { get; set; }
    }

    /// <summary>
    /// Allowed tone compensation, defogging and noise reduction settings (tt:ImagingOptions20Extension3).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingOptions20Extension3
    {
        /// <summary>
        /// The element names here carry an Options suffix, unlike the matching members in
        /// ImagingSettingsExtension203.
        /// </summary>
        [XmlElement(Order = 0)]
        public ToneCompensationOptions ToneCompensationOptions { get; set; }

        [XmlElement(Order = 1)]
        public DefoggingOptions DefoggingOptions { get; set; }

        [XmlElement(Order = 2)]
        public NoiseReductionOptions NoiseReductionOptions { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed backlight compensation modes and levels (tt:BacklightCompensationOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class BacklightCompensationOptions20
    {
        /// <summary>
        /// A device lists one Mode element for each backlight compensation mode it accepts.
        /// </summary>
        [XmlElement("Mode", Order = 0)]
        public BacklightCompensationMode[] Mode { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Level { get; set; }
    }

    /// <summary>
    /// Allowed exposure modes, priorities and limits (tt:ExposureOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ExposureOptions20
    {
        /// <summary>
        /// Modes and priorities are lists of accepted values, while each exposure value gets its
        /// own FloatRange below.
        /// </summary>
        [XmlElement("Mode", Order = 0)]
        public ExposureMode[] Mode { get; set; }

        [XmlElement("Priority", Order = 1)]
        public ExposurePriority[] Priority { get; set; }

        [XmlElement(Order = 2)]
        public FloatRange MinExposureTime { get; set; }

        [XmlElement(Order = 3)]
        public FloatRange MaxExposureTime { get; set; }

        [XmlElement(Order = 4)]
        public FloatRange MinGain { get; set; }

        [XmlElement(Order = 5)]
        public FloatRange MaxGain { get; set; }

        [XmlElement(Order = 6)]
        public FloatRange MinIris { get; set; }

        [XmlElement(Order = 7)]
        public FloatRange MaxIris { get; set; }

        [XmlElement(Order = 8)]
        public FloatRange ExposureTime { get; set; }

        [XmlElement(Order = 9)]
        public FloatRange Gain { get; set; }

        [XmlElement(Order = 10)]
        public FloatRange Iris { get; set; }
    }

    /// <summary>
    /// Allowed focus modes, speeds and limits (tt:FocusOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FocusOptions20
    {
        /// <summary>
        /// AutoFocusModes is repeated once for each accepted focus mode.
        /// </summary>
        [XmlElement("AutoFocusModes", Order = 0)]
        public AutoFocusMode[] AutoFocusModes { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange DefaultSpeed { get; set; }

        [XmlElement(Order = 2)]
        public FloatRange NearLimit { get; set; }

        [XmlElement(Order = 3)]
        public FloatRange FarLimit { get; set; }

        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed wide dynamic range modes and levels (tt:WideDynamicRangeOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class WideDynamicRangeOptions20
    {
        [XmlElement("Mode", Order = 0)]
        public WideDynamicMode[] Mode { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Level { get; set; }
    }

    /// <summary>
    /// Allowed white balance modes and gains (tt:WhiteBalanceOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class WhiteBalanceOptions20
    {
        /// <summary>
        /// A device lists one Mode element for each white balance mode it accepts.
        /// </summary>
        [XmlElement("Mode", Order = 0)]
        public WhiteBalanceMode[] Mode { get; set; }

        /// <summary>
        /// The gain ranges are read from elements named YrGain and YbGain.
        /// </summary>
        [XmlElement(Order = 1)]
        public FloatRange YrGain { get; set; }

        [XmlElement(Order = 2)]
        public FloatRange YbGain { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed image stabilization modes and levels (tt:ImageStabilizationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImageStabilizationOptions
    {
        /// <summary>
        /// The list may include EXTENDED, which reads from the text "Extended".
        /// </summary>
        [XmlElement("Mode", Order = 0)]
        public ImageStabilizationMode[] Mode { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Level { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed IR cut filter boundaries and response times (tt:IrCutFilterAutoAdjustmentOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IrCutFilterAutoAdjustmentOptions
    {
        [XmlElement("BoundaryType", Order = 0)]
        public string[] BoundaryType { get; set; }

        /// <summary>
        /// The bool is sent only when BoundaryOffsetSpecified is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public bool BoundaryOffset { get; set; }

        [XmlIgnore]
        public bool BoundaryOffsetSpecified { get; set; }

        /// <summary>
        /// This range bounds the ResponseTime that IrCutFilterAutoAdjustment can send.
        /// </summary>
        [XmlElement(Order = 2)]
        public DurationRange ResponseTimeRange { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Allowed tone compensation modes (tt:ToneCompensationOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ToneCompensationOptions
    {
        /// <summary>
        /// The accepted modes are plain strings, one Mode element each.
        /// </summary>
        [XmlElement("Mode", Order = 0)]
        public string[] Mode { get; set; }

        /// <summary>
        /// Level has no Specified flag, so it is always written and is false when unset.
        /// </summary>
        [XmlElement(Order = 1)]
        public bool Level { get; set; }
    }

    /// <summary>
    /// Allowed defogging modes (tt:DefoggingOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DefoggingOptions
    {
        [XmlElement("Mode", Order = 0)]
        public string[] Mode { get; set; }

        /// <summary>
        /// Level has no Specified flag, so it is always written and is false when unset.
        /// </summary>
        [XmlElement(Order = 1)]
        public bool Level { get; set; }
    }

    /// <summary>
    /// Whether the noise reduction level can be set (tt:NoiseReductionOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NoiseReductionOptions
    {
        /// <summary>
        /// Level is always written, since it has no Specified flag.
        /// </summary>
        [XmlElement(Order = 0)]
        public bool Level { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Focus status of a video source (tt:ImagingStatus20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingStatus20
    {
        /// <summary>
        /// The element name is FocusStatus20, the same as the property name.
        /// </summary>
        [XmlElement(Order = 0)]
        public FocusStatus20 FocusStatus20 { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Focus position, move status and error (tt:FocusStatus20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FocusStatus20
    {
        /// <summary>
        /// Position has no flag and is always written.
        /// </summary>
        [XmlElement(Order = 0)]
        public float Position { get; set; }

        [XmlElement(Order = 1)]
        public MoveStatus MoveStatus { get; set; }

        /// <summary>
        /// Error holds the device's error text as a plain string.
        /// </summary>
        [XmlElement(Order = 2)]
        public string Error { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// An absolute, relative or continuous focus move (tt:FocusMove).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FocusMove
    {
        /// <summary>
        /// Each of the three moves is omitted when null, so the caller fills in only the kind of
        /// move it wants.
        /// </summary>
        [XmlElement(Order = 0)]
        public AbsoluteFocus Absolute { get; set; }

        [XmlElement(Order = 1)]
        public RelativeFocus Relative { get; set; }

        [XmlElement(Order = 2)]
        public ContinuousFocus Continuous { get; set; }
    }

    /// <summary>
    /// Focus move to a position (tt:AbsoluteFocus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AbsoluteFocus
    {
        [XmlElement(Order = 0)]
        public float Position { get; set; }

        /// <summary>
        /// Speed is sent only when SpeedSpecified is true.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Speed { get; set; }

        [XmlIgnore]
        public bool SpeedSpecified { get; set; }
    }

    /// <summary>
    /// Focus move by a distance (tt:RelativeFocus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RelativeFocus
    {
        [XmlElement(Order = 0)]
        public float Distance { get; set; }

        /// <summary>
        /// Speed is sent only when SpeedSpecified is true, while Distance is always written.
        /// </summary>
        [XmlElement(Order = 1)]
        public float Speed { get; set; }

        [XmlIgnore]
        public bool SpeedSpecified { get; set; }
    }

    /// <summary>
    /// Focus move at a speed until stopped (tt:ContinuousFocus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ContinuousFocus
    {
        /// <summary>
        /// Speed has no flag here, so it is always written, and 0 is sent when it is unset.
        /// </summary>
        [XmlElement(Order = 0)]
        public float Speed { get; set; }
    }

    /// <summary>
    /// Allowed focus moves (tt:MoveOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MoveOptions20
    {
        /// <summary>
        /// Each member gives the accepted bounds for the FocusMove member of the same name.
        /// </summary>
        [XmlElement(Order = 0)]
        public AbsoluteFocusOptions Absolute { get; set; }

        [XmlElement(Order = 1)]
        public RelativeFocusOptions20 Relative { get; set; }

        [XmlElement(Order = 2)]
        public ContinuousFocusOptions Continuous { get; set; }
    }

    /// <summary>
    /// Allowed absolute focus positions and speeds (tt:AbsoluteFocusOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AbsoluteFocusOptions
    {
        [XmlElement(Order = 0)]
        public FloatRange Position { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Speed { get; set; }
    }

    /// <summary>
    /// Allowed relative focus distances and speeds (tt:RelativeFocusOptions20).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RelativeFocusOptions20
    {
        [XmlElement(Order = 0)]
        public FloatRange Distance { get; set; }

        [XmlElement(Order = 1)]
        public FloatRange Speed { get; set; }
    }

    /// <summary>
    /// Allowed continuous focus speeds (tt:ContinuousFocusOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ContinuousFocusOptions
    {
        [XmlElement(Order = 0)]
        public FloatRange Speed { get; set; }
    }

    /// <summary>
    /// A named imaging preset of a video source (timg:ImagingPreset).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Imaging)]
    public class ImagingPreset
    {
        /// <summary>
        /// This class uses the imaging service namespace, not the schema namespace used by the
        /// other types in this file.
        /// </summary>
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// The token is written as an XML attribute and is left out when null.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public string type { get; set; }
    }
}
