/*
 * A chain command that pushes the stored audio encoder configuration named by the operation's
 * target id to the device. Retries, logging, error clearing and chaining come from SetCommandBase.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    class SetAudioEncoderCommand : SetCommandBase
    {


        public SetAudioEncoderCommand(Guid deviecId, OperationInfo operation, JALNOBEX.Common.Types.DeviceState deviceState)
            : base(deviecId, operation, "SetAudioEncoderCommand", deviceState)
        { }

        protected override async Task ExecuteCommand(DeviceHandler devHandler, OperationInfo operation)
        {
            var downDbAudioEncoder = new DBAudioEncoderConfiguration();
            AudioEncoderConfiguration config = downDbAudioEncoder.GetConfig(operation.TargetId);
            // A missing record throws DBRecordNotFoundException, which SetCommandBase logs and
            // treats as final, with no retry and no next command.
            if (config == null)
                throw new DBRecordNotFoundException(operation.TargetId, "DBAudioEncoderConfiguration");

            await devHandler.DeviceProvider.SetAudioEncoderConfiguration(config);
        }



    }
}
