/*
 * Entity row for one numbered audio input of a device, with channel count, protocol type and an
 * enabled value stored as long. Its configurations start as an empty set.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
	public class AudioSource
	{
		public AudioSource()
		{
			this.AudioSourceConfiguration = new HashSet<AudioSourceConfiguration>();
		}

		public string Id { get; set; }
		public string DeviceId { get; set; }
		public string Token { get; set; }
		public long SourceNum { get; set; }
		public long IsEnabled { get; set; }
		public long Channels { get; set; }
		public long ProtocolType { get; set; }

		public virtual ICollection<AudioSourceConfiguration> AudioSourceConfiguration { get; set; }
		public virtual Device Device { get; set; }
	}
}
