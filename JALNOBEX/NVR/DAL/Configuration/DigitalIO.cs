/*
 * One DigitalIO row of a device: a token and a numeric type, linked to its Device through
 * DeviceId.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DigitalIO
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public long Type { get; set; }
    
        public virtual Device Device { get; set; }
    }
}
