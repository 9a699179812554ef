/*
 * Reads one socket on a background task and splits its bytes into RTSP interleaved binary packets
 * and text RTSP responses. Start launches the loop. Binary packets on InterleavedChannel are
 * copied into packets taken from the frame builder and appended to frames, and text responses go
 * into a reply queue that RTSPReceive awaits with a timeout. An incomplete message stays at the
 * front of the buffer until more bytes arrive. When a read fails or the peer closes, the loop
 * logs, stops and closes the queue.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.NVR;

namespace JALNOBEX.Provider.ONVIF.Stream.ControlStrategy
{
    public class RTSPDeinterlivedReceiver
    {
        readonly ISocketWrap socketWrap;
        readonly RtpFrameBuilder frameBuilder;
        readonly byte[] buffer;
        /// <summary>
        /// Holds complete RTSP responses, headers plus any body, until RTSPReceive takes them.
        /// </summary>
        readonly AsyncProducerOneConsumer<string> replyQ = new AsyncProducerOneConsumer<string>(5, false, null);
        readonly ILogger log;

        /// <summary>
        /// Channel byte that marks interleaved packets as media for the frame builder; packets on
        /// other channels are skipped.
        /// </summary>
        public int InterleavedChannel { get; set; }

        public RTSPDeinterlivedReceiver(ISocketWrap socketWrap, RtpFrameBuilder frameBuilder, ILogger log)
        {
            this.socketWrap = socketWrap;
            this.frameBuilder = frameBuilder;
            this.log = log;
            // With a frame builder the buffer must hold whole media packets, so it is 256 KB; for
            // responses alone 2 KB is used.
            if (frameBuilder != null)
                buffer = new byte[256 * 1024];

            else
                buffer = new byte[2 * 1024];
        }

        private int GetBodyLength(string content)
        {
            // Multiline lets ^ match the start of each header line. With no Content-Length header
            // the body length is 0.
            var strRegex = @"^Content-Length:\s*(\d+)";
            var regex = new Regex(strRegex, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var match = regex.Match(content);
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        public void Start()
        {
            Task.Run(() => { return StartReceiveDeinterlived(); });
        }

        public Task<string> RTSPReceive(TimeSpan rcvTimeout)
        {
            try
            {
                // A TimeoutException passes through unchanged. Any other exception thrown here
                // becomes RtspConnectionWasTerminateException.
                return replyQ.GetAsync().TimeoutAfter((int)rcvTimeout.TotalMilliseconds, "RTSPReceive Time Out");
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new RtspConnectionWasTerminateException();
            }
        }

        /// <summary>
        /// Returns the byte count from offset through the blank line "\r\n\r\n", or -1 if the
        /// header is not complete yet. For example, "RTSP/1.0 200 OK\r\n\r\n" gives 15 + 4 = 19.
        /// </summary>
        private int GetRtspResponseSizeWithoutBody(byte[] buffer, int offset, int size)
        {
            for (int i = offset; i < offset + size - 3; ++i)
            {
                if (buffer[i] == '\r' && buffer[i + 1] == '\n' &&
                    buffer[i + 2] == '\r' && buffer[i + 3] == '\n')
                {
                    return i + 4 - offset;
                }
            }
            return -1;
        }

        private async Task StartReceiveDeinterlived()
        {
            try
            {
                int offset = 0;
                while (true)
                {
                    var read = await this.socketWrap.ReceiveAsync(buffer, offset, buffer.Length - offset);
                    if (read == 0)
                    {
                        // A zero read while the buffer is already full means a pending message
                        // could not fit.
                        if (offset >= buffer.Length)
                            throw new InvalidOperationException($"StartReceiveDeinterlived out of sync. Offset {offset}.  Buffer length {buffer.Length}");

                        throw new InvalidOperationException($"StartReceiveDeinterlived remote end point closed the socket. Offset {offset}.  Buffer length {buffer.Length}");
                    }

                    var size = offset + read;
                    //Wait for more data if it's too short
                    if (size < 2 * 4)
                    {
                        offset = size;
                        continue;
                    }

                    var inx = 0;
                    while (inx < size - (4 + 1))
                    {
                        // '$' starts an interleaved frame: a channel byte, then a two-byte
                        // big-endian length. For bytes 0x01 0x2C the length is 300, so 304 bytes
                        // must be present; if not, the loop breaks and waits.
                        if (buffer[inx] == '$')
                        {
                            var isBinary = buffer[inx + 1] == InterleavedChannel;
                            var packetSize = buffer[inx + 2] << 8 | buffer[inx + 3];
                            if (inx + 4 + packetSize > size)
                                break;

                            inx += 4;
                            if (isBinary && frameBuilder != null)
                            {
                                // A packet that cannot be allocated, is larger than packet.MaxSize
                                // or is refused by the builder throws, which ends the receive
                                // loop.
                                if (!frameBuilder.TryAllocatPacket(out Packet packet))
                                    throw new InvalidOperationException("StartReceiveDeinterlived could not alloacte packet");
                                try
                                {
                                    if (packetSize > packet.MaxSize)
                                        throw new InvalidOperationException($"StartReceiveDeinterlived packetSize {packetSize} too big to accomodate packet max size {packet.MaxSize}");

                                    Buffer.BlockCopy(this.buffer, inx, packet.Buffer, 0, packetSize);
                                    packet.BufferSize = packetSize;
                                    //Set the packet time to the UTC receive time
                                    packet.rcvTime = DateTime.UtcNow;
                                    if (!frameBuilder.AppendPacketToFrame(null, packet))
                                        throw new InvalidOperationException("StartReceiveDeinterlived AppendPacketToFrame failed");
                                }
                                catch (Exception)
                                {
                                    // On failure the packet is released before rethrowing, so it
                                    // goes back to the builder.
                                    packet.Release();
                                    throw;
                                }
                            }

                            inx += packetSize;
                        }
                        else
                        {
                            // Any byte other than '$' is taken as the start of a text RTSP
                            // response.
                            int sizeUntilResponseBody = GetRtspResponseSizeWithoutBody(buffer, inx, size - inx);
                            if (sizeUntilResponseBody == -1)
                                break;

                            string response = Encoding.ASCII.GetString(buffer, inx, sizeUntilResponseBody);
                            int responseBodyLength = GetBodyLength(response);
                            if (responseBodyLength > 0)
                            {
                                // The body has not fully arrived yet, so the whole response waits
                                // for the next read.
                                if (inx + (sizeUntilResponseBody + responseBodyLength) > size)
                                    break;

                                response = Encoding.ASCII.GetString(buffer, inx, sizeUntilResponseBody + responseBodyLength);
                            }

                            #region Log RTSP
                            log.Verbose($"RTSPDeinterlivedReceiver - RTSP - Response : {response}");
                            #endregion
                            replyQ.Add(response, true);
                            inx += (sizeUntilResponseBody + responseBodyLength);
                        }
                    }

                    // Unparsed bytes move to the front of the buffer, and the next read appends
                    // after them.
                    if (inx < size)
                        Buffer.BlockCopy(buffer, inx, buffer, 0, size - inx);
                    offset = size - inx;
                }

            }
            catch (Exception ex)
            {
                log.Warn($"RTSPDeinterlivedReceiver - RTSP - Stoped for : {socketWrap.sourceUri} {ex.Message}");
            }
            // Reached only after the loop ends through an exception.
            replyQ.Close();
        }
    }
}
