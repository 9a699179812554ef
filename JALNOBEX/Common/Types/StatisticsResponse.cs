using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding all statistics data.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2017/01/" + nameof(StatisticsResponse))]
    [JsonConverter(typeof(WebApiConverter))]
    public class StatisticsResponse
    {
        /// <summary>
        /// Uptimes, per rec node in UTC format.
        /// </summary>
        [DataMember] public DateTime[] UpTimeUtc { get; set; }

        /// <summary>
        /// Time when this sample was created.
        /// </summary>
        [DataMember] public DateTime SampleTime { get; set; }

        /// <summary>
        /// Incoming bitrate, per src id.
        /// </summary>
        [DataMember] public SourceStatisticsData[] IncomingBitrate { get; set; }


        /// <summary>
        /// Recording bitrate, per src id.
        /// </summary>
        [DataMember] public SourceStatisticsData[] RecordingBitrate { get; set; }


        /// <summary>
        /// Motion percentage detected noted, per src id.
        /// </summary>
        [DataMember] public SourceStatisticsData[] MotionPercentage { get; set; }


        /// <summary>
        /// Total outgoing bitrate.
        /// </summary>
        [DataMember] public StatisticsBaseData OutgoingBitrate { get; set; }


        /// <summary>
        /// Recording info, length and oldest/newest.
        /// </summary>
        [DataMember] public KeyValuePair<Guid, StatisticsRecordingInfo>[] RecordingInfo { get; set; }


        /// <summary>
        /// Recording drive and space info.
        /// </summary>
        [DataMember] public RecordingStorageData RecordingStorage { get; set; }
    }
}
