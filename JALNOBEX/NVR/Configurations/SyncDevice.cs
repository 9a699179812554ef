/*
 * Runs a full sync of an ONVIF device. It first makes sure the device is accessed through an ADMIN
 * account, replacing a factory-default state. It then checks the device's MAC and model against
 * the stored info, refreshes the provider, and asks each existing configuration object to sync
 * itself in a fixed order. CheckStopSync is tested between steps, so a stop request ends the sync
 * early and still returns true. At the end it compares vendor, model, firmware and
 * auxiliary-command support with the DB record, and writes and publishes only when something
 * changed.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.SyncManager;
using JALNOBEX.Common;
using JALNOBEX.Gateway.NVR.Handlers;
using DefaultPasswordManager = JALNOBEX.NVR.Configurations.DefaultPasswordManager;
using System.Linq;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.NVR.Configurations
{
    class SyncDevice : BaseSync
    {
        public SyncDevice(BaseDevice device)
                : base(device)
        {
        }

        public async Task CheckIfUserIsAdmin()
        {
            try
            {
                var handler = await device.GetHandler();

                if (await DefaultPasswordManager.CheckDefaultPasswordState(handler))
                {
                    // The error is raised before the user is set up. If CreateNewUser throws, the
                    // RemoveError call below is skipped and the error stays visible.
                    device.DeviceState.SetError(ErrorCodes.DEFAULT_PASSWORD_IS_SET);
                    await CreateNewUser(handler);
                }
                else if (await new OnvifDeviceOpertionalChecker().CheckIfUserAdmin(handler, device.log) == null)
                {
                    // A null result from CheckIfUserAdmin also leads to setting up ADMIN with the
                    // connection's current password.
                    await CreateNewUser(handler);
                }
                device.DeviceState.RemoveError(ErrorCodes.DEFAULT_PASSWORD_IS_SET);
            }
            catch (OperationFaultException faultEx)
            {
                // ActionNotSupported is rethrown, which ends SyncInternal. All other faults are
                // only logged, and the sync goes on.
                if (faultEx.ErrorCode == ErrorCodes.ActionNotSupported)
                    throw;
                log.Warn(string.Format("SyncDevice - CheckIfUserIsAdmin, Error host:{0} ex:{1}", device.connectionData.EndPoint, faultEx.Message));
            }
            catch (Exception ex)
            {
                log.Warn(string.Format("SyncDevice - CheckIfUserIsAdmin, Error host:{0} ex:{1}", device.connectionData.EndPoint, ex.Message));
            }
        }


        private async Task CreateNewUser(DeviceHandler handler)
        {
            // The existing connection password is reused, so ADMIN is given the password already
            // in use. The stored server credentials are then switched to the returned ADMIN
            // credentials.
            var creds = await DefaultPasswordManager.SetDefaultPassword(device.connectionData, device.connectionData.Password, handler);
            await device.ConnectionDataUpdater.UpdateServerCredentials(new Credentials() { Username = creds.Username, Password = creds.Password }, false);
        }

        protected override async Task<bool> SyncInternal()
        {
            if (CheckStopSync())
                return true;

            await CheckIfUserIsAdmin();
            // A handler is fetched only after the admin step, which may already have updated the
            // stored credentials.
            var handler = await device.GetHandler();

            if (CheckStopSync())
                return true;

            // A model mismatch throws here, so the sync stops before any configuration is
            // refreshed or synced.
            await ValidateDeviceInfo(handler);

            if (CheckStopSync()) return true;
            await handler.DeviceProvider.Refresh();
            var provider = handler.DeviceProvider;

            if (CheckStopSync()) return true;
            // An ImageConfig is created only once, and only if the refreshed provider reports
            // imaging support. An existing one is kept as it is.
            if (device.ImageConfig == null && provider.SuportedServices.IsImagingSupported)
            {
                device.ImageConfig = new ImageConfig(device.DeviceId, device.GetHandler, device.connectionData);
            }

            if (CheckStopSync()) return true;
            if (device.ImageConfig != null)
            {
                await device.ImageConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.AudioInConfig != null)
            {
                await device.AudioInConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.VideoConfig != null)
            {
                await device.VideoConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.AudioOutConfig != null)
            {
                await device.AudioOutConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.IOConfig != null)
            {
                await device.IOConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.EventConfig != null)
            {
                await device.EventConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.PtzConfig != null)
            {
                await device.PtzConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.ProfileConfig != null)
            {
                await device.ProfileConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            if (device.CapabilitiesConfig != null)
            {
                await device.CapabilitiesConfig.SyncDevice();
            }

            if (CheckStopSync()) return true;
            bool deviceUpdated = false;
            DBDevice dbDevice = new DBDevice();
            // The DB record is loaded once, and every change below is collected into a single
            // write.
            DeviceInfo dbDeviceInfo = dbDevice.GetDevice(device.DeviceId);
            if (await SupportAuxCommnds())
            {
                // The flag is OR-ed in, so auxiliary support is only ever added here and never
                // cleared.
                dbDeviceInfo.Properties |= DeviceProperties.AuxSupported;
                deviceUpdated = true;
            }

            var deviceInfo = await provider.GetDeviceInformationAsync();
            if (deviceInfo != null)
            {
                // Only a difference in vendor, model or firmware marks the record as changed;
                // other fields of the device information are ignored.
                if (deviceInfo.VendorName != dbDeviceInfo.VendorName ||
                    deviceInfo.ModelName != dbDeviceInfo.ModelName ||
                    deviceInfo.Firmware != dbDeviceInfo.Firmware)
                {
                    dbDeviceInfo.VendorName = deviceInfo.VendorName;
                    dbDeviceInfo.ModelName = deviceInfo.ModelName;
                    dbDeviceInfo.Firmware = deviceInfo.Firmware;
                    deviceUpdated = true;
                }
            }
            else
            {
                device.log.Warn(() => string.Format("SyncDevice: Getting device information failed. Id:{0}", device.DeviceId));
            }

            // There is at most one DB write and one update notification per sync, even when
            // several fields changed.
            if (deviceUpdated)
            {
                dbDevice.SetDevice(dbDeviceInfo);
                TenantInstance<NotificationPublisher>.Instance.NotifyUpdate(device.DeviceId, SourceType.Device);
            }

            // True is returned even when the device information could not be read.
            return true;
        }

        private async Task<bool> SupportAuxCommnds()
        {
            var handler = await device.GetHandler();
            PTZConfiguration[] ptzConfigs = device.PtzConfig?.GetPTZConfigurations();
            try
            {
                // The node token of the first PTZ configuration is used. It is null when the
                // device has no PTZ configuration.
                string ptzToken = ptzConfigs?.FirstOrDefault()?.NodeConfig?.Token;
                var commands = await handler.DeviceProvider.GetAuxiliaryCommands(ptzToken);
                // A null result throws here and ends in the catch block, so this method then also
                // returns false.
                return ((commands.Commands != null) && (commands.Commands.Any()));
            }
            catch (Exception e)
            {
                log.Verbose(string.Format("SyncDevice - SupportAuxCommnds, Error host:{0} ex:{1}", device.EndPoint, e.Message));
                return false;
            }
        }

        #region GetDeviceInfo

        /// <summary>
        /// A MAC change only sets an error flag and lets the sync go on, while a model change sets
        /// DeviceMismatch and throws. If the device returns no information, the method returns and
        /// leaves both flags as they were.
        /// </summary>
        private async Task ValidateDeviceInfo(DeviceHandler handler)
        {
            var dbInfo = device.GetDeviceInfo();
            var devInfo = await handler.DeviceProvider.GetDeviceInformationAsync();
            if (devInfo == null)
            {
                device.log.Warn(() => string.Format("SyncDevice: Getting device information failed. Id:{0}", device.DeviceId));
                return;
            }

            if (dbInfo.MacAddress != devInfo.MacAddress)
            {
                device.DeviceState.SetError(ErrorCodes.MacChanged);
            }
            else
            {
                device.DeviceState.RemoveError(ErrorCodes.MacChanged);
            }

            if (dbInfo.ModelName != devInfo.ModelName)
            {
                device.DeviceState.SetError(ErrorCodes.DeviceMismatch);
                throw ErrorException.DeviceMismatch(dbInfo.Host, dbInfo.Port, dbInfo.ModelName);
            }
            device.DeviceState.RemoveError(ErrorCodes.DeviceMismatch);
        }

        #endregion
    }
}
