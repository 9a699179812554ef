/*
 * Pushes the stored video encoder configuration for the operation's target to the device. It then
 * reads the configuration back, and if the device differs on any compared property, it takes the
 * device's values into the DB, marks the profile configuration as changed and publishes a device
 * change. The DB sync flag is cleared before the attempt and set again only after the read-back
 * step. A failed set is only logged, while a failed read-back or DB write is rethrown into the
 * base class's retry loop.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.Common;
using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    class SetVideoEncoderConfigCommand : SetCommandBase
    {
        public SetVideoEncoderConfigCommand(Guid deviecId, OperationInfo operation, JALNOBEX.Common.Types.DeviceState deviceState)
            : base(deviecId, operation, "SetVideoEncoderConfigCommand", deviceState)
        { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // A null handler returns without error, which SetCommandBase treats as success.
            if (deviceHandler == null) return;
            DBVideoEncoderConfiguration downDbconfig = new DBVideoEncoderConfiguration();
            VideoEncoderConfiguration config = downDbconfig.GetConfig(operation.TargetId);

            if (config == null)
                throw new DBRecordNotFoundException(operation.TargetId, "DBVideoEncoderConfiguration");

            // Clearing the flag first means any exception below leaves the configuration marked
            // unsynced.
            downDbconfig.SetConfigSyncState(operation.TargetId, false);

            try
            {
                await deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(config);
            }
            catch (Exception e)
            {
                log.Warn(string.Format("SetVideoEncoderConfigCommand - ExecuteCommand: Setting video encoder configuration failed. '{0}' {1}" +
                    "Device Id: {2} Name: {3}", e.Message, Environment.NewLine, config.DeviceId, config.Name));
            }

            try
            {
                // The read-back runs even when the set failed, so the DB can still end up matching
                // the device.
                var onvifConfig = await deviceHandler.DeviceProvider.GetVideoEncoderConfiguration(config.Token);
                string failedProperty = string.Empty;
                // The listed properties are left out of the comparison. failedProperty receives
                // the name of a property that differs.
                var isConfigurationEqual = ObjectsCompares.AreObjectsEqual(onvifConfig, config,
                    ref failedProperty,
                    "DeviceId",
                    "Id",
                    "Name",
                    "MulticastPort",
                    "Token",
                    "MulticastAddress",
                    "AutoStart", 
                    "TTL");

                if (!isConfigurationEqual)
                {
                    log.Warn("SetVideoEncoderConfigCommand - ExecuteCommand: Changing encoder config failed on one or more parameters: {0}. {1}", 
                        failedProperty, Environment.NewLine + 
                        string.Format("Device video configuration: {0} {1}Local DB: {2}", onvifConfig, Environment.NewLine, config));

                    log.Verbose("Will set device {0} configuration to DB. encoderId:{1}.", deviceHandler.ConnectionData.EndPoint, config.Id);

                    // The device's values overwrite the local configuration before it is saved.
                    config.Set(onvifConfig);
                    downDbconfig.SetVideoEncoderConfiguration(config, false);

                    DBProfile dbProfile = new DBProfile();
                    dbProfile.DeviceConfigChange(config.DeviceId);
                    TenantInstance<NotificationPublisher>.Instance.NotifyDeviceChange(DeviceId);
                }
            }
            catch (Exception ex)
            {
                log.Warn(string.Format("SetVideoEncoderConfigCommand - ExecuteCommand: Getting/Setting device's video encoder configuration to local DB failed. Video encoder configuration may remain in mismatch state. '{0}'",
                    ex.Message));
                throw;
            }

            downDbconfig.SetConfigSyncState(operation.TargetId, true);
        }

    }
}
