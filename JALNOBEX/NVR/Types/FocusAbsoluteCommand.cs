using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A move focus absolute command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class FocusAbsoluteCommand : FocusBaseCommand
    {
        /// <summary>
        /// Specifies the absolute position.
        /// </summary>
        [DataMember]
        public Vector1D Position { get; set; }
    }
}
