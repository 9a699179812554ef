/*
 * Exposure-mode bit flags; None is itself bit 1, so 0 names nothing and AUTO | MANUAL is 6.
 */
namespace JALNOBEX.Common.Types
{
    using System;
    using JALNOBEX.WebApi.Attributes;


    [Flags]
    public enum ExposureMode
    {
        None = 0x00000001,
        [HelpInfo("Auto exposure.")]
        AUTO = 0x00000002,
        [HelpInfo("Manual exposure.")]
        MANUAL = 0x00000004
    }
}
