using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// SourceToken and SourceId both refer to the audio source, one by device token and one by
    /// recorder id.
    /// </summary>
    public class AudioSourceConfiguration : ICommonType
    {
        /// <summary>
        /// Configuration id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Id of the audio source.
        /// </summary>
        public Guid SourceId { get; set; }
        /// <summary>
        /// Configuration name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Configuration token.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Source token.
        /// </summary>
        public string SourceToken { get; set; }
        /// <summary>
        /// Device id.
        /// </summary>
        public Guid DeviceId { get; set; }
    }
}
