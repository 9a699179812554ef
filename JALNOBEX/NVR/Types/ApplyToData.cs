using System;
using JALNOBEX.Common;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// SourceData carries the id of the source to copy from as a string, while SourceId names the
    /// target as a Guid.
    /// </summary>
    public class ApplyToData
    {
        /// <summary>
        /// The source id whose configuration will be used.
        /// </summary>
        public string SourceData { get; set; }
        /// <summary>
        /// The source id whose configuration will be updated.
        /// </summary>
        public Guid SourceId { get; set; }
        /// <summary>
        /// Type fo the source.
        /// </summary>
        public SourceType Type { get; set; }
    }
}
