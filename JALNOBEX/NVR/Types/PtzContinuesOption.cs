/*
 * Continuous move options for each axis: pan, tilt, zoom, focus and iris.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// JSON goes through WebApiConverter rather than the default handling.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class PtzContinuesOption
    {
        public BaseContinuesOption Pan{ get; set;}
        public BaseContinuesOption Tilt{ get; set;}
        public BaseContinuesOption Zoom{ get; set;}
        public BaseContinuesOption Focus{ get; set;}
        public BaseContinuesOption Iris{ get; set;}
        
    }
}
