using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    using WebApi.Converters;
    /// <summary>
    /// A recording plan.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingPlan
    {
        /// <summary>
        /// Schedule id.
        /// </summary>
        [DataMember]
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Holds any of the known settings subtypes; the actual type travels with the data.
        /// </summary>
        [DataMember] public RecordingSettings Settings { get; set; }
 

        /// <summary>
        /// Events that trigger recording under this plan.
        /// </summary>
        [DataMember] public EventRecordingCondition[] EventRecordingConditions { get; set; }

        /// <summary>
        /// Recording plan order level.(0-255)
        /// </summary>
        [DataMember]
        public byte Order { get; set; }
    }
}
