/*
 * Connection handler for an NVR: it obtains an INVRProvider, reads the connection timeout from
 * configuration, and gets the channel from the provider during Initialize. Event URI and time
 * delta requests go to the provider, and on dispose the event handler, PTZ providers, provider and
 * channel are released in that order.
 */
using System.Threading.Tasks;

namespace JALNOBEX.Gateway.NVR.Handlers
{
    using System;
    using System.Timers;
    using Common;
    using Common.Types;
    using Common.Events;
    using Configurations;
    using Gateway.Providers.Contract;

    public class NVRHandler : BaseHandler
    {
        private INVRProvider nvrProvider;

        public NVRHandler(ProviderLocator si, ConnectionData connectionData, Guid providerStrategyId, IEventPublisher eventPublisher) : base(connectionData, eventPublisher)
        {
            // Timeout in seconds from configuration with 60 as the default passed in, stored on
            // ConnectionData before the provider is created or initialized.
            var timeout = Configuration.Get("Configuration/NVR/ConnectionTimeOut", 60);
            ConnectionData.TimeOut = TimeSpan.FromSeconds(timeout);
            nvrProvider = si.CreateProvider<INVRProvider>(providerStrategyId);
        }

        public NVRHandler(INVRProvider nvrProvider, ConnectionData connectionData, IEventPublisher eventPublisher)
            : base(connectionData, eventPublisher)
        {
            var timeout = Configuration.Get("Configuration/NVR/ConnectionTimeOut", 60);
            ConnectionData.TimeOut = TimeSpan.FromSeconds(timeout);
            this.nvrProvider = nvrProvider;
        }

        public async Task Initialize(bool isBigMassageSize)
        {
            // This sets the channel that CreateEventHandler and CreatePtzProvider hand on, so call
            // it before them.
            connectionChannel = await NvrProvider.Initialize(ConnectionData, isBigMassageSize);

        }

        public INVRProvider NvrProvider
        {
            get
            {
                if (nvrProvider == null)
                    throw new NullProviderException("NvrProvider is null");
                return nvrProvider;
            }
        }

        /// <summary>
        /// The channel is uninitialized last, after the objects built on it are released.
        /// </summary>
        protected override void CloseProvider()
        {
            ReleaseEventHandler();
            ReleasePtzProviders();
            nvrProvider?.Dispose();
            connectionChannel?.Uninitialize();
        }

        public override string GetEventUri()
        {
            return NvrProvider.GetEventsUri();
        }

        protected override Task<TimeSpan> GetTimeDelta()
        {
            return NvrProvider.GetTimeDelta();
        }
    }


}
