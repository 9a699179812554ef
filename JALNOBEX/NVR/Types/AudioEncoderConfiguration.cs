using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Multicast port and TTL are nullable, so null means not set, unlike zero.
    /// </summary>
    public class AudioEncoderConfiguration : ICommonType
    {

        /// <summary>
        /// Configuration id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Id of the media source.
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Configuration name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Configuration token.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Encoding.
        /// </summary>
        public AudioEncodingType AudioEncoding { get; set; }

        /// <summary>
        /// Bitrate.
        /// </summary>
        public int BitRate { get; set; }

        /// <summary>
        ///  Sampling rate.
        /// </summary>
        public int SampleRate { get; set; }

        /// <summary>
        /// Multicast port number.
        /// </summary>
        public int? MulticastPort { get; set; }

        /// <summary>
        /// Multicast address of the configuration.
        /// </summary>
        public string MulticastAddress { get; set; }

        /// <summary>
        /// Autostart.
        /// </summary>
        public bool AutoStart { get; set; }

        /// <summary>
        /// TTL.
        /// </summary>
        public int? TTL { get; set; }

    }
}
