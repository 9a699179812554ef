/*
 * One video codec's limits: quality, bitrate and GOV length ranges, resolutions, frame rates, CBR
 * support and profiles. VideoEncoderConfigurationOptions holds an array of these.
 */
namespace JALNOBEX.Common.Types.Options
{
    public class EncodingOptions
    {
        public VideoEncodingType Encoding { get; set; }
        public FloatRange QualityRange { get; set; }

        public VideoResolution[] ResolutionsAvailable { get; set; }
        public IntRange BitrateRange { get; set; }
        public IntRange GovLengthRange { get; set; }
        public float[] FrameRates { get; set; }
        public bool ConstantBitRateSupported { get; set; }
        public EncodingProfiles[] Profiles { get; set; }
    }
}
