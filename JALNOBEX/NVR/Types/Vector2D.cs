using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A position vector
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class Vector2D
    {
        /// <summary>
        /// Horizontal axis
        /// </summary>
        [DataMember]
        public float X { get; set; }

        /// <summary>
        /// Vertical axis
        /// </summary>
        [DataMember]
        public float Y { get; set; } 
    }
}
