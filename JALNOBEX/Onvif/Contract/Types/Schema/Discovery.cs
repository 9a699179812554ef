namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XML namespace of WS-Discovery (April 2005), used by the ONVIF remote discovery service.
    /// </summary>
    internal static class DiscoveryNamespaces
    {
        public const string Discovery = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
    }

    /// <summary>
    /// Announcement of a target service joining the network (d:HelloType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class HelloType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public XmlElement EndpointReference { get; set; }

        /// <summary>Space separated qualified names of the service types.</summary>
        [XmlElement(Order = 1)]
        public string Types { get; set; }

        [XmlElement(Order = 2)]
        public ScopesType Scopes { get; set; }

        /// <summary>Space separated transport addresses.</summary>
        [XmlElement(Order = 3)]
        public string XAddrs { get; set; }

        [XmlElement(Order = 4)]
        public uint MetadataVersion { get; set; }

        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Announcement of a target service leaving the network (d:ByeType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ByeType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public XmlElement EndpointReference { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Search for target services by type and scope (d:ProbeType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ProbeType
    {
        /// <summary>Space separated qualified names of the service types.</summary>
        [XmlElement(Order = 0)]
        public string Types { get; set; }

        [XmlElement(Order = 1)]
        public ScopesType Scopes { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Answers to a probe (d:ProbeMatchesType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ProbeMatchesType
    {
        [XmlElement("ProbeMatch", Order = 0)]
        public ProbeMatchType[] ProbeMatch { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// One target service that matched a probe (d:ProbeMatchType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ProbeMatchType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public XmlElement EndpointReference { get; set; }

        [XmlElement(Order = 1)]
        public string Types { get; set; }

        [XmlElement(Order = 2)]
        public ScopesType Scopes { get; set; }

        [XmlElement(Order = 3)]
        public string XAddrs { get; set; }

        [XmlElement(Order = 4)]
        public uint MetadataVersion { get; set; }

        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Lookup of a target service by endpoint reference (d:ResolveType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ResolveType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", Order = 0)]
        public XmlElement EndpointReference { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Space separated scope URIs and their matching rule (d:ScopesType).
    /// </summary>
    [XmlType(Namespace = DiscoveryNamespaces.Discovery)]
    public class ScopesType
    {
        [XmlAttribute(DataType = "anyURI")]
        public string MatchBy { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
