/*
 * Carries a thumbnail search over one source between StartTime and EndTime, asking for ImageCount
 * images within Timeout. SourceId is marked RequestIgnore.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class ThumbnailSearchRequest
    {
        [DataMember]
        [RequestIgnore]
        public Guid SourceId { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public int ImageCount { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }
    }
}
