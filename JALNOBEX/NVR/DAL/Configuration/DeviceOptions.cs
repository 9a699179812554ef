/*
 * One option record of a device, stored as XML text with type and version numbers, linked to its
 * Device by DeviceId.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DeviceOptions
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public long Version { get; set; }
        public long OptionType { get; set; }
        public string OptionXml { get; set; }
    
        public virtual Device Device { get; set; }
    }
}
