using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A PTZ configuration object.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZConfiguration
    {
        /// <summary>
        /// Token of the configuration (<see cref="String"></see>).
        /// </summary>
        [DataMember]
        public string ConfigToken { get; set; }
        /// <summary>
        /// Node configuration.
        /// </summary>
        [DataMember]
        public PTZNode NodeConfig { get; set; }
        /// <summary>
        /// Serial port configuration.
        /// </summary>
        [DataMember]
        public SerialConfiguration SerialConfig { get; set; }
    }
}
