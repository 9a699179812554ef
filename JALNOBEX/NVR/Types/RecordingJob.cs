using System;
using JALNOBEX.Common;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A recording job.
    /// </summary>
    public class RecordingJob
    {
        /// <summary>
        /// Id of recording job.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Name of recording job.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Id of device.
        /// </summary>
        public Guid DeviceId { get; set; }
        /// <summary>
        /// Source of stream.
        /// </summary>
        public SourceType SourceType { get; set; }
        /// <summary>
        /// Id of source.
        /// </summary>
        public Guid SourceId { get; set; }
        /// <summary>
        /// Optional user identifier.
        /// </summary>
        public string UserIdentifier { get; set; }
        /// <summary>
        /// Storage full location of the job recording.
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Additional description.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Is enabled.
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Recording retention.
        /// </summary>
        public TimeSpan MaxRetention { get; set; }
    }
}
