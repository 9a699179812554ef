/*
 * Declares the H.264 profiles as bit flags, and the H.264 encoder options that add GOV length and
 * bitrate ranges to the shared base.
 */
using System;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Each profile owns one bit, so a device's supported set fits in one value; Baseline plus High
    /// is 0x0001 | 0x0008 = 0x0009.
    /// </summary>
    [Flags]
    public enum H264Profile : long
    {
        Baseline = 0x0001,
        Main = 0x0002,
        Extended = 0x0004,
        High = 0x0008
    }
}

namespace JALNOBEX.Common.Types.Options
{
    [JsonConverter(typeof(WebApiConverter))]
    public class H264Options : EncodingOptionsBase
    {
        public IntRange GovLengthRange { get; set; }
        public IntRange BitrateRange { get; set; }
        public H264Profile H264ProfilesSupported { get; set; }
    }
}
