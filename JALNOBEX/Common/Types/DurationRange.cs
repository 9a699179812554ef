/*
 * Minimum and maximum duration, carried as strings and not parsed here. The HelpInfo attributes
 * give empty descriptions.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class DurationRange
    {
        [HelpInfo("")]
        public string Min { get; set; }

        [HelpInfo("")]
        public string Max { get; set; }
    }
}
