/*
 * Defines the request and option shapes for PTZ control: auxiliary commands, preset and preset
 * tour moves, preset limits, imaging modes, and the ranges a PTZ device accepts for each move
 * type. Every type here routes JSON through WebApiConverter.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A struct, so copies are independent and an unset Command is null.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public struct AuxCommand
    {
        [DataMember]
        public Guid SourceId { get; set; }

        [DataMember]
        public string Command { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public struct AuxCommandOptions
    {
        [DataMember]
        public string[] Commands { get; set; }
    }

    /// <summary>
    /// Addresses a preset by its string token, while GoToPresetByIdData below addresses one by an
    /// integer shortcut number; both carry a Priority.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public class GoToPresetData
    {
        [DataMember]
        public String PresetToken { get; set; }

        [DataMember]
        public Priority Priority { get; set; }
    }

    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public class GoToPresetByIdData
    {
        [DataMember]
        public int ShortcutNumber { get; set; }

        [DataMember]
        public Priority Priority { get; set; }
    }

    /// <summary>
    /// MaxPresetsTours is nullable so the tour limit can be absent, while MaxPresets always has a
    /// value, zero by default.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public struct MaxPTZPresets
    {
        /// <summary>
        /// Max save presents.
        /// </summary>
        [DataMember]
        public Int32 MaxPresets { get; set; }
        /// <summary>
        /// Max save presets tours.
        /// </summary>
        [DataMember]
        public Int32? MaxPresetsTours { get; set; }
    }

    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public class PresetTourData
    {
        [DataMember]
        public String TourToken { get; set; }

        [DataMember]
        public PTZPresetTourOperation PresetTourOperation { get; set; }

        [DataMember]
        public Priority Priority { get; set; }
    }

    /// <summary>
    /// Unlike GoToPresetByIdData, ShortcutNumber here is nullable, so a tour request may omit it.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    [DataContract]
    public class PresetTourByIdData
    {
        [DataMember]
        public int? ShortcutNumber { get; set; }

        [DataMember]
        public PTZPresetTourOperation PresetTourOperation { get; set; }

        [DataMember]
        public Priority Priority { get; set; }
    }

    /// <summary>
    /// Holds the current focus and iris modes, one value each.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    public class PtzImagingSettings
    {
        public AutoFocusMode FocusMode { get; set; }
        public ExposureMode IrisMode { get; set; }
    }

    #region New interface

    /// <summary>
    /// Describes what a PTZ device accepts; HelpInfo attributes attach help text to members, and
    /// FocusModes and IrisModes each hold a single nullable mode despite their plural names.
    /// </summary>
    [JsonConverter(typeof (WebApiConverter))]
    public class PTZOptions
    {
        
        [HelpInfo("PTZ vector range")]
        public PtzContinuesOption ContinuesMove { get; set; }
        
        [HelpInfo]
        public PtzAbsoluteOption AbsoluteMove { get; set; }

        [HelpInfo("For future use.")]
        public PtzRelativeOption RelativeMove { get; set; }

        [HelpInfo]
        public AutoFocusMode? FocusModes { get; set; }

        [HelpInfo]
        public ExposureMode? IrisModes { get; set; }

        /// <summary>
        /// PtzTimeout gives the timeout range for continuous moves, while PtzOptimalTimeOut is kept
        /// as plain text.
        /// </summary>
        [HelpInfo("PTZ Min/Max timeout for continues move.")]
        public DurationRange PtzTimeout { get; set; }

        [HelpInfo()]
        public String PtzOptimalTimeOut { get; set; }
    }

    /// <summary>
    /// The three base option classes hold FloatRange bounds: speed only for continuous moves, and
    /// position or distance plus speed for absolute and relative moves.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class BaseContinuesOption
    {
        [HelpInfo("Speed range.")]
        public FloatRange Speed { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class BaseAbsoluteOption
    {
        [HelpInfo()]
        public FloatRange Position { get; set; }
        
        [HelpInfo()]
        public FloatRange Speed { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class BaseRelativeOption
    {
        [HelpInfo()]
        public FloatRange Distance { get; set; }
        [HelpInfo()]
        public FloatRange Speed { get; set; }
    }
    #endregion
}
