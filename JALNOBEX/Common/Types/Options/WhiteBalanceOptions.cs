/*
 * White balance limits: nullable mode bits (AUTO is 1, MANUAL is 2) and FloatRanges for Cr and Cb
 * gain.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class WhiteBalanceOptions
    {
        public WhiteBalanceMode? Mode { get; set; }
        public FloatRange CrGain { get; set; }
        public FloatRange CbGain { get; set; }
    }
}
