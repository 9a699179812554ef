/*
 * Row for one PTZ node of a device, with optional limits and capabilities and an optional link to
 * a SerialPort row.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class PTZNode
    {
        /// <summary>
        /// The Profile collection starts empty so profiles can be attached to a new node.
        /// </summary>
        public PTZNode()
        {
            this.Profile = new HashSet<Profile>();
        }
    
        public string Id { get; set; }
        public string ConfigToken { get; set; }
        public string Token { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public string Protocol { get; set; }
        public string SerialPortId { get; set; }
        /// <summary>
        /// These nullable columns may be empty in the database, so callers check HasValue before
        /// using them.
        /// </summary>
        public Nullable<long> SerialSlotAddress { get; set; }
        public Nullable<int> MaximumNumberOfPresets { get; set; }
        public Nullable<bool> HomeSupported { get; set; }
        public Nullable<bool> FixedHomePosition { get; set; }
        public Nullable<long> MaximumNumberOfPresetTours { get; set; }
    
        public virtual SerialPort SerialPort { get; set; }
        public virtual Device Device { get; set; }
        public virtual ICollection<Profile> Profile { get; set; }
    }
}
