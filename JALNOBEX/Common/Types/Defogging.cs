/*
 * Defogging setting made of a mode string and an optional level, serialized through
 * WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class Defogging
    {
        public string Mode { get; set; }
        public float? Level { get; set; }
    }
}
