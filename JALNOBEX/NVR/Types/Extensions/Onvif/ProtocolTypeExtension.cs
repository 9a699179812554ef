/*
 * Translates the four communication protocols, HTTP, HTTPS, RTSP and UDP, one to one between the
 * common and contract enums. Any other value throws ArgumentOutOfRangeException naming the
 * protocol parameter and carrying the value.
 */
using System;
using Comm = JALNOBEX.Common.Net;
using Contract = JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using Common = JALNOBEX.Common;

    public static class ProtocolTypeExtension
    {
        public static Contract.CommProtocol ToOnvif(this Common.Net.CommunicationProtocol protocol)
        {
            switch(protocol)
            {
                case Comm.CommunicationProtocol.HTTP:
                    return Contract.CommProtocol.HTTP;
                case Comm.CommunicationProtocol.HTTPS:
                    return Contract.CommProtocol.HTTPS;
                case Comm.CommunicationProtocol.RTSP:
                    return Contract.CommProtocol.RTSP;
                case Comm.CommunicationProtocol.UDP:
                    return Contract.CommProtocol.UDP;
                default:
                    // Undefined values, such as a cast integer, land here. A new protocol member
                    // needs a case in both methods for a round trip to succeed.
                    throw new ArgumentOutOfRangeException("protocol", protocol, null);
            }
        }

        public static Common.Net.CommunicationProtocol ToCommon(this Contract.CommProtocol protocol)
        {
            switch (protocol)
            {
                case Contract.CommProtocol.HTTP:
                    return Comm.CommunicationProtocol.HTTP;
                case Contract.CommProtocol.HTTPS:
                    return Comm.CommunicationProtocol.HTTPS;
                case Contract.CommProtocol.RTSP:
                    return Comm.CommunicationProtocol.RTSP;
                case Contract.CommProtocol.UDP:
                    return Comm.CommunicationProtocol.UDP;
                default:
                    // Mirrors the outgoing switch, so contract values outside the four cases also
                    // throw rather than map to a default.
                    throw new ArgumentOutOfRangeException("protocol", protocol, null);
            }
        }
    }
}
