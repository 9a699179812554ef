using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines members of object containing servers used in configuration of RNVR.
    /// </summary>
    [DataContract]
    public class RnvrCluster
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the nvrs.
        /// </summary>
        /// <value>
        /// The nvrs.
        /// </value>
        [DataMember]
        public IEnumerable<ClustersServer> NVRs { get; set; }

        /// <summary>
        /// Gets or sets the rnvrs.
        /// </summary>
        /// <value>
        /// The rnvrs.
        /// </value>
        [DataMember]
        public IEnumerable<ClustersServer> RNVRs { get; set; }
    }

    /// <summary>
    /// Defines members of object describing server (aka NVR).
    /// </summary>
    [DataContract]
    public class ClustersServer
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the end point.
        /// </summary>
        /// <value>
        /// The end point.
        /// </value>
        [DataMember]
        public EndPoint EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [DataMember]
        public string Password { get; set; }
    }
}
