/*
 * White balance bits: AUTO is 1 and MANUAL is 2; 0 has no name.
 */
namespace JALNOBEX.Common.Types
{
    using System;

    [Flags]
    public enum WhiteBalanceMode
    {
        AUTO = 0x00000001,
        MANUAL = 0x00000002
    }
}
