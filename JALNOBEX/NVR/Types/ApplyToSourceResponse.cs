using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.NVR.Types
{
    [DataContract]
    public class ApplyToSourceResponse
    {
        /// <summary>
        /// Identifies which target source the Errors list belongs to.
        /// </summary>
        [DataMember]
        public Guid SourceId { get; set; }
        /// <summary>
        /// Errors that we accrued while applying configurations
        /// </summary>
        [DataMember]
        public ErrorCodes[] Errors { get; set; }
    }
}
