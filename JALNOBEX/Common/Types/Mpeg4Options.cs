/*
 * Declares the MPEG-4 profiles as bit flags, and the MPEG-4 encoder options that add GOV length
 * and bitrate ranges to the shared base.
 */
using System;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// SP and ASP occupy separate bits, so a device supporting both reports 0x0001 | 0x0002 =
    /// 0x0003.
    /// </summary>
    [Flags]
    public enum Mpeg4Profile : long
    {
        SP = 0x0001,
        ASP = 0x0002
    }
}

namespace JALNOBEX.Common.Types.Options
{
    [JsonConverter(typeof(WebApiConverter))]
    public class Mpeg4Options : EncodingOptionsBase
    {
        public IntRange GovLengthRange { get; set; }
        public IntRange BitrateRange { get; set; }
        public Mpeg4Profile Mpeg4ProfilesSupported { get; set; }
    }
}
