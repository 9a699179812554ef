using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// Holds search information
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class ThumbnailSearchRequest
    {
        /// <summary>
        /// This and the other RequestIgnore members are not taken from the request body and are
        /// filled in separately.
        /// </summary>
        [RequestIgnore]
        [DataMember]
        public Guid SourceId { get; set; }

        /// <summary>
        /// If this field is not defined search all recordings 
        /// </summary>
        [RequestIgnore]
        [DataMember]
        public string RecordingId { get; set; }

        /// <summary>
        /// If this field is not defined search all recordings
        /// </summary>
        [RequestIgnore]
        [DataMember]
        public long TrackId { get; set; }

        /// <summary>
        /// Search window start time
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Search window end time
        /// </summary>
        [DataMember]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Number of thumbnails to return
        /// </summary>
        [DataMember]
        public int ImageCount { get; set; }

        /// <summary>
        /// Timeout
        /// </summary>
        [DataMember]
        public TimeSpan Timeout { get; set; }
        
        /// <summary>
        /// If true ignore all parameters and return the last recorded image
        /// </summary>
        [RequestIgnore]
        [DataMember]
        public bool GetLastImage { get; set; }
    }
}
