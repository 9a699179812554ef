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
    /// <summary>
    /// Deletes a profile from the device by the token carried in the operation; the database and
    /// sync flag are not touched here.
    /// </summary>
    class DeleteProfileCommand : SetCommandBase
    {
        public DeleteProfileCommand(Guid deviecId, OperationInfo operation, DeviceState deviceState) : base(deviecId, operation, "DeleteProfileCommand", deviceState) { }

        protected override Task ExecuteCommand(DeviceHandler deviceHandler, OperationInfo operation)
        {
            if (deviceHandler == null)
            {
                // Returns a completed task because this override is not async.
                return TaskExtension.VoidTaskResult() ;
            }

            //delesting profile could not be done by request to database, for deletion profile should be deleted from device
            //we have to use expanded token, which is send by client side within opperation

            return deviceHandler.DeviceProvider.DeleteProfile(operation.Token);
        }

    }

}
