/*
 * Streaming settings holding the RTSP configuration. The type is marked with the Version_2
 * attribute and published under its own data-contract namespace with Web API help text.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Versioning;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/" + nameof(Streaming))]
    [Version_2]
    [JsonConverter(typeof(WebApi.Converters.WebApiConverter))]
    public class Streaming
    {
        [HelpInfo("Rtsp settings.")]
        [DataMember]
        public Rtsp Rtsp { get; set; }
    }
}
