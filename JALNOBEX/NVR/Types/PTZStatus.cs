using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable IdentifierTypo

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// Result of the command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZStatus
    {
        /// <summary>
        /// Pan / tilt / zoom position.
        /// </summary>
        [DataMember]
        public PTZVector Position { get; set; }
        /// <summary>
        /// Current execution status of Pan and Tilt axes.
        /// </summary>
        [DataMember]
        public MoveStatus PanTiltStatus { get; set; }
        /// <summary>
        /// Current execution status of Zoom axis.
        /// </summary>
        [DataMember]
        public MoveStatus ZoomStatus { get; set; }
        /// <summary>
        /// Optional error description.
        /// </summary>
        [DataMember]
        public string Error { get; set; }
    }
}
