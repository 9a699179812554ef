/*
 * Wraps a device provider created by strategy id, and sets the connection timeout from
 * configuration before that provider is created. Initialize must run before anything that needs
 * the connection channel. Closing releases the event and PTZ handlers, disposes the provider and
 * then uninitializes the channel.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.Providers.Contract;

namespace JALNOBEX.Gateway.NVR.Handlers
{
	public class DeviceHandler : BaseHandler
	{
		private IDeviceProvider deviceProvider;

		public Guid ProviderId { get; private set; }

		public IDeviceProvider DeviceProvider
		{
			get
			{
				// Callers never get null back; a missing provider surfaces as
				// NullProviderException where it is used.
				if (deviceProvider == null)
					throw new NullProviderException("DeviceProvider is null");
				return deviceProvider;
			}
		}

		internal DeviceHandler(ProviderLocator si, ConnectionData connectionData, Guid providerStrategyId, IEventPublisher eventPublisher)
			: base(connectionData, eventPublisher)
		{
			// The timeout is read in seconds with a default of 30; for example, a configured 10
			// becomes a 10-second TimeSpan.
			var timeOut = Configuration.Get<int>("Configuration/NVR/Devices/ConnectionTimeOut", 30);
			ConnectionData.TimeOut = TimeSpan.FromSeconds(timeOut);
			ProviderId = providerStrategyId;
			deviceProvider = si.CreateProvider<IDeviceProvider>(providerStrategyId);
		}

		public async Task Initialize()
		{
			connectionChannel = await DeviceProvider.Initialize(ConnectionData, false);
		}

		protected override void CloseProvider()
		{
			log.Info("DeviceHandler - CloseProvider Start {0}.", ConnectionData.EndPoint);
			ReleaseEventHandler();
			ReleasePtzProviders();
			deviceProvider?.Dispose();
			connectionChannel?.Uninitialize();
			log.Info("DeviceHandler - CloseProvider Finish {0}.", ConnectionData.EndPoint);
		}

		public override string GetEventUri()
		{
			return DeviceProvider.GetEventsUri();
		}

		protected override Task<TimeSpan> GetTimeDelta()
		{
			return DeviceProvider.GetTimeDelta();
		}
	}
}
