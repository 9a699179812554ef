/*
 * Removes the video encoder configuration from the device profile named by the token of the stored
 * profile with the operation's TargetId.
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
  internal  class RemoveVideoEncoderConfigCommand : SetCommandBase
    {
      public RemoveVideoEncoderConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "RemoveVideoEncoderConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // A null handler ends the method before the database is queried.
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

            // The row is marked unsynced first. A device error skips the true write below, so the
            // row then stays unsynced.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.RemoveVideoEncoderConfiguration(config.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
