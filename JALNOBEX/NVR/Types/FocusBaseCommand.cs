using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// A move focus command.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public abstract class FocusBaseCommand
    {
        /// <summary>
        /// Specifies focus speed.
        /// </summary>
        [DataMember]
        public Vector1D Speed { get; set; }
        /// <summary>
        /// Priority of the requested command.
        /// </summary> 
        [DataMember]
        public Priority Priority { get; set; }
        /// <summary>
        /// Duration of move.<see cref="TimeSpan"/> 
        /// </summary>
        [DataMember]
        public TimeSpan TimeOut { get; set; }
    }
}
