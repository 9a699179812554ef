/*
 * Exposes a device's auxiliary commands through the device WCF client. Both operations pass a
 * lambda and a label string to DeviceDispatchAsync, and the lambda calls the device service:
 * listing reads the service capabilities, and sending forwards the command text.
 */
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Onvif.Contract.Device;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF.Device
{
    internal class DeviceAuxCommandProxy : IAuxCommandProxy
    {
        public delegate Task DlgDispatch(System.Func<DeviceClient, Task> func, string ExMsg);

        private DeviceWCFClient WcfClient { get; }
        /// <summary>
        /// A new delegate that wraps DeviceDispatchAsync is built on each access; its second
        /// argument is the label passed along with the call.
        /// </summary>
        DeviceAuxCommandProxy.DlgDispatch DispatchDevice => new DeviceAuxCommandProxy.DlgDispatch(WcfClient.DeviceDispatchAsync);

        private ILogger log;

        public DeviceAuxCommandProxy(DeviceWCFClient wcfClient, ILogger log)
        {
            WcfClient = wcfClient;
            this.log = log;
        }

        public async Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeToken)
        {
            DeviceServiceCapabilities capabilities = null;
            await DispatchDevice(async (dispatch) =>
            {
                capabilities = await dispatch.GetServiceCapabilities();
            }, "GetAuxiliaryCommand");

            // If capabilities stayed null or Misc is null, Commands is null rather than an
            // exception being thrown here.
            return new AuxCommandOptions()
            {
                Commands = capabilities?.Misc?.AuxiliaryCommands,
            };
        }

        /// <summary>
        /// profileToken is not used; only command reaches the device.
        /// </summary>
        public Task SendAuxiliaryCommand(string profileToken, string command)
        {
            return DispatchDevice(async (dispatch) =>
            {
                await dispatch.SendAuxiliaryCommand(command);
            }, nameof(SendAuxiliaryCommand));
        }
    }
}
