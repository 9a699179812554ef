/*
 * Forwards creation of motion rules for one device to that device's provider, logging the call
 * first and resolving the device handler asynchronously through the base class on each call.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Configurations.Devices
{
    public class AnalyticsConfig : BaseConfig
    {
        public AnalyticsConfig(Guid deviceId, Func<Task<DeviceHandler>> handler, ConnectionData connectionData) : base(deviceId, handler, connectionData)
        {
        }

        public async Task CreateRulesAsync(MotionRule[] rules, string configurationToken)
        {
            log.Write(Log.LogLevel.DBG, "OnvifDevice - CreateRulesAsync deviceId:{0}", this.deviceId);
            var dHandler = await GetHandler();
            // The rules and configuration token pass through unchanged.
            await dHandler.DeviceProvider.CreateRulesAsync(rules, configurationToken);
        }
    }
}
