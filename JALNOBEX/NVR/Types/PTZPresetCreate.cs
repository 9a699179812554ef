using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A PTZ preset create object.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPresetCreate
    {
        /// <summary>
        /// Name of the new preset.
        /// </summary>
        [DataMember]
        public string PresetName { get; set; }
        /// <summary>
        /// Shortcut number of the new preset.
        /// </summary>
        [DataMember]
        public int? ShortcutNumber { get; set; }
    }
}
