/*
 * Asks the tenant's BaseGateway to restart the stream of each listed profile for one media type,
 * then hands the same device handler to the next command in the chain. The handler is not used for
 * the restarts themselves.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    class ResetStreamsCommand : ICommand
    {
        private readonly Guid[] profilesId;
        private readonly MediaType mediaType;

        public ICommand NextCommand { get; set; }
        public Guid DeviceId { get; private set; }
 
        public ResetStreamsCommand(Guid deviceId, Guid[] profilesId, MediaType mediaType)
        {
            this.profilesId = profilesId;
            this.mediaType = mediaType;
            DeviceId = deviceId;
        }

        public async Task Execute(DeviceHandler devHandler)
        {
            // A null profile array skips the restarts, but the next command still runs.
            if (profilesId != null)
            {
                BaseGateway baseGateway = TenantLocator.Resolve<BaseGateway>();
               
                foreach (var profileId in profilesId) 
                {
                    baseGateway.RestartStream(mediaType,profileId.ToString());
                }
            }

            // The chain continues even when no streams were restarted.
            if (NextCommand != null)
                await NextCommand.Execute(devHandler);
        }


    }
}
