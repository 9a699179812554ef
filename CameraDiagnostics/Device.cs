/*
 * Wraps one camera connection for the diagnostic tests. Init builds the connection data from the
 * host settings, creates a publisher with a five-second time span, gets a device handler from the
 * resolved gateway, and tries to create a PTZ provider. LoadDeviceData reads the device
 * configuration once and keeps it. CreateAsProfiles and a first RegisterToEvents both need that
 * kept data, so LoadDeviceData must run before them. Dispose clears the kept data, unregisters
 * events, disposes the publisher and releases the event handler.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Event;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using EventHandler = JALNOBEX.Gateway.NVR.Handlers.EventHandler;

namespace CameraDiagnostics
{
    public class Device: IDisposable
    {
        private IEventPublisher publisher;

        public ConnectionData connectionData;
        OnvifDeviceData deviceData;


        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Https { get; set; }

        public bool AddAsProfiles { get; set; } = true;
        public Guid ProviderIdentifier { get; set; }

        public ServiceVersion PreferedVersion { get; set; } = ServiceVersion.Media1;

		public DeviceHandler deviceHandler { get; private set; }
        public async Task Init()
        {
			// connectionData is public and shared. Tests switch its credentials through
			// UpdateCredentials, and LoadDeviceData reads Username and Password from it at the
			// moment of the call.
			connectionData = new ConnectionData(new EndPoint() { Host = Host, Port = Port, Secured=Https }, UserName, Password, PreferedVersion);
            publisher = new SupressedEventPublisher(new EventPublisher(), TimeSpan.FromSeconds(5));
            deviceHandler = await TenantLocator.Resolve<BaseGateway>().CreateDeviceHandler(connectionData, ProviderIdentifier, publisher);
            try
            {
                // A failure here is swallowed, so devices without PTZ still finish Init.
                // GetPtzProvider later looks up the provider under the same Guid.Empty key.
                deviceHandler.CreatePtzProvider(Guid.Empty, ProviderIdentifier);
            }
            catch (Exception)
            {
                return;//no ptz
            }
        }

        /// <summary>
        /// Loads all configuration from the device and saves in a cache instance. you can retrive the information from the returned data.
        /// </summary>
        public async Task<OnvifDeviceData> LoadDeviceData()
        {
            // Only the first call contacts the device; later calls return the same instance.
            // Dispose sets the field back to null, so the next call after it loads again.
            if (deviceData == null)
            {
                deviceData = new OnvifDeviceData(deviceHandler, connectionData.EndPoint);
                await deviceData.LoadDeviceData(Guid.NewGuid(), new User() { Name = connectionData.Username, Password = connectionData.Password }, Guid.NewGuid().ToString(), AddAsProfiles, ProviderIdentifier, connectionData.PreferredServiceVersion);
            }
            return deviceData;
		}

        public async Task CreateAsProfiles()
        {
            // Does nothing when LoadDeviceData has not run yet.
            if (deviceData != null)
                await deviceData.CreateAsProfiles();
        }

        public IPTZProvider GetPtzProvider()
        {
            return deviceHandler.GetPtzProvider(Guid.Empty);
        }

		public void RegisterToEvents(EventModes? mode = null)
		{
			if (!deviceHandler.DeviceProvider.SuportedServices.IsEventsSupported)
				return;
            EventHandler handler;
            // An existing handler is reused once events are initialized. Otherwise a new one is
            // built, and building it throws if LoadDeviceData has not run.
            if (!deviceHandler.IsEventInit)
                handler = CreateEventHandler(mode);
            else
                handler = deviceHandler.EventHandler;
            handler?.Register(out var _);
        }

        private EventHandler CreateEventHandler(EventModes? mode)
        {
            var translator = new DeviceEventsTranslator();

            // One device id is shared by every source handed to the translator, while each source
            // gets a fresh Id. These assignments overwrite ids on the objects held in deviceData.
            var devId = Guid.NewGuid();

            if(deviceData==null)
                throw new Exception("CreateEventHandler failed - deviceData is empty");

			deviceData.VideoSorces.ForEach(x =>
			{
				x.DeviceId = devId;
				x.Id = System.Guid.NewGuid();
			});
			translator.AddSources(deviceData.VideoSourceConfigurations);

			deviceData.AudioSorces.ForEach(x =>
			{
				x.DeviceId = devId;
				x.Id = System.Guid.NewGuid();
			});
			translator.AddSources(deviceData.AudioSourceConfiguration);

			deviceData.DigitalInputs.ForEach(x =>
			{
				x.DeviceId = devId;
				x.Id = System.Guid.NewGuid();
			});
			translator.AddSources(deviceData.DigitalInputs);

			deviceData.Relays.ForEach(x =>
			{
				x.DeviceId = devId;
				x.Id = System.Guid.NewGuid();
			});
			translator.AddSources(deviceData.Relays);
			return deviceHandler.CreateEventHandler(devId, translator, ProviderIdentifier, mode);
        }

        public void UnregisterEvents()
        {
            if (deviceHandler != null && deviceHandler.IsEventInit)
                deviceHandler.EventHandler.Unregister();
        }
		public void Dispose()
		{
            // Events are unregistered before the publisher is disposed, and the handler is
            // released last.
            deviceData = null;
            UnregisterEvents();
			publisher?.Dispose();
            deviceHandler?.ReleaseEventHandler();
		}
	}
}
