/*
 * Carries an HTTP port and an HTTPS port as a data contract, serialized to JSON by
 * WebApiConverter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RelayData")]
    [JsonConverter(typeof(WebApiConverter))]
    public class RelayData
    {
        [DataMember]
        public int HttpPort { get; set; }

        [DataMember]
        public int HttpsPort { get; set; }
    }
}
