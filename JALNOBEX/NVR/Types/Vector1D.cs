/*
 * One-axis value, such as a zoom position or speed.
 */
using System.Runtime.Serialization;

using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class Vector1D
    {
        [DataMember]
        public float X { get; set; }
    }
}
