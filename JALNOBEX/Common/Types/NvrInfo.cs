/*
 * Holds the firmware, model, vendor, serial number and MAC address strings plus the
 * ValnebexHardware flag, each marked as a data member.
 */
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    public class NvrInfo
    {
        [DataMember]
        public string Firmware { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public string Vendor { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string MacAddress { get; set; }

        [DataMember]
        public bool ValnebexHardware { get; set; }
    }
}
