using System;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// ProtocolType records the streaming transport used for this source; Channels and SourceNum
    /// are not validated here.
    /// </summary>
    public class AudioSource : IMediaSource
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
        /// Audio source token.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Configuration source number.
        /// </summary>
        public int SourceNum { get; set; }

        /// <summary>
        /// Number of channels.
        /// </summary>
        public int Channels { get; set; }

        /// <summary>
        /// Is enabled.
        /// </summary>
        public bool IsEanbled { get; set; }

        /// <summary>
        /// Streaming Type.
        /// </summary>
        public CommunicationProtocol ProtocolType { get; set; }
    }
}
