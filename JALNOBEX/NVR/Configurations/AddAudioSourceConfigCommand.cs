/*
 * Adds the audio source configuration held in a stored profile to the same profile on the device.
 * The profile is looked up by the operation's TargetId and must have an AudioSourceConfiguration.
 * Otherwise a ConfigurationException stops the command before the sync flag is touched.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Common.Types;


namespace JALNOBEX.NVR.Configurations
{
    class AddAudioSourceConfigCommand : SetCommandBase
    {
        public AddAudioSourceConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddAudioSourceConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // Without a device handler there is no device to update, so the method returns at
            // once.
            if (deviceHandler == null)
            {
                return;
            }

            var dbAccess = new DBProfile();
            var config = dbAccess.GetConfig(operation.TargetId);

            if (config == null)
            {
                throw new DBRecordNotFoundException(operation.TargetId, "DBProfile");
            }

            if (config.AudioSourceConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile AudioSourceConfig == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            // The flag is cleared first so an interrupted device call leaves the profile recorded
            // as unsynced.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.AddAudioSourceConfiguration(config.Token, config.AudioSourceConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
