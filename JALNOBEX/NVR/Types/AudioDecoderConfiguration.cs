using System;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Holds identity data only; no decoder parameters are carried here.
    /// </summary>
    public class AudioDecoderConfiguration
    {
        /// <summary>
        /// Configuration id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Id of the audio source.
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Configuration token.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Configuration name.
        /// </summary>
        public string Name { get; set; }
    }
}
