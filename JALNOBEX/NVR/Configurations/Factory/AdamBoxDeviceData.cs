/*
 * Fills the base device data from a device provider. LoadDeviceData awaits three steps in order:
 * device info, then relay outputs, then digital inputs. If fetching relays or inputs fails, the
 * error is logged and swallowed, and that property keeps its previous value. Errors while building
 * the device info are not caught and reach the caller.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Configurations.Config;

namespace JALNOBEX.NVR.Configurations.Factory
{

    public class AdamBoxDeviceData : BaseDeviceData
    {
        private readonly DeviceHandler devHandler;

        public AdamBoxDeviceData(DeviceHandler devHandler, EndPoint dnsEndPoint) : base(dnsEndPoint)
        {
            this.devHandler = devHandler;
        }

        /// <summary>
        /// Because device info comes first, a systemId that is not a valid Guid makes this throw
        /// before relays or inputs are requested.
        /// </summary>
        public async Task LoadDeviceData(Guid deviceId, User user, string systemId, Guid providerStrategyId)
        {
            await InitDeviceInfo(deviceId, user, systemId, providerStrategyId);
            await InitRelays();          
            await InitDigitalInput();
        }


        private async Task InitRelays()
        {
            try
            {
                Relays = await devHandler.DeviceProvider.GetRelayOutputsAsync();
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "AddDevice - InitRelays, GetRelayOutputsAsync Failed {0}. {1}",
                    dnsEndPoint.Host, e.Message);
            }
            // This trace is written whether or not the fetch succeeded.
            log.Write(LogLevel.TRACE, $"GetDataFromDevice - Finish GetRelayOutputsAsync {dnsEndPoint}");
        }

        private async Task InitDigitalInput()
        {
            try
            {
                DigitalInputs = await devHandler.DeviceProvider.GetDigitalInputsAsync();
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "AddDevice - GetDigitalInputsAsync, Failed {0}. {1}",
                    dnsEndPoint.Host, e.Message);
            }
            log.Write(LogLevel.TRACE, $"GetDataFromDevice - Finish GetDigitalInputsAsync {dnsEndPoint}");
        }


        protected async Task InitDeviceInfo(Guid deviceId, User user, string systemId, Guid providerStrategyId)
        {
            // The device reports its own information first, then the connection, system, user and
            // provider fields are overwritten with the caller's values. Status always starts as
            // Offline.
            DevInfo = await CreateDeviceInfo();
            DevInfo.Host = dnsEndPoint.Host;
            DevInfo.Port = dnsEndPoint.Port;
            DevInfo.Secured = dnsEndPoint.Secured;
            // new Guid throws ArgumentNullException for null and FormatException for malformed
            // text.
            DevInfo.SystemId = new Guid(systemId);
            DevInfo.Status = DeviceStates.Offline;
            DevInfo.EventMode = EventModes.HEARTBEAT;
            DevInfo.User = user;
            DevInfo.ProviderId = providerStrategyId;
            DevInfo.Id = deviceId;
        }

        public override Task<DeviceInfo> CreateDeviceInfo()
        {
            // The provider's task is returned without awaiting it here, so its exceptions surface
            // where InitDeviceInfo awaits it.
            return devHandler.DeviceProvider.GetDeviceInformationAsync();
        }

    }
}
