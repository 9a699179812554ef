/*
 * Adds a profile's stored video encoder configuration to the profile on the device. ExecuteCommand
 * reads the profile by the operation's TargetId and throws if the row or its
 * VideoEncoderConfiguration is missing. Otherwise it sends the profile token and encoder token to
 * the device provider.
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
    class AddVideoEncoderConfigCommand : SetCommandBase
    {
        public AddVideoEncoderConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddVideoEncoderConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // No handler means no work is done.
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

            if (config.VideoEncoderConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile VideoEncoderConfiguration == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            // The flag is set false before the call and true after it. An exception from the
            // device skips the second write, so the row keeps showing unsynced.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(config.Token, config.VideoEncoderConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
