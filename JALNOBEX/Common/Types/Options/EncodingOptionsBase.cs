/*
 * Holds the options the H.264, MPEG-4 and JPEG option types inherit: the available resolutions
 * plus the frame-rate and encoding-interval ranges.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Options
{
    [JsonConverter(typeof(WebApiConverter))]
    public abstract class EncodingOptionsBase
    {
        public VideoResolution[] ResolutionsAvailable { get; set; }
        public IntRange FrameRateRange { get; set; }
        public IntRange EncodingIntervalRange { get; set; }
    }
}
