using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>Indicates whether Continuous PTZ movements are supported in the requested position space.</summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public struct PtzContinuesMoveOptions
    {
        /// <summary>
        /// Pan limit range.
        /// </summary>
        [DataMember]
        public Range<float> PanLimit { get; set; }
        /// <summary>
        /// Tilt limit range.
        /// </summary>
        [DataMember]
        public Range<float> TiltLimit { get; set; }
        /// <summary>
        /// Zoom limit range.
        /// </summary>
        [DataMember]
        public Range<float> ZoomLimit { get; set; }
    }
}
