/*
 * Attaches the audio encoder configuration recorded for a profile to the matching profile on the
 * device. The profile row is read by TargetId. A missing row raises DBRecordNotFoundException and
 * a missing encoder raises ConfigurationException, both before anything is written.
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
  internal  class AddAudioEncoderConfigCommand : SetCommandBase
    {
      public AddAudioEncoderConfigCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "AddAudioEncoderConfigCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            // Returns before any database access when no handler is available.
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

            if (config.AudioEncoderConfiguration == null)
            {
                throw new ConfigurationException(String.Format("profile AudioEncoderConfig == null profileId:{0}, opperation will be abort", operation.TargetId));
            }

            // The row is flagged unsynced before the device call and synced after it, so a thrown
            // device error leaves the flag false.
            dbAccess.SetConfigSyncState(operation.TargetId, false);
            await deviceHandler.DeviceProvider.AddAudioEncoderConfiguration(config.Token, config.AudioEncoderConfiguration.Token);
            dbAccess.SetConfigSyncState(operation.TargetId, true);
        }
    }
}
