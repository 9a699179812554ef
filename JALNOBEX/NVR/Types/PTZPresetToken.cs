using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A PTZ preset object.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPresetToken
    {
        /// <summary>
        /// Token of PTZ preset.
        /// </summary>
        [DataMember]
        public string PresetToken { get; set; }

    }
}
