using System.Net;
using System.Net.Sockets;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class SendRTP_TCP : SendRTPBase
    {
        public SendRTP_TCP(string sourceName, Range<int> portRange)
            : base(sourceName, portRange)
        { }

        public override void DispatchBuffer(byte[] buffer, int size)
        {
            // Sends the whole array; size is not used.
            socket.Send(buffer);
        }

        public override void Start(IPAddress address = null, int port = 0)
        {
            // Closes any socket given through SetSocket and replaces it with a new one connected
            // to the given address and port.
            socket?.Close();
            socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(new IPEndPoint(address, port));
        }
    }
}
