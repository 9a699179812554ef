using System;
using JALNOBEX.Common.Collections;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// A pooled, reference-counted buffer holding one received RTP packet.
    /// </summary>
    public class Packet : PoolItemRefCount, IPacket
    {
        public Packet(int maxSize)
        {
            Buffer = new byte[maxSize];
        }

        public byte[] Buffer { get; private set; }

        public int MaxSize
        {
            get { return Buffer.Length; }
        }

        public int BufferSize { get; set; }

        public int MediaOffset { get; set; }

        public bool InFrame { get; set; }

        /// <summary>
        /// Order of the packet in its frame or stream.
        /// </summary>
        public ushort Sequence { get; set; }

        public RTPHeader Rtp { get; set; }

        public PayloadData Payload { get; set; }

        /// <summary>
        /// When the packet was received.
        /// </summary>
        public DateTime rcvTime { get; set; }

        /// <summary>
        /// Copies count bytes of buff from offset into the packet as its whole media.
        /// </summary>
        public void Build(byte[] buff, int offset, int count)
        {
            if (count > MaxSize)
            {
                throw new ArgumentOutOfRangeException("count", string.Format("Packet.Build - {0} bytes exceed the packet size {1}", count, MaxSize));
            }
            System.Buffer.BlockCopy(buff, offset, Buffer, 0, count);
            BufferSize = count;
            MediaOffset = 0;
        }

        public override void Reset()
        {
            BufferSize = 0;
            MediaOffset = 0;
            InFrame = false;
            Sequence = 0;
            Rtp = default(RTPHeader);
            Payload = null;
            rcvTime = DateTime.MinValue;
        }
    }
}
