/*
 * Tone compensation limits: modes as plain strings and a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class ToneCompensationOptions
    {
        public string[] Mode { get; set; }
        public FloatRange Level { get; set; }
    }
}
