/*
 * Pushes a profile's stored audio output configuration onto the device by pairing the profile
 * token with the configuration token. ExecuteCommand fetches the profile through DBProfile and
 * requires both the row and its AudioOutputConfiguration to be present. It then wraps the device
 * call in sync-state updates.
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
   internal class AddAudioOutputConfigCommand : SetCommandBase
    {
        public AddAudioOutputConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddAudioOutputConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // A null handler ends the command with no effect.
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

            if (config.AudioOutputConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile AudioOutputConfiguration == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            dbAccess.SetConfigSyncState(operation.TargetId, false);
            // This runs only after the flag has been set to false. The flag returns to true only
            // if this await succeeds.
            await deviceHandler.DeviceProvider.AddAudioOutputConfiguration(config.Token, config.AudioOutputConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
