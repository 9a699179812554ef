using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace

namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;

    /// <summary>
    /// Priority of an PTZ command whom has a timeout.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class TimeoutPriority : Priority
    {
        /// <summary>
        /// <see cref="TimeoutPriority"/> timeout.
        /// </summary>
        [DataMember]
        public TimeSpan TimeOut { get; set; }
    }
}
