/*
 * Sends RTP data to an IP multicast group through a connected socket.
 */
using System.Net;
using System.Net.Sockets;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class SendRTP_Multicast : SendRTPBase
    {
        public SendRTP_Multicast(string sourceName, Range<int> portRange)
            : base(sourceName, portRange)
        { }

        public override void DispatchBuffer(byte[] buffer, int size)
        {
            socket.Send(buffer);
        }

        /// <summary>
        /// Joins the group, limits the time-to-live to two hops and connects, so Send in
        /// DispatchBuffer reaches the group without an explicit endpoint.
        /// </summary>
        public override void Start(IPAddress address = null, int port = 0)
        {
            endPoint = new IPEndPoint(address, port);
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(address));
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 2);
            socket.Connect(endPoint);
        }
    }
}
