/*
 * Entity for one audio decoder configuration of a device. It links to its owning Device and to the
 * profiles that use it, and the constructor starts Profile as an empty set.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration {
    public class AudioDecoderConfiguration
    {
        public AudioDecoderConfiguration()
        {
            this.Profile = new HashSet<Profile>();
        }
    
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string  Name { get; set; }
        public string  Token  { get; set; }
        public long  AudioEncoding { get; set; }
        public bool  SyncState { get; set; }
    
        public virtual Device  Device { get; set; }
        public virtual ICollection<Profile> Profile { get; set; }
    }
}
