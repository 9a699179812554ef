using System;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// Writes an H.264 key frame as an Annex B byte stream: the SPS and PPS, then every slice,
    /// each after a start code.
    /// </summary>
    public class H264FrameComposer
    {
        private static readonly byte[] StartCode = { 0x00, 0x00, 0x00, 0x01 };

        /// <summary>
        /// NAL header of an IDR slice (nal_ref_idc 3, type 5), for slices whose type is unknown.
        /// </summary>
        private const byte IdrSliceHeader = 0x65;

        private readonly Frame frame;
        private readonly FrameSliceHelper frameHelper = new FrameSliceHelper();

        public H264FrameComposer(Frame frame)
        {
            this.frame = frame;
        }

        private static void Append(byte[] buff, int buffSize, ref int size, byte[] data, int offset, int count)
        {
            if (size + count > buffSize)
            {
                throw new Exception(string.Format("H264FrameComposer - CopyToBuffer: Frame size exceeds {0}", buffSize));
            }
            Buffer.BlockCopy(data, offset, buff, size, count);
            size += count;
        }

        public int ComposeFrame(byte[] buff, int buffSize)
        {
            if (buff == null || buffSize < 0)
            {
                throw new Exception("CopyToBuffer: Frame buffer is null");
            }
            int size = 0;
            // The parameter sets are kept without their NAL header byte, so it is written back
            // here: 0x67 for the SPS, 0x68 for the PPS (nal_ref_idc 3, types 7 and 8).
            foreach (var header in frame.Headers)
            {
                if (header.Count < 0)
                {
                    throw new Exception("CopyToBuffer: Invalid sizes ");
                }
                if (header.HType != FrameHeaderType.SPS && header.HType != FrameHeaderType.PPS)
                {
                    continue;
                }
                Append(buff, buffSize, ref size, StartCode, 0, StartCode.Length);
                Append(buff, buffSize, ref size, new[] { header.HType == FrameHeaderType.SPS ? (byte)0x67 : (byte)0x68 }, 0, 1);
                Append(buff, buffSize, ref size, header.Array, header.Offset, header.Count);
            }

            // Slice media is kept without its NAL header byte, so it is written back here.
            frameHelper.Init(frame);
            for (var slice = frameHelper.GetNextSlice(); slice != null; slice = frameHelper.GetNextSlice())
            {
                byte nalHeader = slice.Value.NalType.HasValue ? (byte)(0x60 | (slice.Value.NalType.Value & 0x1F)) : IdrSliceHeader;
                Append(buff, buffSize, ref size, StartCode, 0, StartCode.Length);
                Append(buff, buffSize, ref size, new[] { nalHeader }, 0, 1);
                foreach (var segment in slice.Value.Segments)
                {
                    Append(buff, buffSize, ref size, segment.Array, segment.Offset, segment.Count);
                }
            }
            return size;
        }
    }
}
