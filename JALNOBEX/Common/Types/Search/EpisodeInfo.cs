/*
 * Describes one found motion episode as a URI plus the start and end times that bound it.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// Holds information about found episodes of motion
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class EpisodeInfo
    {
        [DataMember]
        public IGCompatibleUri Uri { get; set; }

        /// <summary>
        /// Start of the episode; EndTime below closes the same span.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }
    }
}
