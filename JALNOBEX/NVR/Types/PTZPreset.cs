using Newtonsoft.Json;
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A PTZ preset as returned in a PTZ preset list.
    /// References:
    /// ONVIF Feature List - PTZ Configuration v 1.0 July 1 2014
    /// ONVIF Feature List - Core Specification v 1.8 May 1, 2014
    /// ONVIF Feature List - Event v 1.2 May 1, 2014
    /// ONVIF Feature List - JPEG v 1.1 July 1, 2012
    /// ONVIF Feature List - Media Configuration v 1.0,   July 1, 2014
    /// ONVIF Feature List - Media Streaming v 1.0 July 01 2014
    /// ONVIF Feature List - Media_Advance Configuration v1.0 July 1, 2014
    /// ONVIF Feature List - MPEG-4 v1.1 May 1, 2014
    /// ONVIF Feature List - PTZ Configuration V1.0 Jul 1, 2014
    /// ONVIF Feature List - Provisioning Configuration v 1.0 July 1, 2014
    /// ONVIF Profile S - Access Control Configuration
    /// ONVIF Profile S - Analytics Configuration
    /// ONVIF Profile S - Door Control
    /// ONVIF Profile S - Event
    /// ONVIF Profile S - PTZ configuration
    /// ONVIF Profile T - Imaging Service
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPreset
    {
        /// <summary>
        /// Gets or sets the unique identifier to a preset.
        /// This token is given by the device
        /// and is unique for the device.
        /// </summary>
        /// <returns>
        /// Returns the PTZ preset PresetToken.
        /// </returns>
        [DataMember]
        public string PresetToken { get; set; }

        /// <summary>
        /// Gets or sets the human friendly name for a PTZ preset.
        /// </summary>
        /// <returns>
        /// Returns a string that represents the PTZ preset name.
        /// </returns>
        [DataMember]
        public string PresetName { get; set; }
        /// <summary>
        /// Nullable so that a preset can have no shortcut.
        /// </summary>
        [DataMember]
        public int? ShortcutNumber { get; set; }
    }
}
