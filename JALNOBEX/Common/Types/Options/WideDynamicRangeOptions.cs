/*
 * Wide dynamic range limits: nullable WideDynamicMode bits and a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class WideDynamicRangeOptions
    {
        public WideDynamicMode? Mode { get; set; }
        public FloatRange Level { get; set; }
    }
}
