/*
 * Carries the parameters of an episode search over one source's recordings between StartTime and
 * EndTime. A region of interest, a sensitivity, a search window size and a timeout tune the
 * search, and SourceId is marked RequestIgnore.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class EpisodeSerachRequest
    {
        [DataMember]
        [RequestIgnore]
        public Guid SourceId { get; set; }
        
        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public byte[] RegionOfInterest { get; set; }

        [DataMember]
        public int Sensitivity { get; set; }

        [DataMember]
        public TimeSpan SearchWindowSize { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }
    }
}
