/*
 * Reads an RTSP connection into a 1 MiB ring buffer and splits the stream into RTSP text messages
 * or '$'-framed interleaved binary packets. Read asks GetFromBuffer for one complete item at a
 * time; when there are too few bytes, it calls ReadNext to receive more from the socket at head.
 * GetSyncType inspects the bytes at tail to decide what kind of item starts there, and
 * GetFromBuffer moves tail past whatever it consumes. head == tail means empty, so reads keep one
 * slot free.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.Common.Utilities;

namespace JALNOBEX.Provider.ONVIF
{
    public class CyclicReadBuffer
    {
        private const int MaxSize = 1024 * 1024;
        private byte[] buffer = new byte[MaxSize];

        /// <summary>
        /// head is where the next socket read writes; tail is where unconsumed data starts. Both
        /// stay in 0..MaxSize-1.
        /// </summary>
        private int head = 0;
        private int tail = 0;
        private readonly SocketWrap socketWrap;

        public CyclicReadBuffer(SocketWrap socketWrap)
        {
            this.socketWrap = socketWrap;
        }

        /// <summary>
        /// Result of inspecting the bytes at tail: an RTSP message, an interleaved packet, too few
        /// bytes to tell, or unrecognised bytes to skip.
        /// </summary>
        enum SyncType
        {
            Rtsp,
            Packet,
            NeedMoreBytes,
            OutOffSync
        }

        /// <summary>
        /// Index offset bytes past tail, wrapped around the ring; e.g. with tail = MaxSize - 2,
        /// CalcTail(3) is 1.
        /// </summary>
        private int CalcTail(int offset) => (tail + offset) % MaxSize;

        /// <summary>
        /// Consumes one item from tail. Returns true with packetSize set for a binary packet, or
        /// with content set for an RTSP message. Returns false when more bytes are needed; skipped
        /// out-of-sync bytes stay consumed.
        /// </summary>
        private bool GetFromBuffer(byte[] packetBuffer, out int packetSize, out string content)
        {
            content = null;
            packetSize = 0;

            SyncType ret = GetSyncType(out _);

            if (ret == SyncType.OutOffSync)
            {
                // Discards one byte at a time until a '$' or 'RTSP' marker lines up at tail.
                // Throws if skipping would empty the buffer.
                while (true)
                {
                    ret = GetSyncType(out _);
                    if (ret == SyncType.NeedMoreBytes)
                    {
                        return false;
                    }
                    else if (ret == SyncType.OutOffSync)
                    {
                        var newTail = CalcTail(1);
                        if (newTail == head)
                        {
                            throw new ArgumentOutOfRangeException("CyclicReadBuffer out off sync reach buffer head");
                        }
                        tail = newTail;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            switch (ret)
            {
                case SyncType.NeedMoreBytes:
                    return false;

                case SyncType.Packet:
                    {
                        //   Skip Rtp Prefix

                        if (BufferSize < 4)
                        {
                            return false;
                        }

                        // The prefix is '$', a channel byte, then a 16-bit big-endian length. Only
                        // channel 0 payloads are copied into packetBuffer; other channels are
                        // skipped but still report their size.
                        var interleaved = buffer[CalcTail(1)] != 0;
                        // The bytes are swapped so that BitConverter on a little-endian host reads
                        // the big-endian field; 0x01, 0x2C gives 300.
                        packetSize = BitConverter.ToInt16(new byte[] { buffer[CalcTail(3)], buffer[CalcTail(2)] }, 0);

                        // Waits until both the 4-byte prefix and the whole payload are buffered.
                        if (BufferSize < packetSize + 4)
                        {
                            return false;
                        }

                        tail = CalcTail(4);
                        if (interleaved == false)
                        {
                            if (tail < head)
                            {
                                Array.Copy(buffer, tail, packetBuffer, 0, Math.Min(packetSize, head - tail));
                            }
                            else if (tail > head)
                            {
                                // The payload wraps past the end of the array: copy up to MaxSize
                                // first, then the rest from index 0.
                                var chunkSize = Math.Min(packetSize, MaxSize - tail);
                                Array.Copy(buffer, tail, packetBuffer, 0, chunkSize);
                                var dataLeft = packetSize - chunkSize;
                                if (dataLeft > 0)
                                {
                                    Array.Copy(buffer, 0, packetBuffer, chunkSize, Math.Min(dataLeft, head));
                                }
                            }
                        }
                        // Moves past the payload whether or not it was copied.
                        tail = CalcTail(packetSize);
                        return true;
                    }

                case SyncType.Rtsp:
                    // Load Rtsp message
                    {
                        if (BufferSize < 4)
                        {
                            return false;
                        }
                        if (tail < head)
                        {
                            // Decodes every buffered byte, so content may hold more than one
                            // message. Only the first message, up to its blank line, is consumed.
                            content = Encoding.UTF8.GetString(buffer, tail, head - tail);
                        }
                        else if (tail > head)
                        {

                            content =

                                $"{Encoding.UTF8.GetString(buffer, tail, MaxSize - tail)}" +

                                $"{Encoding.UTF8.GetString(buffer, 0, head)}";
                        }

                        if (content != null)
                        {
                            var i = content.IndexOf("\r\n\r\n");
                            if (i != -1)
                            {
                                // Moves tail just past the blank line; e.g. i = 40 consumes 44
                                // bytes.
                                tail = CalcTail(i + 4);
                                return true;
                            }
                        }
                        // No header terminator yet, so this falls through to false and more bytes
                        // get read.
                        break;
                    }

                default:
                    throw new ArgumentOutOfRangeException("CyclicReadBuffer Unextected syncType");
            }
            return false;
        }


        /// <summary>
        /// Receives up to readSize bytes at head. A result of zero or less is treated as the
        /// connection closing.
        /// </summary>
        private async Task ReadBlock(int readSize)
        {
            var size = await socketWrap.ReceiveAsync(buffer, head, readSize);
            if (size > 0)
            {
                head = (head + size) % MaxSize;
            }
            else
            {
                throw new System.IO.EndOfStreamException("CyclicReadBuffer connection closed");
            }
        }

        /// <summary>
        /// Fills free space without reaching tail, so a full ring is never mistaken for an empty
        /// one (head == tail).
        /// </summary>
        private async Task ReadNext()
        {
            try
            {
                if (head >= tail)
                {
                    // When tail is 0, stops one byte short of the end, because head wrapping to 0
                    // would make the buffer look empty.
                    var readSize = MaxSize - head - (tail == 0 ? 1 : 0);
                    if (readSize > 0)
                    {
                        await ReadBlock(readSize);
                    }

                    // After head wraps to 0, also fills the start of the array up to one byte
                    // before tail.
                    if (head == 0 && tail > 1)
                    {
                        await ReadBlock(tail - 1);
                    }
                }
                else if (head < tail)
                {
                    if (tail - head - 1 > 0)
                    {
                        await ReadBlock(tail - head - 1);
                    }
                }
            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// Count of unconsumed bytes; e.g. tail = MaxSize - 6 and head = 10 gives 16.
        /// </summary>
        private int BufferSize
        {
            get
            {
                if (head >= tail)
                {
                    return head - tail;
                }else
                {
                    return MaxSize - tail + head;
                }
            }
        }

        /// <summary>
        /// Loops until one item is available, then stores its size and receive time on the packet.
        /// Returns the RTSP text for a message, or null for a binary packet, whose bytes are in
        /// packet.Buffer.
        /// </summary>
        public async Task<string> Read(Packet packet)
        {
            try
            {
                int packetSize;
                string content;
                while (!GetFromBuffer(packet.Buffer, out packetSize, out content))
                {
                    await ReadNext();
                }
                packet.BufferSize = packetSize;
                packet.rcvTime = DateTime.UtcNow;
                return content;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A single '$' is enough to detect a packet. 'RTSP' in any letter case marks a message.
        /// Anything else with four or more bytes is out of sync.
        /// </summary>
        SyncType GetSyncType(out int syncBytes)
        {
            syncBytes = 0;
            if (BufferSize < 1)
            {
                return SyncType.NeedMoreBytes;
            }
            else if (buffer[tail] == '$')
            {
                syncBytes = 1;
                return SyncType.Packet;
            }
            else if (BufferSize < 4)
            {
                return SyncType.NeedMoreBytes;
            }
            else if ((buffer[tail] == 'R' || buffer[tail] == 'r') &&
                (buffer[CalcTail(1)] == 'T' || buffer[CalcTail(1)] == 't') &&
                (buffer[CalcTail(2)] == 'S' || buffer[CalcTail(2)] == 's') &&
                (buffer[CalcTail(3)] == 'P' || buffer[CalcTail(3)] == 'p'))
            {
                syncBytes = 4;
                return SyncType.Rtsp;
            }
            return SyncType.OutOffSync;
        }
    }
}
