using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A move focus relative command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class FocusRelativeCommand : FocusBaseCommand
    {
        /// <summary>
        /// Specifies the distance to move.
        /// </summary>
        [DataMember]
        public Vector1D Distance { get; set; }
    }
}
