namespace JALNOBEX.Common.Types
{
    using System;


    /// <summary>
    /// There is no zero member, so a value of 0 means no properties.
    /// </summary>
    [Flags]
    public enum DeviceProperties
    {
        /// <summary>
        /// The device has several video sources sharing its encoders.
        /// </summary>
        MultiHeadSupport = 0x00000001,
        SharedConfiguration = 0x00000002,
        PixelSearchData = 0x00000004,
        DeviceReplaced = 0x00000008,
        DigitalInputIdleStateSupported = 0x00000010,
        AuxSupported = 0x00000020,
    }
}
