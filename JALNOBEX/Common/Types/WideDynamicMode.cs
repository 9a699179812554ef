/*
 * Wide dynamic range bits: OFF is 1 and ON is 2; 0 has no name.
 */
namespace JALNOBEX.Common.Types
{
    using System;


    [Flags]
    public enum WideDynamicMode
    {
        OFF = 0x00000001,
        ON = 0x00000002
    }
}
