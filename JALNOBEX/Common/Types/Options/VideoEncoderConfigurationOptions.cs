/*
 * Wraps an array of EncodingOptions, each describing one codec's limits.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class VideoEncoderConfigurationOptions
    {
        public EncodingOptions[] Options { get; set; }
    }
}
