using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// PTZ move to preset command
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPresetCommand : IPTZCommand
    {
        /// <summary>
        /// Token of PTZ preset to goto the position.
        /// </summary>
        [DataMember]
        public string PresetToken { get; set; }
    }
}
