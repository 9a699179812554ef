using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A PTZ preset tour command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZPresetTourCommand : IPTZCommand
    {
        /// <summary>
        /// Preset tour token.
        /// </summary>
        [DataMember]
        public string PresetTourToken { get; set; }
        /// <summary>
        /// Operation of the <see cref="PTZPresetTourCommand"/>.
        /// </summary>
        [DataMember]
        public PTZPresetTourOperation PTZPresetTourOperation { get; set; }
    }
}
