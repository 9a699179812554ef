using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// What an RTP packet's payload holds, as found by the encoding's parser.
    /// </summary>
    public class PayloadData
    {
        /// <summary>
        /// A packet of frame media only, with no headers or side data.
        /// </summary>
        public PayloadData(FrameType? frameType, bool isFirstInFrame)
            : this(frameType, isFirstInFrame, false, false, false, true, false)
        {
        }

        public PayloadData(FrameType? frameType, bool isFirstInFrame, bool isLastInFrame, bool isInvalid,
            bool containsHeader, bool containsFrame, bool containsData, byte? nalUnit = null)
        {
            FrameType = frameType;
            IsFirstInFrame = isFirstInFrame;
            IsLastInFrame = isLastInFrame;
            IsInvalid = isInvalid;
            ContainsHeader = containsHeader;
            ContainsFrame = containsFrame;
            ContainsData = containsData;
            NalUnit = nalUnit;
        }

        /// <summary>
        /// Null when the packet does not tell the frame's type.
        /// </summary>
        public FrameType? FrameType { get; private set; }

        public bool IsFirstInFrame { get; private set; }

        public bool IsLastInFrame { get; private set; }

        public bool IsInvalid { get; private set; }

        /// <summary>
        /// The packet carries stream headers (parameter sets).
        /// </summary>
        public bool ContainsHeader { get; private set; }

        /// <summary>
        /// The packet carries frame media.
        /// </summary>
        public bool ContainsFrame { get; private set; }

        /// <summary>
        /// The packet carries side data, such as SEI.
        /// </summary>
        public bool ContainsData { get; private set; }

        /// <summary>
        /// NAL unit type of the slice the packet starts, when the encoding has one.
        /// </summary>
        public byte? NalUnit { get; private set; }

        public void SetAsFirstInFrame()
        {
            IsFirstInFrame = true;
        }
    }
}
