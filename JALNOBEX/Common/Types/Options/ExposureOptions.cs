/*
 * Exposure limits: nullable mode and priority bit sets, where null means unset and a mode of AUTO
 * | MANUAL is 6, plus minimum, maximum and plain FloatRanges for exposure time, gain and iris.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class ExposureOptions
    {
        public ExposureMode? Modes { get; set; }
        public ExposurePriority? Priorities { get; set; }
        public FloatRange MinExposureTime { get; set; }
        public FloatRange MaxExposureTime { get; set; }
        public FloatRange MinGain { get; set; }
        public FloatRange MaxGain { get; set; }
        public FloatRange MinIris { get; set; }
        public FloatRange MaxIris { get; set; }
        public FloatRange ExposureTime { get; set; }
        public FloatRange Gain { get; set; }
        public FloatRange Iris { get; set; }
    }
}
