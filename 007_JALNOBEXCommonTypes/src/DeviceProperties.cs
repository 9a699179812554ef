namespace JALNOBEX.Common.Types
{
    using System;


    /// <summary>
    /// There is no zero member, so a value of 0 means no properties.
    /// </summary>
    [Flags]
    public enum DeviceProperties
    {
        SharedConfiguration = 0x00000002,
        PixelSearchData = 0x00000004,
        DeviceReplaced = 0x00000008,
        DigitalInputIdleStateSupported = 0x00000010,
        AuxSupported = 0x00000020,
    }
}
