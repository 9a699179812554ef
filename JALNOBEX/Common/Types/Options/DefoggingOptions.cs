/*
 * Defogging limits: modes as plain strings rather than an enum, and a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class DefoggingOptions
    {
        public string[] Mode { get; set; }
        public FloatRange Level { get; set; }
    }
}
