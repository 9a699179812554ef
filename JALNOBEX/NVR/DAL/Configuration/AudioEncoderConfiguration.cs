/*
 * Entity row holding one device's audio encoder settings: encoding, bit rate and sample rate
 * stored as long, the multicast fields and a SyncState flag. The constructor starts Profile as an
 * empty set, so profiles can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{

	public class AudioEncoderConfiguration
	{
		public AudioEncoderConfiguration()
		{
			this.Profile = new HashSet<Profile>();
		}

		public string Id { get; set; }
		public string DeviceId { get; set; }
		public string Name { get; set; }
		public string Token { get; set; }
		public long AudioEncoding { get; set; }
		public long BitRate { get; set; }
		public long SampleRate { get; set; }
		public bool SyncState { get; set; }
        public string MulticastAddress { get; set; }
        public Nullable<long> MulticastPort { get; set; }
        public Nullable<long> TTL { get; set; }
        public bool AutoStart { get; set; }

		public virtual Device Device { get; set; }
		public virtual ICollection<Profile> Profile { get; set; }
	}
}
