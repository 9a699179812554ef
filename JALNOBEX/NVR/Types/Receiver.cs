/*
 * Describes one media stream to receive and picks its address from the transport protocol.
 * MediaUri is not stored but recomputed on each read from Uris and transportInfo.ProtocolType, so
 * Uris must be assigned before MediaUri or uniqueId is read.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Net;
using JALNOBEX.NVR.Types.Statistics;

namespace JALNOBEX.NVR.Types
{
    public class Receiver
    {
        public string Token { get; set; }

        public ReceiverMode Mode { get; set; } = ReceiverMode.AutoConnect;
        public MediaType mediaType { get; set; }

        public BitRateAgrigator bitRateSample;

        public StreamingUris Uris { private get; set; }

        public Uri MediaUri { get { return GetMediaUri(); } }
        public User user { get; set; }
        public TransportInfo transportInfo { get; set; }

        public Receiver()
        {
            // Created up front so GetMediaUri can read ProtocolType on a fresh instance.
            transportInfo = TransportInfo.Create();
        }

        public string uniqueId()
        {
            return $"{Token}{mediaType}@{MediaUri}@{transportInfo.ProtocolType}".Replace("/", "");
        }

        private Uri GetMediaUri()
        {
            switch (transportInfo.ProtocolType)
            {
                case CommunicationProtocol.UDP:
                case CommunicationProtocol.UDP_Multicast:
                    return Uris.udpUri;
                case CommunicationProtocol.TCP_RTSP:
                    return Uris.rtspUri;
                case CommunicationProtocol.HTTP:
                    // The HTTPS address is used only when no HTTP address is set.
                    return Uris.httpUri ?? Uris.httpsUri;
                default:
                    throw new ArgumentOutOfRangeException($"(Receiver.GetMediaUri) Invalid ProtocolType {transportInfo.ProtocolType}");
            }
        }

        public enum ReceiverMode : long
        {
            AutoConnect,        //should be Connected
            AlwaysConnect,      //should be Connected
            NeverConnect        //should be disconnected
        }
    }
}
