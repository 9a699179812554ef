/*
 * Pairs a provider id and name with its eCapabilities value for the web API. JSON goes through
 * WebApiConverter, while the data contract uses its own XML namespace; Capabilities carries no
 * HelpInfo text, unlike the other two members.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof (WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ModelCapability")]
    public class ModelCapability
    {
        /// <summary>
        /// Provider id.
        /// </summary>
        [DataMember, HelpInfo("Provider id.")]
        public Guid Id { get; set; }

        /// <summary>
        /// Provider name.
        /// </summary>
        [DataMember, HelpInfo("Provider name.")]
        public String Name { get; set; }

        /// <summary>
        /// Provider capabilities.
        /// </summary>
        [DataMember]
        public eCapabilities Capabilities { get; set; }
    }

}
