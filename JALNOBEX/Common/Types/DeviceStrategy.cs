using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines the device strategy.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class DeviceStrategy
    {
        /// <summary>
        /// Gets or sets the device recording strategy.
        /// </summary>
        /// <value>
        /// The device recording strategy.
        /// </value>
        [DataMember]
        public DeviceRecordingStrategy RecordingStrategy { get; set; }
    }
}
