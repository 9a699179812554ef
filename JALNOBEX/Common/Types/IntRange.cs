/*
 * Integer minimum and maximum pair, and nothing checks their order.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class IntRange
    {
        public int Min { get; set; }
        public int Max { get; set; }
    }
}
