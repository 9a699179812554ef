using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types.Net;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about device's network interface.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class DeviceNetworkInterface
    {
        /// <summary>
        /// Gets or sets the name of the network interface.
        /// </summary>
        /// <value>
        /// The name of the network interface.
        /// </value>
        [DataMember]
        [HelpInfo("Network interface name.")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the network interface is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        [HelpInfo("Determines whether the network interface is enabled.")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the network interface identifier.
        /// </summary>
        /// <value>
        /// The network interface identifier.
        /// </value>
        [DataMember]
        [HelpInfo("Network interface id.")]
        public string NetworkInterfaceId { get; set; }

        /// <summary>
        /// Gets or sets the MAC address.
        /// </summary>
        /// <value>
        /// The MAC address.
        /// </value>
        [DataMember]
        [HelpInfo("Network interface MAC address.")]
        [RequestIgnore]
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        /// <value>
        /// The host name.
        /// </value>
        [DataMember]
        [HelpInfo("Network interface host name.")]
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the IPv4 configuration.
        /// </summary>
        /// <value>
        /// The IPv4 configuration.
        /// </value>
        [DataMember]
        [HelpInfo("IPv4 configuration.")]
        public IpConfigV4 IPv4 { get; set; }

        /// <summary>
        /// Gets or sets the IPv6 configuration.
        /// </summary>
        /// <value>
        /// The IPv6 configuration.
        /// </value>
        [DataMember]
        [HelpInfo("IPv6 configuration.")]
        public IpConfigV6 IPv6 { get; set; }
    }
}
