using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines data about the service version.
    /// </summary>
    [DataContract]
    public class ServiceVersionData
    {
        /// <summary>
        /// Gets or sets the preferred version of the service to use if the wsdl allows
        /// </summary>
        /// <value>
        /// The preferred service version.
        /// </value>
        [DataMember]
        public ServiceVersion PreferredServiceVersion { get; set; }
    }
}
