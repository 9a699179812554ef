/*
 * Row for a system, with its versions and times; devices and users refer to it through their
 * SystemId, and both collections start empty.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class SystemInfo
    {
        public SystemInfo()
        {
            this.Device = new HashSet<Device>();
            this.Users = new HashSet<Users>();
        }
    
        public string Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string SystemVersion { get; set; }
        /// <summary>
        /// These times are not nullable, so if they are never set they stay DateTime.MinValue.
        /// </summary>
        public System.DateTime CreateTime { get; set; }
        public System.DateTime LastUpdateTime { get; set; }
    
        public virtual ICollection<Device> Device { get; set; }
        public virtual ICollection<Users> Users { get; set; }
    }
}
