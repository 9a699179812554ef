/*
 * Sends a stored video source configuration to the device. The configuration is loaded from
 * DBVideoSourceConfiguration by TargetId and passed whole to SetVideoSourceConfiguration. A
 * missing row raises DBRecordNotFoundException naming VideoSourceConfiguration.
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
    class SetVideoSourceConfigCommand : SetCommandBase
    {
        public SetVideoSourceConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "SetVideoSourceConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // A null handler ends the command with no effect.
            if (deviceHandler == null)
            {
                return;
            }

            var dbAccess = new DBVideoSourceConfiguration();
            var config = dbAccess.GetConfig(operation.TargetId);

            if (config == null)
            {
                throw new DBRecordNotFoundException(operation.TargetId, "VideoSourceConfiguration");
            }

            // The row stays flagged unsynced if the device call throws, because the true write
            // below is then skipped.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.SetVideoSourceConfiguration(config);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
