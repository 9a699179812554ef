/*
 * Common base for the RTP senders: it holds the socket, destination endpoint and stream name, and
 * TransportFactory picks the TCP, UDP or multicast subclass by protocol. A caller supplies a
 * socket with SetSocket, calls Start with the destination and then pushes data through
 * DispatchBuffer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;

namespace JALNOBEX.Provider.ONVIF
{
    public abstract class SendRTPBase : IStreamTransportStrategy
    {
        protected Range<int> portRange;
        protected Socket socket;
        protected IPEndPoint endPoint;
        protected string sourceName;
        private int disposed;

        public event OnAbort onAbort;

        public SendRTPBase(string sourceName, Range<int> portRange)
        {
            this.portRange = portRange;
            this.sourceName = sourceName;
        }

        public void SetSocket(Socket socket)
        {
            this.socket = socket;
        }

        public void Dispose()
        {
            // Interlocked.Exchange lets only the first Dispose call close and release the socket.
            if (Interlocked.Exchange(ref disposed, 1) == 1)
            {
                return;
            }

            socket?.Close();
            socket?.Dispose();
            this.socket = null;
        }

        public static SendRTPBase TransportFactory(CommunicationProtocol commProtocol, string sourceName, Range<int> portRange)
        {
            switch (commProtocol)
            {
                case var e when e == CommunicationProtocol.TCP:
                    return new SendRTP_TCP(sourceName, portRange);

                case var e when e == CommunicationProtocol.UDP:
                    return new SendRTP_UDP(sourceName, portRange);

                case var e when e == CommunicationProtocol.Multicast:
                    return new SendRTP_Multicast(sourceName, portRange);

                // Any protocol other than the three handled above throws here.
                default:
                    throw new Exception("TransportFactory invalid dataGram");
            }
        }

        public abstract void DispatchBuffer(byte[] buffer, int size);

        public abstract void Start(IPAddress address = null, int port = 0);
    }
}
