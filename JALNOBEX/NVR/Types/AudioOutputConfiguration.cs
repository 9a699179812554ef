using System;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Level is a plain int with no range check in this type.
    /// </summary>
    public class AudioOutputConfiguration
    {
        /// <summary>
        /// Configuration id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Output id.
        /// </summary>
        public Guid OutputId { get; set; }
        /// <summary>
        /// Kept alongside the Guid OutputId as a separate string; nothing here keeps the two in
        /// step.
        /// </summary>
        public string OutputUuid { get; set; }

        /// <summary>
        /// Configuration name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Configuration token.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Output token.
        /// </summary>
        public string OutputToken { get; set; }

        /// <summary>
        /// Device id.
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Sound level.
        /// </summary>
        public int Level { get; set; }
    }
}
