/*
 * Encoder settings for one video stream, identified by Id, DeviceId and Token. ToString writes the
 * encoding-related values for logging and Set copies those same values from another configuration,
 * so the identity, multicast, AutoStart and TTL properties are left out of both.
 */
using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class VideoEncoderConfiguration : ICommonType
    {
        public Guid Id { get; set; }
        
        public Guid DeviceId { get; set; }

        public string Name { get; set; }
        
        public string Token { get; set; }

        public VideoEncodingType VideoEncoding { get; set; }

        public VideoResolution VideoResolution { get; set; }

        public int Bitrate { get; set; }

        public float FPS { get; set; }

        public int GopSize { get; set; }

        public float Quality { get; set; }

        public int CompressionProfile { get; set; }

        public int? MulticastPort { get; set; }

        public string MulticastAddress { get; set; }

        public bool AutoStart { get; set; }

        /// <summary>
        /// Profiles should not really have this but since we are using it in RTSP and we didn't
        /// separate VideoEncoderConfig into 2 classes (media/videoConfig)
        /// we add it here.
        /// </summary>
        public int? TTL { get; set; } = null;

        /// <summary>
        /// JPEG profile only
        /// </summary>
        public bool ConstantBitRate { get; set; } = false;

        /// <summary>
        /// Output omits Token, multicast address and port, AutoStart and TTL.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format("Id: {0} DeviceId: {1} Name: {2} VideoEncoding: {3} VideoResolution: {4}", this.Id,
                    this.DeviceId, this.Name, this.VideoEncoding, this.VideoResolution)
                + string.Format(" Bitrate: {0} FPS: {1} GopSize: {2} Quality: {3} CompressionProfile: {4} ConstantBitRate: {5}",
                    this.Bitrate, this.FPS, this.GopSize, this.Quality, this.CompressionProfile, this.ConstantBitRate);
        }

        /// <summary>
        /// Copies only encoding parameters; Id, DeviceId, Name, Token, multicast settings,
        /// AutoStart and TTL keep their current values, and a null argument throws a
        /// NullReferenceException.
        /// </summary>
        public void Set(VideoEncoderConfiguration other)
        {
            this.VideoEncoding = other.VideoEncoding;
            this.VideoResolution = other.VideoResolution;
            this.Bitrate = other.Bitrate;
            this.FPS = other.FPS;
            this.GopSize = other.GopSize;
            this.Quality = other.Quality;
            this.CompressionProfile = other.CompressionProfile;
            this.ConstantBitRate = other.ConstantBitRate;
        }
    }
}
