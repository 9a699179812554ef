/*
 * Receives RTP over multicast by reusing the UDP receiver and replacing its socket with one that
 * joins a multicast group.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    public class ReceiveRTP_Multicast : ReceiveRTP_UDP
    {
        public ReceiveRTP_Multicast(RtpFrameBuilder frameAssembler, string sourceName, Range<int> portRange, ILogger log)
            : base(frameAssembler, sourceName, portRange, log)
        {
        }

        /// <summary>
        /// Closes any socket left from an earlier Start and creates a new one on port. It then lets
        /// the address be shared with other sockets, joins the group given by address, and starts
        /// reading through the base class.
        /// </summary>
        public override void Start(IPAddress address = null, int port = 0)
        {
            log.Write(LogLevel.INFO, "ReceiveRTP_Multicast: Start for {0}", sourceName);
            socket?.Close();
            socket?.Dispose();
            socket = null;
            socket = SocketUtils.TryCreateUdpSocket(port);
            if (socket == null)
            {
                throw new Exception("Fail to create multicast socket");
            }

            socket?.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ExclusiveAddressUse, false);
            socket?.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            // Joins the group on the IPv4 any-interface address.
            socket?.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(address, IPAddress.Any));

            ReadNextPacket(true);
        }
    }
}
