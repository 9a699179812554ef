using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// HTTP port setting for the server.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class Http
    {
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [DataMember]
        [WebApi.Attributes.HelpInfo("Port.")]
        public int Port { get; set; }
    }
}
