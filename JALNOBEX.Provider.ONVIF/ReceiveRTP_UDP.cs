/*
 * Runs a continuous UDP receive loop for one RTP stream using a single SocketAsyncEventArgs. Each
 * read borrows a Packet from the PacketHandler as its buffer, and each completion hands the filled
 * packet back to the handler before the next read is issued. Only one receive is outstanding at a
 * time, so the event args and its UserToken are never shared between reads. The loop ends when the
 * handler refuses a packet, an error occurs or Dispose sets the stop flag, and signalOff lets
 * Dispose wait for the loop to exit before closing the socket. SetSocket must be called before
 * Start.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.Provider.ONVIF.Stream.TrasnportStrategy;

namespace JALNOBEX.Provider.ONVIF
{
    public class ReceiveRTP_UDP : ReceiveRTPBase
    {
        private PacketHandler packetHandler;
        private bool fStop;
        private Range<int> portRange;
        protected readonly string sourceName;
        protected Socket socket;
        protected ILogger log;
        private ManualResetEvent signalOff;
        private SocketAsyncEventArgs readEventArgs = null;
        private int disposed;

        public ReceiveRTP_UDP(RtpFrameBuilder frameBuilder, string sourceName, Range<int> portRange, ILogger log)
        {
            try
            {
                this.log = log;
                this.packetHandler = new PacketHandler(frameBuilder, sourceName, log);
                this.portRange = portRange;
                this.sourceName = sourceName;

                readEventArgs = new SocketAsyncEventArgs();
                readEventArgs.Completed += OnReceive;
                // ReceiveFromAsync requires a RemoteEndPoint; the IPv6 wildcard matches the IPv6
                // sockets that SocketUtils binds.
                readEventArgs.RemoteEndPoint = new IPEndPoint(IPAddress.IPv6Any, 0);
            }
            catch (Exception)
            {
                log.Write(LogLevel.Info, "ReceiveRTP_UDP: - Initialize falied {0}", sourceName);
                throw;
            }
        }

        public override void SetSocket(Socket socket)
        {
            readEventArgs.AcceptSocket = this.socket = socket;
            // Two mebibytes of kernel buffering lets bursts of datagrams wait while the previous
            // completion is still being processed.
            socket.ReceiveBufferSize = 2 * 1024 * 1024;
        }

        public override void Dispose()
        {
            // Only the first caller proceeds, so Dispose is idempotent even when called from more
            // than one thread.
            if (Interlocked.Exchange(ref disposed, 1) == 1)
            {
                return;
            }

            fStop = true;

            // we can't close socket as long as there is a thread de-factor thread continue to read from it!
            signalOff?.WaitOne(1000);

            try
            {
                log.Write(LogLevel.Verbose, "ReceiveRTP_UDP: Dispose: Terminated Stream for {0}", sourceName);
                socket?.Close();
                packetHandler?.Dispose();
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"ReceiveRTP_UDP: Dispose: Stream Terminate falied {sourceName} {e.Message}");
            }

            readEventArgs.Dispose();
        }

        public override void Start(IPAddress address = null, int port = 0)
        {
            log.Write(LogLevel.Debug, "ReceiveRTP_UDP: Start for {0}", sourceName);
            // Created here rather than in the constructor, so each Start begins with an
            // unsignalled event.
            signalOff = new ManualResetEvent(false);
            ReadNextPacket(first: true);
        }

        protected void ReadNextPacket(bool first = false)
        {
            try
            {
                // The handler owns the packet pool; running out of packets ends the loop through
                // the catch below.
                if (!packetHandler.TryAllocatePacket(out Packet packet))
                {
                    throw new Exception("ReceiveRTP_UDP: ReadNextPocket No more packets " + sourceName);
                }

                readEventArgs.SetBuffer(packet.Buffer, 0, packet.Buffer.Length);
                readEventArgs.UserToken = packet;

                // A false return means the receive completed synchronously and Completed will not
                // fire, so the handler is queued to the thread pool to keep the stack from growing.
                if (!socket.ReceiveFromAsync(readEventArgs))
                {
                    ThreadPool.QueueUserWorkItem(_ => OnReceive(this, readEventArgs));
                }
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"ReceiveRTP_UDP - ReadNextPacket: falied {sourceName} {e.Message}");
                // Signalling lets a pending Dispose proceed. The exception then reaches Start's
                // caller or OnReceive's catch.
                signalOff.Set();
                throw;
            }

            return;
        }

        private void OnReceive(object sender, SocketAsyncEventArgs e)
        {
            Packet packet = (Packet)e.UserToken;

            if ((e.LastOperation == SocketAsyncOperation.Receive ||
                e.LastOperation == SocketAsyncOperation.ReceiveFrom ||
                e.LastOperation == SocketAsyncOperation.ReceiveMessageFrom) &&
                (e.BytesTransferred > 0) &&
                (e.SocketError == SocketError.Success))
            {
                try
                {
                    packet.BufferSize = e.BytesTransferred;
                    packet.rcvTime = DateTime.UtcNow;
                    // A false result from the handler or a stop request falls through to
                    // signalOff.Set, which ends the loop without issuing another read.
                    if (packetHandler.HandleReceivedPacket(packet) && !fStop)
                    {
                        ReadNextPacket(first: false);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    log.Write(ex, $"ReceiveRTP_UDP: OnReceive: Stream Aborted for {sourceName} {ex.Message}");
                }

                signalOff.Set();
            }
            else
            {
                log.Write(LogLevel.Verbose, $"ReceiveRTP_UDP: OnReceive: falied {e.LastOperation} Bytes:{e.BytesTransferred} Err:{e.SocketError}");
                // Failed or empty completions, such as the aborted receive after the socket is
                // closed, return the borrowed packet.
                packet?.Release();
            }
        }
    }
}
