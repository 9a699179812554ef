/*
 * Entity row for one numbered audio output of a device, linked to its Device. The constructor
 * starts its output configurations as an empty set.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
	public class AudioOutput
	{
		public AudioOutput()
		{
			this.AudioOutputConfiguration = new HashSet<AudioOutputConfiguration>();
		}

		public string Id { get; set; }
		public string DeviceId { get; set; }
		public string Token { get; set; }
		public long OutputNum { get; set; }
		public long IsEnabled { get; set; }

		public virtual ICollection<AudioOutputConfiguration> AudioOutputConfiguration { get; set; }
		public virtual Device Device { get; set; }
	}
}
