/*
 * Writes a stored audio source configuration to the device. Unlike the profile commands, it looks
 * up TargetId in DBAudioSource and passes the whole loaded object to the device provider.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Common;
using JALNOBEX.Gateway.NVR.Handlers;


namespace JALNOBEX.NVR.Configurations
{
   internal class SetAudioSourceConfigCommand : SetCommandBase
    {
       public SetAudioSourceConfigCommand(Guid deviecId, OperationInfo operation, JALNOBEX.Common.Types.DeviceState deviceState) : base(deviecId, operation, "SetAudioSourceConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            if (deviceHandler == null)
            {
                // A null handler ends the command before the database is read.
                return;
            }

            var dbAccess = new DBAudioSource();
            var config = dbAccess.GetConfig(operation.TargetId);

            if (config == null)
            {
                throw new DBRecordNotFoundException(operation.TargetId, "DBAudioSource");
            }

            // The sync flag is false while the device call runs and becomes true only when the
            // call completes.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.SetAudioSourceConfiguration(config);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
