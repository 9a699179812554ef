/*
 * Backlight limits: nullable mode bits, where null means unset, and a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class BacklightCompensationOptions
    {
        public BacklightCompensationMode? Mode { get; set; }
        public FloatRange Level { get; set; }
    }
}
