/*
 * Result of a recording query: Found tells whether a recording matched, and the nested
 * RecordingInfo holds its start and end times.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// The result of a recording query
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingQueryResult
    {
        [DataMember]
        public bool Found { get; set; }

        [DataMember]
        public RecordingInfo Info { get; set; }

        /// <summary>
        /// Nested type; its properties carry no DataMember attributes.
        /// </summary>
        public class RecordingInfo
        {
            public DateTime StartTime { get; set; }

            public DateTime EndTime { get; set; }
        }
    }
}
