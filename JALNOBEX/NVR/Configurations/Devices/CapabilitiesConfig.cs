/*
 * Reconciles a device's stored pixel-search-data property with what the device itself reports.
 * SyncDevice calls GetCapabilitiesFromDevice, which reads the device's scopes and derives
 * capabilities from them. It then updates the database record only when the flag disagrees, and
 * publishes a device-change notification.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Configurations.Devices
{
    public class CapabilitiesConfig : BaseConfig
    {
        private readonly NotificationPublisher notificationPublisher = new NotificationPublisher();
        private readonly DBDevice dbDeviec = new DBDevice();

        public CapabilitiesConfig(Guid deviceId, Func<Task<DeviceHandler>> handler, ConnectionData connectionData) : base(deviceId, handler, connectionData)
        {
        }

        public override async Task SyncDevice()
        {
            DeviceCapabilitiesOptions capabilities = null;
            // A failure to reach the device is logged and leaves capabilities null, so the sync
            // ends quietly instead of throwing.
            try
            {
                 capabilities = await GetCapabilitiesFromDevice();
            }
            catch (Exception ex)
            {
                log.Warn($"CapabilitiesConfig - SyncDevice, Error get capabilities from device deviceId:{this.deviceId}, error:{ex.Message}");
            }
            if (capabilities == null)
            {
                return;
            }
            var deviceInfo = dbDeviec.GetDevice(this.deviceId);
            // Writes only on a mismatch. For example, if the stored flag is set but the device
            // reports false, the bit is cleared and the record saved. When both agree nothing is
            // written, yet the change notification below still goes out.
            if (deviceInfo.Properties.HasFlag(DeviceProperties.PixelSearchData) != capabilities.PixelSearchData)
            {
                if (capabilities.PixelSearchData)
                    deviceInfo.Properties |= DeviceProperties.PixelSearchData;
                else
                    deviceInfo.Properties &= ~DeviceProperties.PixelSearchData;

                dbDeviec.SetDevice(deviceInfo);
            }
           
            notificationPublisher.NotifyDeviceChange(this.deviceId);
        }

        public async Task<DeviceCapabilitiesOptions> GetCapabilitiesFromDevice()
        {
            var deviceProvider = await GetDeviceProvider();
            string[] scopes = null;
            // With no provider, scopes stay null and are still passed to
            // GetAdditionalCapabilities.
            if (deviceProvider != null)
                scopes = await deviceProvider.GetScopes();

            return OnvifDeviceData.GetAdditionalCapabilities(scopes);
        }
    }
}
