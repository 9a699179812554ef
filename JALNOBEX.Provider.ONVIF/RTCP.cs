/*
 * Runs a continuous asynchronous receive loop on a UDP socket bound to one source's RTCP port. The
 * constructor binds the socket and picks a random local SSRC. Start posts the first receive, and
 * each completion in OnReceive posts the next one through ReadNext, so the receives share one
 * buffer and follow one another. Dispose raises fStop under lockObj and closes the socket. Because
 * the flag and every socket call sit under that lock, no receive is posted or completed once the
 * flag is set.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTCP : IDisposable
    {
        enum RtcpPacketType : int
        {
            RTCP_SR = 200,
            RTCP_RR = 201,
            RTCP_SDES = 202,
            RTCP_BYE = 203,
            RTCP_APP = 204
        }

        const int RTCPREPORT_BYTES_LENGTH = 84;

        const int RTCP_VERSION = 2;

        const int RTP_SEQ_MOD = (1 << 16);

        const int RcvTimeOut = 2000;


        /// <summary>
        /// Can only be set from outside; the NullLog default lets OnReceive call log.Write without
        /// a null check.
        /// </summary>
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }

        private ILogger _log = new NullLog();
        private byte[] buffer = new byte[1500];
        private Socket socket;
        private string sourceName;

        /// <summary>
        /// Read and written only under lockObj; once it is true, ReadNext and OnReceive return
        /// without touching the socket, which Dispose then closes and sets to null.
        /// </summary>
        private bool fStop;

        int ReciverSSRC;
        int SenderSSRC;

        private object lockObj = new object();

        public RTCP(string sourceName, int port)
        {
            this.sourceName = sourceName;
            socket = SocketUtils.TryCreateUdpSocket(port);
            // A null socket means the port could not be bound, so construction fails rather than
            // leaving an object with no socket.
            if (socket == null)
            {
                throw new Exception(String.Format("Device {0} RTCP fail to bind to port {1}", sourceName, port));
            }

            Random rnd = new Random();
            // Next(100, int.MaxValue) gives a positive value from 100 to int.MaxValue - 1.
            ReciverSSRC = rnd.Next(100, int.MaxValue);
        }

        /*此方法用于分析RTCP传递的码流*/
        private bool RTCP_ReadSenderReport(byte[] buffer, int size)
        {
            var bw = new BitwizeHelper();
            bw.Load(buffer, 0);
            int version = bw.Get(0, 2);
            if (version != RTCP_VERSION)
            {
                return false;
            }

            int packetType = bw.Get(9, 8);
            if (packetType == (int)RtcpPacketType.RTCP_SR)
            { //分析出RTP的SSRC
                bw.Load(buffer, 32);
                SenderSSRC = bw.Get(0, 32);
            }

            return true;
        }




        private bool RTCP_SendReceiverReport()
        {
            byte[] RTCP_P = new byte[100];
            var bw = new BitwizeAppender();
            bw.Load(RTCP_P);
            bw.Append(2, RTCP_VERSION); // 1. Version number
            bw.Append(1, 0);				// 2. Padding
            bw.Append(5, 1);                // 3. Reception report count

            // RTCP packet type:200代表的是报告为RTCP_SR,设置为201表示报告为RTCP_RR						
            bw.Append(8, (int)RtcpPacketType.RTCP_RR);

            // Transmite 2 * 32 bits
            short length = 2 * sizeof(int);

            // Transmit 32-bit integer (2 * 32bits)
            bw.Append<int>(16, BitwizeHelper.ReverseWord(length));

            // 7. SSRC for current session - 32 bits
            bw.Append(32, ReciverSSRC);

            // SSRC of senders packet stream received
            bw.Append(32, SenderSSRC);

            return true;
        }

        public bool SendByeBye()
        {
            byte[] RTCP_P = new byte[100];
            var bw = new BitwizeAppender();
            bw.Load(RTCP_P);
            bw.Append(2, RTCP_VERSION); // 1. Version number
            bw.Append(1, 0);				// 2. Padding
            bw.Append(5, 1);                // 3. Reception report count

            // RTCP packet type:200代表的是报告为RTCP_SR,设置为203表示报告为RTCP_BYE						
            bw.Append(8, (int)RtcpPacketType.RTCP_BYE);

            // Transmite 2 * 32 bits
            short length = 2 * sizeof(int);

            // Transmit 32-bit integer (2 * 32bits)
            bw.Append<int>(16, BitwizeHelper.ReverseWord(length));

            // 7. SSRC for current session - 32 bits
            bw.Append(32, ReciverSSRC);

            return true;
        }

        /// <summary>
        /// Posts the first receive; from then on OnReceive re-arms the loop until Dispose runs.
        /// </summary>
        public void Start()
        {
            ReadNext();
        }

        int disposed = 0;
        public void Dispose()
        {
            // Exchange returns the previous value, so only the first of several Dispose calls,
            // even concurrent ones, gets past this point.
            if (Interlocked.Exchange(ref disposed, 1) == 1)
            {
                return;
            }

            if (socket != null)
            {
                // The receive methods hold this same lock around their socket calls, so a call
                // already inside finishes first and any later one sees fStop.
                lock (lockObj)
                {
                    fStop = true;
                }

                // Closing the socket completes the pending receive; its callback sees fStop and
                // returns before ReadNext, which ends the loop.
                socket.Close();
                socket.Dispose();
                socket = null;
            }
        }

        public void ReadNext()
        {
            EndPoint EP = new IPEndPoint(IPAddress.IPv6Any, 0);
            IAsyncResult asyncResult;
            lock (lockObj)
            {
                if (fStop)
                {
                    return;
                }
                // The fStop test and the post run under one lock, so Dispose cannot close the
                // socket between them.
                asyncResult = socket.BeginReceiveFrom(buffer, 0, buffer.Length, SocketFlags.None, ref EP, new AsyncCallback(OnReceive), null);
            }

            if (asyncResult == null)
            {
                throw new Exception("ReadNextPocket failed " + sourceName);                
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                EndPoint EP = new IPEndPoint(IPAddress.IPv6Any, 0);
                lock (lockObj)
                {
                    if (fStop)
                    {
                        return;
                    }
                    socket.EndReceiveFrom(ar, ref EP);
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "RTCP - OnReceive ex:", ex.Message);
                log.Write(ex);
            }
            // Reached after a success or after a logged exception, so one failed datagram does not
            // stop the loop; the fStop return above skips this call.
            ReadNext();

        }
    }
}
