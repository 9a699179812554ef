using System;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// The fixed fields of an RTP packet header (RFC 3550).
    /// </summary>
    public struct RTPHeader
    {
        public int Version;
        public bool Padding;
        public bool Extension;
        public bool Marker;
        public int PayloadType;
        public UInt16 SequenceNumber;
        public UInt32 TimeStamp;
        public int SSRC;
    }
}
