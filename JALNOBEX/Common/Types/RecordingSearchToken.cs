/*
 * Wraps a single search-token string in its own data contract.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchToken
    {
        [DataMember]
        public string SearchToken { get; set; }
    }
}
