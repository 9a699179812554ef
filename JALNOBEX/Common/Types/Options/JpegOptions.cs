/*
 * JPEG encoding options, adding only a bitrate range to the inherited base ranges.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Options
{
    [JsonConverter(typeof(WebApiConverter))]
    public class JpegOptions : EncodingOptionsBase
    {
        public IntRange BitrateRange { get; set; }
    }
}
