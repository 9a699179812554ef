/*
 * EpisodeSearchRequest carries the source, time window, region bytes, sensitivity, window size and
 * timeout for an episode search. EpisodeSearchResult returns a token, error code, progress and the
 * found EpisodeInfo items, with SearchState inherited from SearchResult. It does not override
 * ResultCount, so the base version returns 0 for it.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class EpisodeSearchRequest
    {
        /// <summary>
        /// Marked RequestIgnore, unlike the other members of the request.
        /// </summary>
        [RequestIgnore]
        [DataMember]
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

    [JsonConverter(typeof(WebApiConverter))]
    public class EpisodeSearchResult : SearchResult
    {
        [DataMember]
        public string SearchToken { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Search progress, held in a short.
        /// </summary>
        [DataMember]
        public short CompletionPercent { get; set; }

        /// <summary>
        /// Found episodes.
        /// </summary>
        [DataMember]
        public EpisodeInfo[] Episodes { get; set; }
    }
}
