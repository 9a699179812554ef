/*
 * Per-encoding audio limits: each option pairs an AudioEncodingType with its allowed bit rates and
 * sample rates.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class AudioEncoderConfigurationOption
    {
        public AudioEncodingType EncodingType { get; set; }
        public int[] BitRateList { get; set; }
        public int[] SampleRateList { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class AudioEncoderConfigurationOptions
    {
        /// <summary>
        /// Array of per-encoding options, null until assigned.
        /// </summary>
        public AudioEncoderConfigurationOption[] Options { get; set; }
    }
}
