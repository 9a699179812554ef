/*
 * Relative move options for each axis: pan, tilt, zoom, focus and iris.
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
    public class PtzRelativeOption
    {
        /// <summary>
        /// Each axis carries a HelpInfo attribute with an empty string.
        /// </summary>
        [HelpInfo("")]
        public BaseRelativeOption Pan{ get; set;}
        [HelpInfo("")]
        public BaseRelativeOption Tilt{ get; set;}
        [HelpInfo("")]
        public BaseRelativeOption Zoom{ get; set;}
        [HelpInfo("")]
        public BaseRelativeOption Focus{ get; set;}
        [HelpInfo("")]
        public BaseRelativeOption Iris{ get; set;}

    }
}
