using System.Runtime.Serialization;
using Newtonsoft.Json;
// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A PTZ move absolute command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PtzAbsoluteCommand : PtzBaseCommand
    {
        /// <summary>
        /// Specifies the absolute position.
        /// </summary>
        [DataMember]
        public PTZVector Position { get; set; }
        
    }
}
