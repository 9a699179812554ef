using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding basic system information about a Remote Access Service.
    /// </summary>
    [JsonConverter(typeof(WebApi.Converters.WebApiConverter))]
    [DataContract]
    public class RasAgentSystemInfo : SystemInfo
    {
        /// <summary>
        /// VMS version.
        /// </summary>
        [HelpInfo("VMS version.")]
        [DataMember]
        public Version VmsVersion { get; set; }

        /// <summary>
        /// Application Server's system unique ID.
        /// </summary>
        [HelpInfo("Application Server's system unique ID.")]
        [DataMember]
        public Guid AppServerSystemUniqueId { get; set; }
    }
}
