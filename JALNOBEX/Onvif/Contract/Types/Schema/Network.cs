namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// A network interface of the device with its IPv4 and IPv6 settings (tt:NetworkInterface).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkInterface : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlElement(Order = 1)]
        public NetworkInterfaceInfo Info { get; set; }

        [XmlElement(Order = 2)]
        public NetworkInterfaceLink Link { get; set; }

        [XmlElement(Order = 3)]
        public IPv4NetworkInterface IPv4 { get; set; }

        [XmlElement(Order = 4)]
        public IPv6NetworkInterface IPv6 { get; set; }

        [XmlElement(Order = 5)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Name, hardware address and MTU of a network interface (tt:NetworkInterfaceInfo).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkInterfaceInfo
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(DataType = "token", Order = 1)]
        public string HwAddress { get; set; }

        [XmlElement(Order = 2)]
        public int MTU { get; set; }

        [XmlIgnore]
        public bool MTUSpecified { get; set; }
    }

    /// <summary>
    /// Link settings of a network interface (tt:NetworkInterfaceLink).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkInterfaceLink
    {
        [XmlElement(Order = 0)]
        public NetworkInterfaceConnectionSetting AdminSettings { get; set; }

        [XmlElement(Order = 1)]
        public NetworkInterfaceConnectionSetting OperSettings { get; set; }

        /// <summary>IANA-IfTypes interface type.</summary>
        [XmlElement(Order = 2)]
        public int InterfaceType { get; set; }
    }

    /// <summary>
    /// Auto negotiation, speed and duplex of a link (tt:NetworkInterfaceConnectionSetting).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkInterfaceConnectionSetting
    {
        [XmlElement(Order = 0)]
        public bool AutoNegotiation { get; set; }

        [XmlElement(Order = 1)]
        public int Speed { get; set; }

        [XmlElement(Order = 2)]
        public Duplex Duplex { get; set; }
    }

    /// <summary>
    /// Duplex mode of a link (tt:Duplex).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum Duplex
    {
        Full,
        Half,
    }

    /// <summary>
    /// IPv4 part of a network interface (tt:IPv4NetworkInterface).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv4NetworkInterface
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlElement(Order = 1)]
        public IPv4Configuration Config { get; set; }
    }

    /// <summary>
    /// Manual, link local and DHCP addresses of an IPv4 interface (tt:IPv4Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv4Configuration
    {
        [XmlElement("Manual", Order = 0)]
        public PrefixedIPv4Address[] Manual { get; set; }

        [XmlElement(Order = 1)]
        public PrefixedIPv4Address LinkLocal { get; set; }

        [XmlElement(Order = 2)]
        public PrefixedIPv4Address FromDHCP { get; set; }

        [XmlElement(Order = 3)]
        public bool DHCP { get; set; }
    }

    /// <summary>
    /// IPv4 address with its prefix length (tt:PrefixedIPv4Address).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PrefixedIPv4Address
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string Address { get; set; }

        [XmlElement(Order = 1)]
        public int PrefixLength { get; set; }
    }

    /// <summary>
    /// IPv6 part of a network interface (tt:IPv6NetworkInterface).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv6NetworkInterface
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlElement(Order = 1)]
        public IPv6Configuration Config { get; set; }
    }

    /// <summary>
    /// Addresses and DHCP mode of an IPv6 interface (tt:IPv6Configuration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv6Configuration
    {
        [XmlElement(Order = 0)]
        public bool AcceptRouterAdvert { get; set; }

        [XmlIgnore]
        public bool AcceptRouterAdvertSpecified { get; set; }

        [XmlElement(Order = 1)]
        public IPv6DHCPConfiguration DHCP { get; set; }

        [XmlElement("Manual", Order = 2)]
        public PrefixedIPv6Address[] Manual { get; set; }

        [XmlElement("LinkLocal", Order = 3)]
        public PrefixedIPv6Address[] LinkLocal { get; set; }

        [XmlElement("FromDHCP", Order = 4)]
        public PrefixedIPv6Address[] FromDHCP { get; set; }

        [XmlElement("FromRA", Order = 5)]
        public PrefixedIPv6Address[] FromRA { get; set; }

        [XmlElement(Order = 6)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// IPv6 address with its prefix length (tt:PrefixedIPv6Address).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PrefixedIPv6Address
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string Address { get; set; }

        [XmlElement(Order = 1)]
        public int PrefixLength { get; set; }
    }

    /// <summary>
    /// DHCP mode of an IPv6 interface (tt:IPv6DHCPConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum IPv6DHCPConfiguration
    {
        Auto,
        Stateful,
        Stateless,
        Off,
    }

    /// <summary>
    /// Settings sent with SetNetworkInterfaces (tt:NetworkInterfaceSetConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkInterfaceSetConfiguration
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlElement(Order = 1)]
        public NetworkInterfaceConnectionSetting Link { get; set; }

        [XmlElement(Order = 2)]
        public int MTU { get; set; }

        [XmlIgnore]
        public bool MTUSpecified { get; set; }

        [XmlElement(Order = 3)]
        public IPv4NetworkInterfaceSetConfiguration IPv4 { get; set; }

        [XmlElement(Order = 4)]
        public IPv6NetworkInterfaceSetConfiguration IPv6 { get; set; }

        [XmlElement(Order = 5)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// IPv4 settings sent with SetNetworkInterfaces (tt:IPv4NetworkInterfaceSetConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv4NetworkInterfaceSetConfiguration
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlElement("Manual", Order = 1)]
        public PrefixedIPv4Address[] Manual { get; set; }

        [XmlElement(Order = 2)]
        public bool DHCP { get; set; }

        [XmlIgnore]
        public bool DHCPSpecified { get; set; }
    }

    /// <summary>
    /// IPv6 settings sent with SetNetworkInterfaces (tt:IPv6NetworkInterfaceSetConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPv6NetworkInterfaceSetConfiguration
    {
        [XmlElement(Order = 0)]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlElement(Order = 1)]
        public bool AcceptRouterAdvert { get; set; }

        [XmlIgnore]
        public bool AcceptRouterAdvertSpecified { get; set; }

        [XmlElement("Manual", Order = 2)]
        public PrefixedIPv6Address[] Manual { get; set; }

        [XmlElement(Order = 3)]
        public IPv6DHCPConfiguration DHCP { get; set; }

        [XmlIgnore]
        public bool DHCPSpecified { get; set; }
    }

    /// <summary>
    /// DNS servers and search domains of the device (tt:DNSInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DNSInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP { get; set; }

        [XmlElement("SearchDomain", DataType = "token", Order = 1)]
        public string[] SearchDomain { get; set; }

        [XmlElement("DNSFromDHCP", Order = 2)]
        public IPAddress[] DNSFromDHCP { get; set; }

        [XmlElement("DNSManual", Order = 3)]
        public IPAddress[] DNSManual { get; set; }

        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// NTP servers of the device (tt:NTPInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NTPInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP { get; set; }

        [XmlElement("NTPFromDHCP", Order = 1)]
        public NetworkHost[] NTPFromDHCP { get; set; }

        [XmlElement("NTPManual", Order = 2)]
        public NetworkHost[] NTPManual { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// A host given by IPv4 or IPv6 address or by DNS name (tt:NetworkHost).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkHost
    {
        [XmlElement(Order = 0)]
        public NetworkHostType Type { get; set; }

        [XmlElement(DataType = "token", Order = 1)]
        public string IPv4Address { get; set; }

        [XmlElement(DataType = "token", Order = 2)]
        public string IPv6Address { get; set; }

        [XmlElement(DataType = "token", Order = 3)]
        public string DNSname { get; set; }

        [XmlElement(Order = 4)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// How a network host is given (tt:NetworkHostType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum NetworkHostType
    {
        IPv4,
        IPv6,
        DNS,
    }

    /// <summary>
    /// Host name of the device (tt:HostnameInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class HostnameInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP { get; set; }

        [XmlElement(DataType = "token", Order = 1)]
        public string Name { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Default gateways of the device (tt:NetworkGateway).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkGateway
    {
        [XmlElement("IPv4Address", DataType = "token", Order = 0)]
        public string[] IPv4Address { get; set; }

        [XmlElement("IPv6Address", DataType = "token", Order = 1)]
        public string[] IPv6Address { get; set; }
    }

    /// <summary>
    /// A network protocol of the device with its ports (tt:NetworkProtocol).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkProtocol
    {
        [XmlElement(Order = 0)]
        public NetworkProtocolType Name { get; set; }

        [XmlElement(Order = 1)]
        public bool Enabled { get; set; }

        [XmlElement("Port", Order = 2)]
        public int[] Port { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Network protocol names (tt:NetworkProtocolType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum NetworkProtocolType
    {
        HTTP,
        HTTPS,
        RTSP,
    }

    /// <summary>
    /// IP address filter of the device (tt:IPAddressFilter).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class IPAddressFilter
    {
        [XmlElement(Order = 0)]
        public IPAddressFilterType Type { get; set; }

        [XmlElement("IPv4Address", Order = 1)]
        public PrefixedIPv4Address[] IPv4Address { get; set; }

        [XmlElement("IPv6Address", Order = 2)]
        public PrefixedIPv6Address[] IPv6Address { get; set; }
    }

    /// <summary>
    /// Allow or deny (tt:IPAddressFilterType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum IPAddressFilterType
    {
        Allow,
        Deny,
    }

    /// <summary>
    /// Dynamic DNS settings of the device (tt:DynamicDNSInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DynamicDNSInformation
    {
        [XmlElement(Order = 0)]
        public DynamicDNSType Type { get; set; }

        [XmlElement(DataType = "token", Order = 1)]
        public string Name { get; set; }

        [XmlElement(DataType = "duration", Order = 2)]
        public string TTL { get; set; }
    }

    /// <summary>
    /// Dynamic DNS update modes (tt:DynamicDNSType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum DynamicDNSType
    {
        NoUpdate,
        ClientUpdates,
        ServerUpdates,
    }

    /// <summary>
    /// Zero configuration addresses of an interface (tt:NetworkZeroConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class NetworkZeroConfiguration
    {
        [XmlElement(Order = 0)]
        public string InterfaceToken { get; set; }

        [XmlElement(Order = 1)]
        public bool Enabled { get; set; }

        [XmlElement("Addresses", DataType = "token", Order = 2)]
        public string[] Addresses { get; set; }
    }

    /// <summary>
    /// An IEEE 802.1X configuration of the device (tt:Dot1XConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Dot1XConfiguration
    {
        [XmlElement(Order = 0)]
        public string Dot1XConfigurationToken { get; set; }

        [XmlElement(Order = 1)]
        public string Identity { get; set; }

        [XmlElement(Order = 2)]
        public string AnonymousID { get; set; }

        [XmlElement(Order = 3)]
        public int EAPMethod { get; set; }

        [XmlElement("CACertificateID", DataType = "token", Order = 4)]
        public string[] CACertificateID { get; set; }
    }

    /// <summary>
    /// State of a wireless link (tt:Dot11Status).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Dot11Status
    {
        [XmlElement(DataType = "hexBinary", Order = 0)]
        public byte[] SSID { get; set; }

        [XmlElement(Order = 1)]
        public string BSSID { get; set; }
    }
}
