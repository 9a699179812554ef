namespace JALNOBEX.Common.Net
{
    /// <summary>
    /// How a stream (or a service) is carried. The parts name the same transport in several ways,
    /// so each transport has one value and its other names are aliases of it: plain UDP unicast,
    /// UDP multicast, RTP interleaved in the RTSP TCP connection, RTSP tunnelled over HTTP, and
    /// HTTPS.
    /// </summary>
    public enum CommunicationProtocol : long
    {
        None = 0,
        Unknown = None,

        UDP = 1,
        Unicast = UDP,
        RtspUnicast = UDP,
        RTP_UDP = UDP,
        RTCP_UDP = UDP,

        UDP_Multicast = 2,
        Multicast = UDP_Multicast,
        MULTICAST = UDP_Multicast,
        RtspMulticast = UDP_Multicast,
        RTP_MULTICAST = UDP_Multicast,
        RTCP_MULTICAST = UDP_Multicast,

        TCP_RTSP = 3,
        TCP = TCP_RTSP,
        RTSP = TCP_RTSP,
        Rtsp = TCP_RTSP,
        RTSP_TCP = TCP_RTSP,
        RTCP_TCP = TCP_RTSP,

        HTTP = 4,
        Http = HTTP,
        RTSP_HTTP = HTTP,
        RTCP_HTTP = HTTP,

        HTTPS = 5
    }
}
