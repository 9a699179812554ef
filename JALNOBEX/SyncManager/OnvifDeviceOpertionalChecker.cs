/*
 * Supplies the two device queries that the base checker needs, by casting the handler to a
 * DeviceHandler and asking its DeviceProvider for device information or users.
 */
using handlers = JALNOBEX.Gateway.NVR.Handlers;
using System.Threading.Tasks;
using types = JALNOBEX.Common.Types;

namespace JALNOBEX.SyncManager
{
    public class OnvifDeviceOpertionalChecker : OnvifOperationalChecker
    {
        protected override Task<types.DeviceInfo> GetDeviceInformation(handlers.BaseHandler handler)
        {
            // The handler must be a DeviceHandler, because the as-cast yields null for any other
            // type.
            return (handler as handlers.DeviceHandler).DeviceProvider.GetDeviceInformationAsync();
        }

        protected override Task<types.User[]> GetUsers(handlers.BaseHandler handler)
        {
            return (handler as handlers.DeviceHandler).DeviceProvider.GetUsersAsync();
        }
    }
}
