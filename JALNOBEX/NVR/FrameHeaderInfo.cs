using System;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// One header of a frame: its type and the bytes that hold it.
    /// </summary>
    public struct FrameHeaderInfo
    {
        private readonly ArraySegment<byte> segment;

        public FrameHeaderInfo(FrameHeaderType type, ArraySegment<byte> segment)
        {
            HType = type;
            this.segment = segment;
        }

        /// <summary>
        /// The header is the packet's media.
        /// </summary>
        public FrameHeaderInfo(FrameHeaderType type, IPacket packet)
            : this(type, new ArraySegment<byte>(packet.Buffer, packet.MediaOffset, packet.BufferSize - packet.MediaOffset))
        {
        }

        public FrameHeaderType HType { get; private set; }

        public byte[] Array
        {
            get { return segment.Array; }
        }

        public int Offset
        {
            get { return segment.Offset; }
        }

        public int Count
        {
            get { return segment.Count; }
        }
    }
}
