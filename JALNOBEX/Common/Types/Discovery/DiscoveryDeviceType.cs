/*
 * Discovered device kinds; Unknown carries both the request and response ignore attributes.
 */
namespace JALNOBEX.Common.Types.Discovery
{
    using JALNOBEX.WebApi.Converters;


    public enum DiscoveryDeviceType
    {
        [ResponseIgnore, RequestIgnore]
        Unknown = 0,
        Device = 1,
        NVR = 1000,
        ValnebexNetGateway = 2000,
        RNVR = 3000
    }
}
