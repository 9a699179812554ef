/*
 * Links the PTZ configuration stored for a profile to that profile on the device. After loading
 * the profile by TargetId and checking that it and its PTZConfiguration exist, it marks the row
 * unsynced, calls the device provider, and marks the row synced on success.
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
    class AddPTZConfigurationCommand : SetCommandBase
    {
        public AddPTZConfigurationCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddPTZConfigurationCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // Returns without any work when no handler is given.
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

            if (config.PTZConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile PTZConfiguration == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            dbAccess.SetConfigSyncState(operation.TargetId, false);
            // The PTZ configuration is identified by its ConfigToken property, not by a Token
            // property.
            await deviceHandler.DeviceProvider.AddPTZConfiguration(config.Token, config.PTZConfiguration.ConfigToken);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
