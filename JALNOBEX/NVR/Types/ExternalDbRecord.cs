/*
 * Describes when an NVR's external database was last updated and, optionally, its version;
 * ExternalDbRecords is simply a list of these records.
 */
using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Events;

namespace JALNOBEX.NVR.Types
{
    public class ExternalDbRecords : System.Collections.Generic.List<ExternalDbRecord> { }

    /// <summary>
    /// The namespace is empty, so the serialized XML elements carry no namespace.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ExternalDbRecord
    {
        public ExternalDbRecord()
        {
        }

        public ExternalDbRecord(DateTime lastUpdateTime, Guid nvrId)
        {
            this.LastUpdateTime = lastUpdateTime;
            this.NvrId = nvrId;
        }

        public ExternalDbRecord(DateTime lastUpdateTime, Guid nvrId, Version dbVersion)
        {
            this.LastUpdateTime = lastUpdateTime;
            this.NvrId = nvrId;
            this.DBVersion = dbVersion;
        }


        /// <summary>
        /// The private setters are still filled by DataContractSerializer when reading; otherwise
        /// only the constructors set them.
        /// </summary>
        [DataMember]
        public DateTime LastUpdateTime { get; private set; }
        [DataMember]
        public Guid NvrId { get; private set; }
        [DataMember]
        public Version DBVersion { get; set; }
    }
}
