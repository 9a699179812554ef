using System.Runtime.Serialization;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types.Net
{
    /// <summary>
    /// Abstract the IP configuration class.
    /// </summary>
    [DataContract]
    public abstract class IpConfig
    {
        /// <summary>
        /// Determines whether this version of IP (IPv4 or IPv6) is enabled.
        /// </summary>
        [HelpInfo("Determines whether this version of IP (IPv4 or IPv6) is enabled.")]
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// An array of IP address.
        /// </summary>
        [HelpInfo("An array of IP address.")]
        [DataMember]
        public IP[] Addresses { get; set; }

        /// <summary>
        /// An array of default gateways.
        /// </summary>
        [HelpInfo("An array of default gateways.")]
        [DataMember]
        public string[] DefaultGateways { get; set; }

        /// <summary>
        /// An array of DNS addresses.
        /// </summary>
        [HelpInfo("An array of DNS addresses.")]
        [DataMember]
        public string[] DNSAddresses { get; set; }

        /// <summary>
        /// Determines whether the DNS is received from the DHCP.
        /// </summary>
        [HelpInfo("Determines whether the DNS is received from the DHCP.")]
        [DataMember]
        public bool DnsFromDhcp { get; set; }
    }

    /// <summary>
    /// Holds IP configurations for IPv4.
    /// </summary>
    [DataContract]
    public class IpConfigV4 : IpConfig
    {
        /// <summary>
        /// Determines whether DHCP is enabled.
        /// </summary>
        [HelpInfo("Determines whether DHCP is enabled.")]
        [DataMember]
        public bool DHCP { get; set; }
    }

    /// <summary>
    /// Holds IP configurations for IPv6.
    /// </summary>
    [DataContract]
    public class IpConfigV6 : IpConfig
    {
        /// <summary>
        /// The local IPv6 DHCP mode.
        /// </summary>
        [DataMember]
        public IPv6DHCPMode IPv6DhcpMode { get; set; }

        /// <summary>
        /// An array of local link IP addresses.
        /// </summary>
        [HelpInfo("An array of local link IP addresses.")]
        [DataMember]
        public IP[] LinkLocal { get; set; }

        /// <summary>
        /// Determines whether the router accepts advertisement.
        /// </summary>
        [HelpInfo("Determines whether the router accepts advertisement.")]
        [DataMember]
        public bool AcceptRouterAdvertisement { get; set; }
    }
}
