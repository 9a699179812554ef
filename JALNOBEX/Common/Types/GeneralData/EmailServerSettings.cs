using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.GeneralData
{
    /// <summary>
    /// Holds email server settings.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/EmailServerSettings")]
    public class EmailServerSettings
    {
        /// <summary>
        /// Gets or sets the IP or host name.
        /// </summary>
        /// <value>
        /// The IP or host name.
        /// </value>
        [HelpInfo("The email server's IP or host name.")]
        [DataMember]
        public string Host { get; set; }

        /// <summary>
        /// The email server's port to use.
        /// </summary>
        [HelpInfo("The email server's port.")]
        [DataMember]
        public int? Port { get; set; }

        /// <summary>
        /// Determines whether the connection to the email server should use SSL.
        /// </summary>
        [HelpInfo("Determines whether the connection to the email server should use SSL.")]
        [DataMember]
        public bool Secured { get; set; }

        /// <summary>
        /// A credential to use when sending emails.
        /// </summary>
        [HelpInfo("A user's credential to send emails on behalf.")]
        [DataMember]
        public Credentials Credentials { get; set; }

        /// <summary>
        /// An address to use when sending emails that has no sender defined.
        /// </summary>
        [HelpInfo("Email message sent without a sender will use this address.")]
        [DataMember]
        public string DefaultSenderAddress { get; set; }
    }
}
