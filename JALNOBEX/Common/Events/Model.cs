/*
 * Enums naming where an event came from and what kind of response is sent.
 */
using JALNOBEX.WebApi.Converters;
namespace JALNOBEX.Common.Events
{
    public enum OriginType
    {
        /// <summary>
        /// Unknown is zero, so an unassigned OriginType defaults to it.
        /// </summary>
        [RequestIgnore, ResponseIgnore]
        Unknown = 0,
        Device = 1,
        NVR = 2,
        AppServer = 3,
        RasAgent = 4,
        RNVRCluster = 5,
        Onvif = 6,
        INTERNAL = 7,
        ManagedEntity = 8,
    }

    public enum ResponseType
    {
        SubscriptionInfo = 1,
        Event = 2,
    }
}
