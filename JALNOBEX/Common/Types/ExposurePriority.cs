/*
 * Exposure priority bits: LowNoise is 1, FrameRate is 2, and both together make 3.
 */
namespace JALNOBEX.Common.Types
{
    using System;


    [Flags]
    public enum ExposurePriority
    {
        LowNoise = 0x00000001,
        FrameRate = 0x00000002
    }
}
