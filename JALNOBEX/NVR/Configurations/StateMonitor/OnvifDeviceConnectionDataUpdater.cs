/*
 * Updates an ONVIF device's address and login, then clears the matching cached field in its stored
 * OnvifCreatedData. That field is PossibleEndPoints for an endpoint change and DeviceCredentials
 * for a credential change. The object is then saved again, so the created data no longer keeps the
 * old value next to the new one.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.NVR.Configurations.StateMonitor
{
    class OnvifDeviceConnectionDataUpdater : DeviceConnectionDataUpdater
    {
        private readonly DBDevice dbDevice = new DBDevice();

        public OnvifDeviceConnectionDataUpdater(Guid serverId, ConnectionData connectionData) : base(serverId, connectionData) {}

        protected override Task UpdateServerEndPoint(string host, int port, bool secured)
        {
            dbDevice.UpdateHostName(this.ServerId, host, port, secured);
            
            var onvifCreatedData = dbDevice.GetCreateData<OnvifCreatedData>(this.ServerId);
            // With no stored created data, only the device record and the profiles are updated.
            if (onvifCreatedData!=null)
            {
                onvifCreatedData.PossibleEndPoints = null;

                dbDevice.SetCreateData(this.ServerId, onvifCreatedData);
            }
            //Update profiles Source URI so PTZ Service can connect to device.
            var dbProfile = new DBProfile();
            dbProfile.UpdateProfilesUris(host, ServerId);
            return TaskExtension.VoidTaskResult();
        }

        /// <summary>
        /// The credential path follows the same pattern. The device user is written first, then
        /// DeviceCredentials is cleared and saved if created data exists. userOperation is ignored.
        /// </summary>
        protected override Task UpdateDBServerCredentials(Credentials credentials, bool userOperation)
        {
            dbDevice.UpdateUser(this.ServerId, credentials.Username, credentials.Password);
            var onvifCreatedData = dbDevice.GetCreateData<OnvifCreatedData>(this.ServerId);
            if (onvifCreatedData != null)
            {
                onvifCreatedData.DeviceCredentials = null;
                dbDevice.SetCreateData(this.ServerId, onvifCreatedData);
            }

            return TaskExtension.VoidTaskResult();
        }


    }
}
