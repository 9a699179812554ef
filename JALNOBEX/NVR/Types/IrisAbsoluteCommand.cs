using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A move iris absolute command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class IrisAbsoluteCommand : IrisBaseCommand
    {
        /// <summary>
        /// Specifies the absolute position.
        /// </summary>
        [DataMember]
        public Vector1D Position { get; set; }
    }
}
