/*
 * Adds the video source configuration stored with a profile to that profile on the device. The
 * profile row is fetched through DBProfile by TargetId and must include a
 * VideoSourceConfiguration. The device call is then placed between a sync-state write of false and
 * one of true.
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
    class AddVideoSourceConfigCommand : SetCommandBase
    {
        public AddVideoSourceConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddVideoSourceConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // The command does nothing when no device handler is supplied.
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

            // A profile without a video source has nothing to add, so the operation stops here
            // with a ConfigurationException before any write.
            if (config.VideoSourceConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile VideoSourceConfiguration == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.AddVideoSourceConfiguration(config.Token, config.VideoSourceConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }

    }
}
