/*
 * Noise reduction limits, which hold only a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class NoiseReductionOptions
    {
        public FloatRange Level { get; set; }
    }
}
