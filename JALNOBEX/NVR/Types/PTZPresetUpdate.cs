using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A preset update for an preset.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPresetUpdate : PTZPresetCreate
    {
        /// <summary>
        /// Token of PTZ preset.
        /// </summary>
        [DataMember]
        public string PresetToken { get; set; }
    }
}
