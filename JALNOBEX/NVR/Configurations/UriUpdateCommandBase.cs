/*
 * Fills in a profile's streaming URIs from the device when the database holds none. The profile is
 * read by TargetId. The device is asked for a stream URI only if the stored Uris are empty, and
 * the result is saved only if it is not empty.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;


namespace JALNOBEX.NVR.Configurations
{
   internal class UriUpdateCommandBase : SetCommandBase
    {

        public Guid  tenantId { get; set; }
        public UriUpdateCommandBase(Guid deviceId, OperationInfo operation, DeviceState deviceState) : base(deviceId, operation, "UriRequester", deviceState) { }

        protected override async Task ExecuteCommand(DeviceHandler devHandler, OperationInfo operation)
        {
            var dbProfile = new DBProfile();

            var profile = dbProfile.GetProfile(operation.TargetId);
            if (profile.Uris.IsEmpty())
            {
                StreamingUris uris = await devHandler.DeviceProvider.GetStreamUri(profile.Token);
                // An empty reply leaves the row untouched, so a later run will ask the device
                // again.
                if (!uris.IsEmpty())
                {
                    profile.Uris = uris;
                    dbProfile.SetProfile(profile, true);
                }
            }
        }
    }
}
