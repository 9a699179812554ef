/*
 * Gathers the imaging option groups, from visual settings and exposure through to defogging and
 * noise reduction. Each group is a separate reference that stays null until assigned, so readers
 * must handle any group being missing.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class ImagingOptions
    {
        public VisualSettingsOptions VisualSettings { get; set; }

        public ExposureOptions Exposure { get; set; }
        public FocusOptions Focus { get; set; }
        public BacklightCompensationOptions BacklightCompensation { get; set; }

        public DayNightOptions DayNight { get; set; }
        public WideDynamicRangeOptions WideDynamicRange { get; set; }
        public WhiteBalanceOptions WhiteBalance { get; set; }
        public ImageStabilizationOptions ImageStabilization { get; set; }

        public ToneCompensationOptions ToneCompensation { get; set; }
        public DefoggingOptions Defogging { get; set; }
        public NoiseReductionOptions NoiseReduction { get; set; }
    }
}
