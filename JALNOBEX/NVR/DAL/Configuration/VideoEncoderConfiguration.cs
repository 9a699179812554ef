/*
 * Row for one video encoder configuration of a device: encoding, resolution, rate and quality
 * settings plus multicast options, shared by the profiles listed in Profile.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class VideoEncoderConfiguration
    {
        /// <summary>
        /// Profile starts empty so profiles can reference a new configuration before it is saved.
        /// </summary>
        public VideoEncoderConfiguration()
        {
            this.Profile = new HashSet<Profile>();
        }
    
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public string Name { get; set; }
        public Nullable<long> BoostType { get; set; }
        public long VideoEncoding { get; set; }
        public long Resolution_Y { get; set; }
        public long Resolution_X { get; set; }
        public long Bitrate { get; set; }
        public double FPS { get; set; }
        public long GopSize { get; set; }
        public long CompressionProfile { get; set; }
        public double Quality { get; set; }
        public bool SyncState { get; set; }
        public string MulticastAddress { get; set; }
        /// <summary>
        /// MulticastPort and TTL are nullable, so an empty column means no value, while
        /// MulticastAddress is a plain string.
        /// </summary>
        public Nullable<long> MulticastPort { get; set; }
        public bool AutoStart { get; set; }
        public Nullable<long> TTL { get; set; }
        public bool ConstantBitRate { get; set; }
    
        public virtual Device Device { get; set; }
        public virtual ICollection<Profile> Profile { get; set; }
    }
}
