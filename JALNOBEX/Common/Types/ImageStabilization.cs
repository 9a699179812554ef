/*
 * Image stabilization setting: a mode from the Options namespace and an optional level, for Web
 * API transfer.
 */
using Newtonsoft.Json;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class ImageStabilization
    {
        public ImageStabilizationMode Mode { get; set; }
        public float? Level { get; set; }
    }
}
