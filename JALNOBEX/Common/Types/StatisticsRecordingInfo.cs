using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding statistics data about a source.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2017/01/" + nameof(StatisticsRecordingInfo))]
    [JsonConverter(typeof(WebApiConverter))]
    public class StatisticsRecordingInfo
    {
        /// <summary>
        /// Source id of statistics.
        /// </summary>
        [DataMember] public Guid SourceId { get; set; }

        /// <summary>
        /// Is source recording?
        /// </summary>
        [DataMember] public bool Enabled { get; set; }

        /// <summary>
        /// Recording modes.
        /// </summary>
        [DataMember] public RecordingMode[] Mode { get; set; }

        /// <summary>
        /// Retention time used for restricting the recording to a number of
        /// days. Zero = disabled.
        /// </summary>
        [DataMember] public TimeSpan Retention { get; set; }

        /// <summary>
        /// Oldest recording time.
        /// </summary>
        [DataMember] public DateTime? OldestRecordingTime { get; set; }

        /// <summary>
        /// Newest recording time.
        /// </summary>
        [DataMember] public DateTime? NewestRecordingTime { get; set; }
    }
}
