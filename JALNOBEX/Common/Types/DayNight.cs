/*
 * Day/night imaging setting: an optional IR cut filter mode plus its automatic adjustment entries,
 * serialized through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class DayNight
    {
        public InfraredCutFilterMode? IRCutFilterMode { get; set; }
        public IrCutFilterAutoAdjustment[] IRCutFilterAutoAdjustment { get; set; }
    }
}
