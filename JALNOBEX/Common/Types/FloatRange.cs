/*
 * Float minimum and maximum pair with Web API help text. The parameterless constructor leaves both
 * at zero, and nothing checks that Min does not exceed Max.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class FloatRange
    {
        public FloatRange() { }

        public FloatRange(float min, float max)
        {
            this.Min = min;
            this.Max = max;
        }

        [HelpInfo("Minimum.")]
        public float Min { get; set; }
        [HelpInfo("Maximum.")]
        public float Max { get; set; }
    }
}
