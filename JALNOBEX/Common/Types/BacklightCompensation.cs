/*
 * Holds a backlight compensation mode with an optional level, serialized to JSON by
 * WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class BacklightCompensation
    {
        public BacklightCompensationMode Mode { get; set; }

        public float? Level { get; set; }

    }
}
