using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines IP + subnetbits struct.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class IP
    {
        /// <summary>
        /// IP address.
        /// </summary>
        private string address;

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>
        /// The IP address.
        /// </value>
        [DataMember]
        [HelpInfo("IP address.")]
        public string IPAddress
        {
            // Holds the address as stored by the setter, with any IPv6 scope id already removed.
            get
            {
                return this.address;
            }

            set
            {
                // Extension calls on value, so assigning null depends on how those extensions
                // handle it.
                if (value.GetIpVersion() == IPVersion.IPv6)
                {
                    // IPv6 scope ids are stripped so the same address compares and is stored alike
                    // on every machine.
                    this.address = value.RemoveIpv6ScopeId();
                }
                else
                {
                    this.address = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the subnet bits.
        /// </summary>
        /// <value>
        /// The subnet bits.
        /// </value>
        [DataMember]
        [HelpInfo("Subnet bits.")]
        public int SubnetBits { get; set; }
    }
}
