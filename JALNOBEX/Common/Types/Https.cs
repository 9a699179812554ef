using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// HTTPS port and certificate choice: a certificate is picked by its IssuedTo value, or a
    /// self-signed one is used.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class Https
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

        /// <summary>
        /// Gets or sets the issued to.
        /// </summary>
        /// <value>
        /// The issued to.
        /// </value>
        [DataMember]
        [WebApi.Attributes.HelpInfo("Use the certificate with the given IssuedTo value.")]
        public string CertificateIssuedTo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use self signed certificate.
        /// </summary>
        /// <value>
        /// <c>true</c> if use self-signed certificate; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        [WebApi.Attributes.HelpInfo("Determines whether to use the self-signed certificate.")]
        public bool UseSelfSignedCertificate { get; set; }
    }
}
