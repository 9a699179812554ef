/*
 * Infrared cut filter bits: OFF is 1, ON is 2 and AUTO is 4; 0 has no name.
 */
namespace JALNOBEX.Common.Types
{
    using System;


    [Flags]
    public enum InfraredCutFilterMode
    {
        OFF = 0x00000001,
        ON = 0x00000002,
        AUTO = 0x00000004
    }
}
