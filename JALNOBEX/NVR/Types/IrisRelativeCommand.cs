using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A move iris relative command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class IrisRelativeCommand : IrisBaseCommand
    {
        /// <summary>
        /// Specifies the distance to move
        /// </summary>
        [DataMember]
        public Vector1D Distance { get; set; }
    }
}
