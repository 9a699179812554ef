/*
 * Exposure settings: a required mode plus optional exposure time, gain and iris values, each with
 * a min and max bound. It also holds an optional priority and a float-rectangle window. The
 * nullable fields separate an unset value from zero.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class Exposure
    {
        public ExposureMode Mode { get; set; }
        public float? MinExposureTime { get; set; }
        public float? MaxExposureTime { get; set; }
        public float? ExposureTime { get; set; }
        public ExposurePriority? Priority { get; set; }
        public FloatRectangle Window { get; set; }
        public float? Gain { get; set; }
        public float? MinGain { get; set; }
        public float? MaxGain { get; set; }
        public float? Iris { get; set; }
        public float? MinIris { get; set; }
        public float? MaxIris { get; set; }
    }
}
