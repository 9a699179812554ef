/*
 * One stop in a web preset tour: preset token, home flag, move speed and stay time held as a
 * string.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// Because this is a struct, a spot read from the Presets list is a copy, and editing it leaves
    /// the list entry unchanged.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public struct WebTourSpot
    {
        [DataMember]

        public string Token { get; set; }

        [DataMember]
        public bool IsHome { get; set; }

        [DataMember]
        public PTZVector Speed { get; set; }

        [DataMember]
        public string StayTime { get; set; }
    }
}
