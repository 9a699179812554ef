/*
 * Pan/tilt and zoom values for a PTZ move or speed; either part may be left null when unused.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.NVR.Types;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class PTZVector
    {
        [DataMember]
        public Vector2D PanTilt { get; set; } // Optional
        [DataMember]
        public Vector1D Zoom { get; set; } // Optional
    }
}
