using System.Runtime.Serialization;
using Newtonsoft.Json;
// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// Base of all PTZ move commands.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public abstract class PtzBaseCommand : IPTZCommand
    {
        /// <summary>
        /// It specifies the speed of pan tilt and zoom movement. It may be overridden by Options/Limits
        ///  or/and Options/Spaces/*Speed* if available.
        /// </summary>
        [DataMember]
        public PTZVector Speed { get; set; }

        /// <summary>
        /// Priority of the requested command.
        /// </summary>
        [DataMember]
        public Priority Priority { get; set; }

        /// <summary>
        /// An optional Timeout parameter to set a time period after which the PanTilt and Zoom move should be stopped.
        /// The default (none provided) shall be "same as calling Stop".
        /// </summary>
        [DataMember]
        public string TimeOut { get; set; }
    }
}
