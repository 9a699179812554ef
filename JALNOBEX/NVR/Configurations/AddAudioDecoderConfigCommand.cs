/*
 * Adds a stored profile's audio decoder configuration to that profile on the device.
 * ExecuteCommand loads the profile by the operation's TargetId, checks it, and then places the
 * device call between two sync-state writes.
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
    class AddAudioDecoderConfigCommand : SetCommandBase
    {
        public AddAudioDecoderConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddAudioDecoderConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // With no device handler there is nothing to send, so the command returns without
            // reading the database.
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

            if (config.AudioDecoderConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile AudioDecoderConfiguration == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            dbAccess.SetConfigSyncState(operation.TargetId, false);
            // Both tokens come from the stored row. If this await throws, the line below never
            // runs and the profile stays marked unsynced.
            await deviceHandler.DeviceProvider.AddAudioDecoderConfiguration(config.Token, config.AudioDecoderConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
