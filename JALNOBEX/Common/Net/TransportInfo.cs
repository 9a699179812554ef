using System.Net;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Net
{
    /// <summary>
    /// Transport info data.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/TransportInfo")]
    public struct TransportInfo
    {
        /// <summary>
        /// Protocol type.
        /// </summary>
        [DataMember]
        public CommunicationProtocol ProtocolType { get; set; }

        /// <summary>
        /// Multicast port.
        /// </summary>
        [DataMember]
        public int MulticastPort { get; set; }

		/// <summary>
        /// Multicast address.
        /// </summary>
        [DataMember]
        public string MulticastAddress { get; set; }

        /// <summary>
        /// Port range.
        /// </summary>
        public Range<int> PortRange { get; set; }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>A new instance.</returns>
        public static TransportInfo Create() 
        {
            // Defaults to unicast RTSP with client ports 5000 to 9990.
            return new TransportInfo
            {
                ProtocolType = CommunicationProtocol.RtspUnicast,
                PortRange = new Range<int>(5000, 9990)
            };
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="protocolType">Protocol type.</param>
        /// <param name="port">Port.</param>
        /// <param name="address">Address.</param>
        /// <returns>A new instance.</returns>
        public static TransportInfo Create(CommunicationProtocol protocolType, int? port, string address)
        {
            return Initialize(
                new TransportInfo
                {
                    ProtocolType = protocolType
                },
                port, address);
        }

        /// <summary>
        /// Initialzes transport info.
        /// </summary>
        /// <param name="transportInfo">Transport info.</param>
        /// <param name="port">Port.</param>
        /// <param name="address">Address.</param>
        /// <returns>Initialized transport info.</returns>
        public static TransportInfo Initialize(TransportInfo transportInfo, int? port, string address)
        {
            // Multicast is kept only with both a port and an address that parses as an IP address;
            // otherwise the mode falls back to unicast and the multicast fields stay as they were.
            if (transportInfo.ProtocolType == CommunicationProtocol.RtspMulticast)
            {
                IPAddress tmpAddress;
                if (port.HasValue && (address != null) && IPAddress.TryParse(address, out tmpAddress))
                {
                    transportInfo.MulticastPort = port.Value;
                    transportInfo.MulticastAddress = address;
                }
                else
                    transportInfo.ProtocolType = CommunicationProtocol.RtspUnicast;
            }

            // PortRange is not a data member, so after deserialization it is null and is restored
            // here to 5000 to 9990.
            if (transportInfo.PortRange == null)
                transportInfo.PortRange = new Range<int>(5000, 9990);

            return transportInfo;
        }
    }
}
