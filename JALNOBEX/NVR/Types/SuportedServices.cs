/*
 * A plain set of service support flags plus a Versions array, with no logic of its own;
 * OnvifServicesData derives these flags from service addresses.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class SuportedServices : ISuportedServices
    {
        public bool IsDeviceSupported { get; set; }
        public bool IsMediaSupported { get; set; }
        public bool IsImagingSupported { get; set; }
        public bool IsPtzSupported { get; set; }
        public bool IsIoSupported { get; set; }
        public bool IsEventsSupported { get; set; }
        public ServiceVersion[] Versions { get; set; }
    }
}
