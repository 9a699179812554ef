using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// Search token serves as unique identifier for ongoing searches
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchToken
    {
        /// <summary>
        /// unique search token
        /// </summary>
        [DataMember]
        public string SearchToken { get; set; }
    }
}
