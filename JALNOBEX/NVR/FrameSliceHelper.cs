using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// One slice of a frame's media: its NAL unit type and the bytes that hold it.
    /// </summary>
    public struct FrameSlice
    {
        public FrameSlice(byte? nalType, List<ArraySegment<byte>> segments)
        {
            NalType = nalType;
            Segments = segments;
        }

        public byte? NalType { get; private set; }

        public List<ArraySegment<byte>> Segments { get; private set; }
    }

    /// <summary>
    /// Walks a frame's media slice by slice. The first slice starts the media; every extra slice
    /// starts at the media offset its slice header gives.
    /// </summary>
    public class FrameSliceHelper
    {
        private Frame frame;
        private int sliceIndex;
        private int segmentIndex;
        private int segmentPosition;
        private int mediaPosition;

        public void Init(Frame frame)
        {
            this.frame = frame;
            sliceIndex = 0;
            segmentIndex = 0;
            segmentPosition = 0;
            mediaPosition = 0;
        }

        /// <summary>
        /// Null once every slice has been returned.
        /// </summary>
        public FrameSlice? GetNextSlice()
        {
            if (frame == null || sliceIndex > frame.extraSlicesData.Count || frame.MediaSize == 0)
            {
                return null;
            }

            byte? nalType = sliceIndex == 0 ? frame.firstSliceData.nalUnit : frame.extraSlicesData[sliceIndex - 1].nalUnit;
            int end = sliceIndex < frame.extraSlicesData.Count ? frame.extraSlicesData[sliceIndex].offset : frame.MediaSize;
            sliceIndex++;

            var segments = new List<ArraySegment<byte>>();
            while (mediaPosition < end && segmentIndex < frame.Segments.Count)
            {
                var segment = frame.Segments[segmentIndex];
                int count = Math.Min(segment.Count - segmentPosition, end - mediaPosition);
                segments.Add(new ArraySegment<byte>(segment.Array, segment.Offset + segmentPosition, count));
                mediaPosition += count;
                segmentPosition += count;
                if (segmentPosition == segment.Count)
                {
                    segmentIndex++;
                    segmentPosition = 0;
                }
            }
            return new FrameSlice(nalType, segments);
        }
    }
}
