/*
 * Entity row for a named output-level setting tied to a device and, through OutputId and the
 * AudioOutput navigation, to one audio output. Profile starts as an empty set, and SyncState holds
 * the sync flag.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
	public class AudioOutputConfiguration
	{
		public AudioOutputConfiguration()
		{
			this.Profile = new HashSet<Profile>();
		}

		public string Id { get; set; }
		public string DeviceId { get; set; }
		public string Token { get; set; }
		public string OutputId { get; set; }
		public string Name { get; set; }
		public long OutputLevel { get; set; }
		public bool SyncState { get; set; }

		public virtual AudioOutput AudioOutput { get; set; }
		public virtual Device Device { get; set; }
		public virtual ICollection<Profile> Profile { get; set; }
	}
}
