/*
 * Long-backed stabilization bits: OFF is 1, ON is 2, AUTO is 4 and Extended is 8.
 */
namespace JALNOBEX.Common.Types.Options
{
    using System;


    [Flags]
    public enum ImageStabilizationMode : long
    {
        OFF = 0x00000001,
        ON = 0x00000002,
        AUTO = 0x00000004,
        Extended = 0x00000008
    }
}
