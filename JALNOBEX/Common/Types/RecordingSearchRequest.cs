/*
 * Carries a recording search over one source between StartTime and EndTime. MinGapPeriod and
 * Timeout tune the search, and SourceId is marked RequestIgnore.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchRequest
    {
        [DataMember]
        [RequestIgnore]
        public Guid SourceId { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public TimeSpan MinGapPeriod { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }
    }
}
