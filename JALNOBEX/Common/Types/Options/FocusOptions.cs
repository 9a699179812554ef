/*
 * Focus limits: nullable AutoFocusMode bits plus FloatRanges for the default speed and the near
 * and far limits.
 */
namespace JALNOBEX.Common.Types.Options
{
    using Newtonsoft.Json;
    using JALNOBEX.WebApi.Converters;


    [JsonConverter(typeof(WebApiConverter))]
    public class FocusOptions
    {
        public AutoFocusMode? AutoFocusModes { get; set; }
        public FloatRange DefaultSpeed { get; set; }
        public FloatRange NearLimit { get; set; }
        public FloatRange FarLimit { get; set; }
    }
}
