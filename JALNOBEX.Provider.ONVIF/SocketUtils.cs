/*
 * Creates bound UDP sockets for RTP reception, either on a given port or on the next free even
 * port in a range. A static cursor shared by all callers and guarded by SocketLocker walks the
 * range in steps of two, so successive streams get different ports.
 */
using System;
using System.Net;
using System.Net.Sockets;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class SocketUtils
    {
        private const int RcvTimeOut = 2000;      // in msec

        public static object SocketLocker = new object();

        private static long lastStreamingPort = 0;

        /// <summary>
        /// Any bind or option failure is reported as false, so callers can move on to another port.
        /// </summary>
        private static bool TryToBind(Socket socket, IPEndPoint endPoint)
        {
            try
            {
                socket.Bind(endPoint);
                socket.ReceiveBufferSize = 2 * 1024 * 1024;
                socket.ReceiveTimeout = RcvTimeOut;
                socket.SendTimeout = RcvTimeOut;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Socket TryCreateUdpSocket(int port)
        {
            var endPoint = new IPEndPoint(IPAddress.IPv6Any, port);
            Socket sock = new Socket(SocketType.Dgram, ProtocolType.Udp);
            if (sock != null)
            {
                if (TryToBind(sock, endPoint))
                {
                    return sock;
                }
                sock.Dispose();
            }
            return null;
        }

        private static int RandomPort(Range<int> portRange)
        {
            // Next excludes Maximum. An odd pick is rounded down, so 5471 becomes 5470, and a
            // result below Minimum falls back to Minimum.
            int port = new Random().Next(portRange.Minimum, portRange.Maximum);
            if (port % 2 > 0)
            {
                port -= 1;   // preserve the rule port % 2 == 0
            }

            if ((port < portRange.Minimum) || (port > portRange.Maximum))
            {
                port = portRange.Minimum;
            }

            return port;
        }

        public static Socket TryCreateUdpSocket(Range<int> portRange, out int port)
        {
            if (portRange.Minimum % 2 > 0)
            {
                portRange.Minimum += 1;   // preserve the rule port % 2 == 0
            }

            // Double-checked locking seeds the shared cursor only once, with a random even port,
            // so the first port chosen varies between runs.
            if (lastStreamingPort == 0)
            {
                lock (SocketLocker)
                {
                    if (lastStreamingPort == 0)
                    {
                        lastStreamingPort = RandomPort(portRange);
                    }
                }
            }

            var endPoint = new IPEndPoint(IPAddress.IPv6Any, portRange.Minimum);
            Socket sock = new Socket(SocketType.Dgram, ProtocolType.Udp);
            if (sock != null)
            {
                // One attempt per even port in the range: 5000 to 5010 gives six tries. The cursor
                // advances before each try and wraps to Minimum, for example from 5010 to 5012 and
                // back to 5000.
                int loop = 1 + (portRange.Maximum - portRange.Minimum) / 2;
                for (int i = 0; i < loop; i++)
                {
                    lock (SocketLocker)
                    {
                        lastStreamingPort += 2;
                        if ((lastStreamingPort < portRange.Minimum) || (lastStreamingPort > portRange.Maximum))
                        {
                            lastStreamingPort = portRange.Minimum;
                        }
                        port = (int)lastStreamingPort;
                    }
                    endPoint.Port = port;
                    if (TryToBind(sock, endPoint))
                    {
                        return sock;
                    }
                }
            }
            // Reached only after every attempted port failed to bind.
            sock.Close();
            throw new EntryPointNotFoundException("CreateSocket fail to find free port");
        }
    }
}
