/*
 * Removes the video source configuration from a profile on the device. It loads the profile row by
 * TargetId for its token and throws DBRecordNotFoundException when no row exists. The device call
 * is wrapped in sync-state writes of false and then true.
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
    class RemoveVideoSourceConfigCommand : SetCommandBase
    {
        public RemoveVideoSourceConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "RemoveVideoSourceConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // Returns with no action when no device handler is supplied.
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

            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.RemoveVideoSourceConfiguration(config.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
