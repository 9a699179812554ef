/*
 * Absolute move options for each axis: pan, tilt, zoom, focus and iris.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// JSON goes through WebApiConverter rather than Newtonsoft's default handling.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class PtzAbsoluteOption
    {
        /// <summary>
        /// Each axis carries a HelpInfo attribute with an empty string.
        /// </summary>
        [HelpInfo("")]
        public BaseAbsoluteOption Pan{ get; set;}
        [HelpInfo("")]
        public BaseAbsoluteOption Tilt{ get; set;}
        [HelpInfo("")]
        public BaseAbsoluteOption Zoom{ get; set;}
        [HelpInfo("")]
        public BaseAbsoluteOption Focus{ get; set;}
        [HelpInfo("")]
        public BaseAbsoluteOption Iris{ get; set;}

    }
}
