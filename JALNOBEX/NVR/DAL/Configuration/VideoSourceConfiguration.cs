/*
 * Row for one video source configuration of a device, with optional bounds and rotation, linked to
 * its VideoSource and used by the profiles in Profile.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class VideoSourceConfiguration
    {
        public VideoSourceConfiguration()
        {
            // Profile starts empty for new rows.
            this.Profile = new HashSet<Profile>();
        }
    
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string SourceId { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Bounds and rotation fields are nullable, so any of them may be absent independently.
        /// </summary>
        public Nullable<long> Bounds_X { get; set; }
        public Nullable<long> Bounds_Y { get; set; }
        public Nullable<long> Bounds_Width { get; set; }
        public Nullable<long> Bounds_Height { get; set; }
        public Nullable<long> RotateMode { get; set; }
        public Nullable<long> RotateDegree { get; set; }
        public bool SyncState { get; set; }
    
        public virtual Device Device { get; set; }
        public virtual ICollection<Profile> Profile { get; set; }
        public virtual VideoSource VideoSource { get; set; }
    }
}
