/*
 * Holds an integer width and height, serialized to JSON by WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class Size
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
