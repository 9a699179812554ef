/*
 * Creates on the device a profile that already exists in the database, then stores the device's
 * result against the local record. The local row supplies only the name. The device returns a new
 * profile object, which is given the local id and this command's DeviceId before
 * UpdateProfileToken saves it with true.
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
    class CreateProfileCommand : SetCommandBase
    {
        public CreateProfileCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "CreateProfileCommand", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            if (deviceHandler == null)
            {
                // The command returns without effect when no handler is given.
                return;
            }

            var dbAccess = new DBProfile();
            var config = dbAccess.GetConfig(operation.TargetId);

            if (config == null)
            {
                throw new DBRecordNotFoundException(operation.TargetId, "DBProfile");
            }

            dbAccess.SetConfigSyncState(operation.TargetId, false);

            //create profile
            var pofile = await deviceHandler.DeviceProvider.CreateProfile(config.Name, null);
            // A null reply from the device aborts with ConfigurationException, and the sync flag
            // set just above stays false.
            if (pofile == null)
            {
                throw new ConfigurationException(String.Format("Creating profile in device, Device return null profile, profileId:{0}, opperation will be abort", operation.TargetId));
            }

            pofile.Id = operation.TargetId;
            pofile.DeviceId = DeviceId; 
            dbAccess.UpdateProfileToken(pofile, true);
        }
    }
}
