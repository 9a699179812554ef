/*
 * Wraps the device data for a move request as a single string.
 */
using System;

namespace JALNOBEX.NVR.Types
{    
    public class MoveDevicesData
    {
        public String DevicesData { get; set; }
    }
}
