/*
 * Groups the network options into one data contract: a flag preferring IPv6 and the transport
 * settings of the web API server.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.GeneralData
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/NetworkSettings")]
    public class NetworkSettings
    {
        [DataMember]
        public bool PreferIpv6 { get; set; }
        [DataMember]
        public WebApiServerSettings WebApiServerSettings { get; set; }

    }
}
