/*
 * Declares the shared shape of RTP receive transports, plus a factory that builds one for the
 * negotiated protocol.
 */
using JALNOBEX.Common.Net;
using System;
using System.Net;
using System.Net.Sockets;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{

    public abstract class ReceiveRTPBase : IStreamTransportStrategy, IDisposable
    {
        public abstract void SetSocket(Socket socket);
        public abstract void Start(IPAddress address = null , int port = 0);
        public abstract void Dispose();

        /// <summary>
        /// UDP and multicast each get a receiver built from the frame builder, source name, port
        /// range and logger. TCP and HTTP return null, so callers must handle a null transport, and
        /// any other value throws.
        /// </summary>
        public static IStreamTransportStrategy TransportFactory(CommunicationProtocol commProtocol, RtpFrameBuilder frameAssembler, string SourceName, Range<int> portRange, ILogger log)
        {
            switch (commProtocol)
            {
                case CommunicationProtocol.RTCP_TCP:
                    return null;

                case CommunicationProtocol.RTCP_HTTP:
                    return null;

                case CommunicationProtocol.RTCP_UDP:
                    return new ReceiveRTP_UDP(frameAssembler, SourceName, portRange, log);
                case CommunicationProtocol.RTCP_MULTICAST:
                    return new ReceiveRTP_Multicast(frameAssembler, SourceName, portRange, log);

                default:
                    throw new Exception("TransportFactory invalid dataGram");

            }
        }
    }
}
