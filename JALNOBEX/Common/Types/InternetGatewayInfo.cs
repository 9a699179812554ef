using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about the Internet gateway.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/InternetGatewayInfo")]
    [JsonConverter(typeof(WebApiConverter))]
    public class InternetGatewayInfo
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [DataMember]
        public Version SystemVersion { get; set; }

        /// <summary>
        /// Gets the type of the system.
        /// </summary>
        /// <value>
        /// The type of the system.
        /// </value>
        [DataMember]
        [EnumSpecificValues(typeof(ServerType), ServerType.ApplicationServer, ServerType.InternetGateway)]
        public ServerType SystemType => ServerType.InternetGateway;

        /// <summary>
        /// Gets or sets the streaming info.
        /// </summary>
        /// <value>
        /// The streaming info.
        /// </value>
        [DataMember]
        public StreamingInfo StreamingInfo { get; set; }
    }

    /// <summary>
    /// Contains data about streaming ports
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class StreamingInfo
    {
        /// <summary>
        /// Gets or sets the RTSP port.
        /// </summary>
        /// <value>
        /// The RTSP port.
        /// </value>
        public int RtspPort { get; set; }

        /// <summary>
        /// Gets or sets the HTTP port.
        /// </summary>
        /// <value>
        /// The HTTP port.
        /// </value>
        public int HttpPort { get; set; }

        /// <summary>
        /// Gets or sets the HTTPS port.
        /// </summary>
        /// <value>
        /// The HTTPS port.
        /// </value>
        public int HttpsPort { get; set; }
    }
}
