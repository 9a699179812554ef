/*
 * Carries the single token a client sends to the server, serialized through data-contract
 * attributes and WebApiConverter for JSON.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ConnectData")]
    [JsonConverter(typeof(WebApiConverter))]
    public class ConnectData
    {
        [DataMember]
        [HelpInfo("Token needed by the remote redundant agent to connect to the Application Server.")]
        public string Token { get; set; }
    }
}
