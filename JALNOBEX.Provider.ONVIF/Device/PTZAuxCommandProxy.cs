/*
 * Lists and sends PTZ auxiliary commands by passing each operation, as a delegate over a
 * PTZClient, to the device client's PtzDispatchAsync. A label string is passed along with each
 * delegate.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Onvif.Contract;
using JALNOBEX.Onvif.Contract.PTZ;

namespace JALNOBEX.Provider.ONVIF.Device
{
    interface IAuxCommandProxy
    {
        Task SendAuxiliaryCommand(string profileToken, string command);
        Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeToken);
    }

    internal class PTZAuxCommandProxy : IAuxCommandProxy
    {
        public delegate Task DlgDispatch(Func<PTZClient, Task> func, string ExMsg);
        private ILogger log;



        private DeviceWCFClient WcfClient { get; }
        /// <summary>
        /// A new delegate is built on every access, bound to the client held by WcfClient.
        /// </summary>
        private DlgDispatch DispatchDevice => new DlgDispatch(WcfClient.PtzDispatchAsync);

        public PTZAuxCommandProxy(DeviceWCFClient wcfClient, ILogger log)
        {
            WcfClient = wcfClient;
            this.log = log;
        }

        public async Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeToken)
        {
            // If the lambda never assigns this, the null-conditional below leaves Commands null
            // instead of throwing.
            Onvif.Contract.Types.PTZNode capabilities = null;

            await DispatchDevice(async dispatch =>
                    capabilities = await dispatch.GetNode(nodeToken),
                    "GetAuxiliaryCommand");

            return new AuxCommandOptions
            {
                Commands = capabilities?.AuxiliaryCommands
            };
        }

        /// <summary>
        /// Returns the dispatch task directly, so the caller awaits the send and observes any
        /// failure from it.
        /// </summary>
        public Task SendAuxiliaryCommand(string profileToken, string command)
        {
            return DispatchDevice(
                   async dispatch => await dispatch.SendAuxiliaryCommand(profileToken, command),
                   nameof(SendAuxiliaryCommand));
        }
    }
}
