using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding basic system information.
    /// </summary>
    [JsonConverter(typeof(WebApi.Converters.WebApiConverter))]
    [DataContract]
    public class SystemInfo
    {
        /// <summary>
        /// System's name.
        /// </summary>
        [HelpInfo("System's name.")]
        [DataMember] public string Name { get; set; }

        /// <summary>
        /// System unique ID.
        /// </summary>
        [HelpInfo("System unique ID.")]
        [DataMember] public Guid SystemUniqueId { get; set; }

        /// <summary>
        /// System's version.
        /// </summary>
        [HelpInfo("System's version.")]
        [DataMember] public Version SystemVersion { get; set; }

        /// <summary>
        /// System's type.
        /// </summary>
        [HelpInfo("System's type.")]
        [DataMember] public ServerType SystemType { get; set; }

        /// <summary>
        /// System's current time.
        /// </summary>
        [HelpInfo("System's current time.")]
        [DataMember] public SystemTimeInfo SystemTime { get; set; }
    }
}
