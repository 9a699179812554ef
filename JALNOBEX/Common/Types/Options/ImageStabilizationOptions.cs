/*
 * Image stabilization limits: nullable mode bits and a level FloatRange.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class ImageStabilizationOptions
    {
        public ImageStabilizationMode? Mode { get; set; }
        public FloatRange Level { get; set; }
    }
}
