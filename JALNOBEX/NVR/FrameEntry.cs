using System;
using System.Runtime.InteropServices;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// Index entry of one frame in a recording file. Field order, types and packing fix the binary
    /// layout of stored files; times are stored as ticks, without their kind.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct FrameEntry
    {
        public Int32 streamSequence;
        /// <summary>
        /// Where the frame starts in the file.
        /// </summary>
        public Int64 fileframeOffset;
        public FrameType frameType;
        private Int64 timeTicks;
        public Int32 frameSize;
        /// <summary>
        /// Size of the frame's headers; its media starts there.
        /// </summary>
        public Int32 frameMediaOffset;
        private Int64 contiguesTimeTicks;

        public DateTime time
        {
            get { return new DateTime(timeTicks); }
            set { timeTicks = value.Ticks; }
        }

        public DateTime contiguesTime
        {
            get { return new DateTime(contiguesTimeTicks); }
            set { contiguesTimeTicks = value.Ticks; }
        }
    }

    /// <summary>
    /// A frame's index entry with what its file header adds: the encoding and file version.
    /// </summary>
    public struct FrameEntryExt
    {
        public FrameEntry frameEntry;
        public int encodingType;
        public int fileVersion;

        public int streamSequence { get { return frameEntry.streamSequence; } }
        public long fileframeOffset { get { return frameEntry.fileframeOffset; } }
        public FrameType frameType { get { return frameEntry.frameType; } }
        public DateTime time { get { return frameEntry.time; } }
        public int frameSize { get { return frameEntry.frameSize; } }
        public int frameMediaOffset { get { return frameEntry.frameMediaOffset; } }
        public DateTime contiguesTime { get { return frameEntry.contiguesTime; } }
    }
}
