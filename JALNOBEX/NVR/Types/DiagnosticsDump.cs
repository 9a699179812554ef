/*
 * Groups the sections of a diagnostics dump as untyped objects, so each section can hold any
 * shape; JSON serialization goes through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class DiagnosticsDump
    {
        public object System { get; set; }
        public object Recordings { get; set; }
        public object Volumes { get; set; }
        public object Devices { get; set; }
        public object IncominStreams { get; set; }
        public object OutgiongStreams { get; set; }
        public object Statistics { get; set; }
    }
}
