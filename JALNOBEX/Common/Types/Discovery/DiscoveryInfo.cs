using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Discovery
{
    /// <summary>
    /// Holds discovery device's information.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/DiscoveryInfo")]
    public class DiscoveryInfo
    {
        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        [DataMember]
        public DeviceDiscoveryInfo Device { get; set; }

        /// <summary>
        /// Gets or sets the discovered by.
        /// </summary>
        /// <value>
        /// The discovered by.
        /// </value>
        [DataMember]
        public string[] DiscoveredBy { get; set; }
    }
}
