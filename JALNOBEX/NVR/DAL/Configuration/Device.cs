/*
 * Entity Framework row class for one device, holding its connection settings as scalar columns and
 * each related configuration row as a navigation collection. New instances start with empty
 * collections, so related rows can be added before the device is saved.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Device
    {
        /// <summary>
        /// Every collection is created empty here, so code that adds sources, profiles or options
        /// to a new Device never meets a null collection; only the SystemInfo reference stays null
        /// until set.
        /// </summary>
        public Device()
        {
            this.AudioOutput = new HashSet<AudioOutput>();
            this.AudioOutputConfiguration = new HashSet<AudioOutputConfiguration>();
            this.AudioSource = new HashSet<AudioSource>();
            this.AudioSourceConfiguration = new HashSet<AudioSourceConfiguration>();
            this.DeviceOptions = new HashSet<DeviceOptions>();
            this.DigitalIO = new HashSet<DigitalIO>();
            this.PTZNode = new HashSet<PTZNode>();
            this.Recording = new HashSet<Recording>();
            this.SerialPort = new HashSet<SerialPort>();
            this.VideoSource = new HashSet<VideoSource>();
            this.VideoEncoderConfiguration = new HashSet<VideoEncoderConfiguration>();
            this.AudioDecoderConfiguration = new HashSet<AudioDecoderConfiguration>();
            this.AudioEncoderConfiguration = new HashSet<AudioEncoderConfiguration>();
            this.Profile = new HashSet<Profile>();
            this.VideoSourceConfiguration = new HashSet<VideoSourceConfiguration>();
        }

        /// <summary>
        /// Keys are strings here, and the child row classes refer to this one through their own
        /// DeviceId string.
        /// </summary>
        public string Id { get; set; }
        public string SystemId { get; set; }
        public string ProviderId { get; set; }
        public string VendorName { get; set; }
        public string ModelName { get; set; }
        public string Firmware { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// Port and the other numeric settings are long, not int, so callers cast them when passing
        /// them to APIs that take int.
        /// </summary>
        public long Port { get; set; }
        public bool IsHttps { get; set; }
        public string MacAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public long Status { get; set; }
        public long EventMode { get; set; }
        /// <summary>
        /// A null MaxProfiles means the column holds no value, which callers must handle apart from
        /// zero.
        /// </summary>
        public Nullable<long> MaxProfiles { get; set; }
        public string EventProviderId { get; set; }
        public string CreateData { get; set; }
        public bool Persistent { get; set; }
        public long Properties { get; set; }
        public long PreferredServiceVersion { get; set; }
        /// <summary>
        /// Navigation properties are virtual so Entity Framework can override them in proxies and
        /// load related rows lazily on first access.
        /// </summary>
        public virtual ICollection<AudioOutput> AudioOutput { get; set; }
        public virtual ICollection<AudioOutputConfiguration> AudioOutputConfiguration { get; set; }
        public virtual ICollection<AudioSource> AudioSource { get; set; }
        public virtual ICollection<AudioSourceConfiguration> AudioSourceConfiguration { get; set; }
        public virtual ICollection<DeviceOptions> DeviceOptions { get; set; }
        public virtual ICollection<DigitalIO> DigitalIO { get; set; }
        public virtual ICollection<PTZNode> PTZNode { get; set; }
        public virtual ICollection<Recording> Recording { get; set; }
        public virtual ICollection<SerialPort> SerialPort { get; set; }
        public virtual ICollection<VideoSource> VideoSource { get; set; }
        /// <summary>
        /// SystemInfo is the parent row reached through SystemId; unlike the collections, it is not
        /// created in the constructor.
        /// </summary>
        public virtual SystemInfo SystemInfo { get; set; }
        public virtual ICollection<VideoEncoderConfiguration> VideoEncoderConfiguration { get; set; }
        public virtual ICollection<AudioDecoderConfiguration> AudioDecoderConfiguration { get; set; }
        public virtual ICollection<AudioEncoderConfiguration> AudioEncoderConfiguration { get; set; }
        public virtual ICollection<Profile> Profile { get; set; }
        public virtual ICollection<VideoSourceConfiguration> VideoSourceConfiguration { get; set; }
    }
}
