/*
 * Visual setting limits as FloatRanges for brightness, color saturation, contrast and sharpness;
 * any of them may be null.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class VisualSettingsOptions
    {
        public FloatRange Brightness { get; set; }
        public FloatRange ColorSaturation { get; set; }
        public FloatRange Contrast { get; set; }
        public FloatRange Sharpness { get; set; }
    }
}
