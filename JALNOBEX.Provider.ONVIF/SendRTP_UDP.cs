/*
 * Sends RTP data as UDP datagrams. Start only records the destination, which DispatchBuffer then
 * passes to SendTo, so Start must run before the first send.
 */
using System.Net;
using System.Net.Sockets;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class SendRTP_UDP : SendRTPBase
    {
        public SendRTP_UDP(string sourceName, Range<int> portRange)
            : base(sourceName, portRange)
        { }

        public override void DispatchBuffer(byte[] buffer, int size)
        {
            socket.SendTo(buffer, endPoint);
        }

        public override void Start(IPAddress address = null, int port = 0)
        {
            endPoint = new IPEndPoint(address, port);
        }
    }
}
