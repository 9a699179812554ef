using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Discovery
{
    /// <summary>
    /// Holds discovery cache.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class DiscoveryCache
    {
        /// <summary>
        /// NVRs cache.
        /// </summary>
        [HelpInfo("NVRs cache.")]
        [RequestIgnore]
        public DiscoveredItems<DeviceDiscoveryInfo> NVRs { get; set; }

        /// <summary>
        /// ValnebexNetGateways cache.
        /// </summary>
        [HelpInfo("ValnebexNetGateways cache.")]
        [RequestIgnore]
        public DiscoveredItems<DeviceDiscoveryInfo> ValnebexNetGateways { get; set; }

        /// <summary>
        /// Devices cache.
        /// </summary>
        [HelpInfo("Devices cache.")]
        [RequestIgnore]
        public DiscoveredItems<DiscoveryInfo> Devices { get; set; }
    }
}
