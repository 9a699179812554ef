/*
 * Groups the imaging settings for one video source, named by VideoSourceToken: visual, exposure,
 * focus, backlight, day/night, wide dynamic range, white balance, stabilization, tone, defogging
 * and noise reduction. Each group is a separate object and may be left null.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class ImagingSettings
    {
        public string VideoSourceToken { get; set; }
        public VisualSettings VisualSettings { get; set; }
        public Exposure Exposure { get; set; }
        public FocusConfiguration Focus { get; set; }
        public BacklightCompensation BacklightCompensation { get; set; }
        public DayNight DayNight { get; set; }
        public WideDynamicRange WideDynamicRange { get; set; }
        public WhiteBalance WhiteBalance { get; set; }
        public ImageStabilization ImageStabilization { get; set; }
        public ToneCompensation ToneCompensation { get; set; }
        public Defogging Defogging { get; set; }
        public NoiseReduction NoiseReduction { get; set; }
    }
}
