using System;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines manual server discovery contract.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/ManualServerCreation")]
    public class ManualServerCreation
    {
        /// <summary>
        /// Gets or sets the end point.
        /// </summary>
        /// <value>
        /// The end point.
        /// </value>
        [DataMember]
        public EndPoint EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the provider id.
        /// </summary>
        /// <value>
        /// The provider id.
        /// </value>
        [DataMember]
        public Guid ProviderId { get; set; }

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <value>
        /// The credentials.
        /// </value>
        [DataMember]
        public Credentials Credentials { get; set; }
    }
}
