/*
 * Focus settings: an autofocus mode with an optional default speed and optional near and far
 * limits, serialized through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class FocusConfiguration
    {
        public AutoFocusMode AutoFocusMode { get; set; }
        public float? DefaultSpeed { get; set; }
        public float? NearLimit { get; set; }
        public float? FarLimit { get; set; }
    }
}
