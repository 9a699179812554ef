/*
 * Pairs a thumbnail's URI with a time, forming one entry of a thumbnail search result.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class ThumbnailInfo
    {
        [DataMember]
        public string Uri { get; set; }
        [DataMember]
        public DateTime Time { get; set; }
    }
}
