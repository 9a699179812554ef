/*
 * Day/night limits: nullable IR cut filter mode bits, boundary types as plain strings, a boundary
 * offset FloatRange and a response time DurationRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class DayNightOptions
    {
        public InfraredCutFilterMode? IRCutFilterModes { get; set; }
        public string[] BoundaryType { get; set; }
        public FloatRange BoundaryOffset { get; set; }
        public DurationRange ResponseTimeRange { get; set; }
    }
}
