/*
 * Entity row for a named setting bound to a device and, through SourceId and the AudioSource
 * navigation, to one audio source. Profile starts as an empty set.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
	public class AudioSourceConfiguration
	{
		public AudioSourceConfiguration()
		{
			this.Profile = new HashSet<Profile>();
		}

		public string Id { get; set; }
		public string DeviceId { get; set; }
		public string Token { get; set; }
		public string Name { get; set; }
		public string SourceId { get; set; }
		public bool SyncState { get; set; }

		public virtual AudioSource AudioSource { get; set; }
		public virtual Device Device { get; set; }
		public virtual ICollection<Profile> Profile { get; set; }
	}
}
