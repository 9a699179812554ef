using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding statistics data about a source.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2017/01/" + nameof(SourceStatisticsData))]
    [JsonConverter(typeof(WebApiConverter))]
    public class SourceStatisticsData
    {
        /// <summary>
        /// Id of source.
        /// </summary>
        [DataMember] public Guid Id { get; set; }

        /// <summary>
        /// Type of source/device: some templates may only support on or the other.
        /// </summary>
        [DataMember] public SourceType SourceType { get; set; }

        /// <summary>
        /// Data about statistics.
        /// </summary>
        [DataMember] public StatisticsBaseData Data { get; set; }


        /// <summary>
        /// Parameterless constructor kept so serializers can create an empty instance before
        /// filling its members.
        /// </summary>
        public SourceStatisticsData()
        {
        }

        /// <summary>
        /// Data may be null; nothing here checks it, so consumers of the statistics must handle a
        /// missing payload.
        /// </summary>
        public SourceStatisticsData(Guid id, SourceType sourceType, StatisticsBaseData data)
        {
            Data = data;
            Id = id;
            SourceType = sourceType;
        }
    }
}
