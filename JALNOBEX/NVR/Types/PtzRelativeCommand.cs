using System.Runtime.Serialization;
using Newtonsoft.Json;
// ReSharper disable IdentifierTypo

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A PTZ move relative command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PtzRelativeCommand : PtzBaseCommand
    {
        /// <summary>
        /// Specifies the distance to move.
        /// </summary>
        [DataMember]
        public PTZVector Distance { get; set; }
 
    }
}
