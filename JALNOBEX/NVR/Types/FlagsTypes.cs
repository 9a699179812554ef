using System;

namespace JALNOBEX.NVR.Types
{

    /// <summary>
    /// Bits combine, e.g. a file both first and last in the timeline is 4 | 8 = 12.
    /// </summary>
    [Flags]
    public enum FileFlags : long
    {
        None = 0,
        SegmentStart = 1,
        SegmentFragment = 2,
        IsFirstInTimeLine = 4,
        IsLastInTimeLine = 8,
        // Motion in the file's first frame, motion in a later frame, and a time jump that
        // closed the file.
        Motion = 16,
        ContinuumMotion = 32,
        TimeJump = 64,
    }

    /// <summary>
    /// Not flags: each value names one header type.
    /// </summary>
    public enum FrameHeaderType : long
    {
        VOl = 1,
        SPS = 2,
        PPS = 3,
        PREFIX = 4,
        NALUNIT = 5,
        JPEGHD = 6,
        RESTART = 7,
        QTABLE = 8,
        SEI = 9,
        SEI_FU = 10,
        SLICE = 11,
        VPS = 12,
        FrameData = 13,
        LAST = 14,
        /// <summary>
        /// Frame title and extra slice headers that a stored frame starts with; COUNT is the
        /// first value that is no header type.
        /// </summary>
        FRAME_TITLE = 15,
        EXTRA_SLICE_HEADER = 16,
        COUNT = 17
    }

    [Flags]
    public enum FrameType: Int16
    {
        I = 1,
        P = 2,
        B = 4,
        Termination = 8,
        Event = 16,
        Nonevent = 32,
        Postevent = 64,
        FirstFrame = 128
    }

    public enum ASEncodingType
    {
        JALNOBEX_Video2 = 0,
        JALNOBEX_Video1 = 1,
        JALNOBEX_Audio1 = 2
    }
}
