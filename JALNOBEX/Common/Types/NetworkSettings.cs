using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types.Versioning;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about server's network settings.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/NetworkSettings")]
    [Version_2]
    [JsonConverter(typeof(WebApiConverter))]
    public class NetworkSettings
    {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        [Version_2]
        [DataMember]
        [HelpInfo("Transport mode.")]
        public TransportMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the HTTP.
        /// </summary>
        /// <value>
        /// The HTTP.
        /// </value>
        [DataMember]
        [HelpInfo("Http settings.")]
        public Http Http { get; set; }

        /// <summary>
        /// Gets or sets the HTTPS.
        /// </summary>
        /// <value>
        /// The HTTPS.
        /// </value>
        [DataMember]
        [HelpInfo("Https settings.")]
        public Https Https { get; set; }

        /// <summary>
        /// Gets or sets the streaming.
        /// </summary>
        /// <value>
        /// The streaming.
        /// </value>
        [DataMember]
        [Version_2]
        [HelpInfo("Streaming settings.")]
        public Streaming Streaming { get; set; }
    }
}
