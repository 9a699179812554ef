using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// Holds settings for performing recording search
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchRequest
    {
        /// <summary>
        /// Marked RequestIgnore, so it is not taken from the request body and has to be filled in
        /// separately.
        /// </summary>
        [RequestIgnore]
        [DataMember]
        public Guid SourceId { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Minimum period of time to consider extracting a new recording section.
        /// If there is no gap between the recordings for this period of time, the recordings are considered one section.
        /// </summary>
        [DataMember]
        public TimeSpan MinGapPeriod { get; set; }

        /// <summary>
        /// Limits how long the search may run.
        /// </summary>
        [DataMember]
        public TimeSpan Timeout { get; set; }
    }
}
