/*
 * Wraps one ONVIF camera as a set of SOAP service channel wrappers and gives each service a
 * dispatcher that passes its channel to a caller's delegate. Initialize hooks connection-data
 * change events and builds the device service URI from the endpoint. It then creates every wrapper
 * with a factory and reads the camera's clock offset, service addresses and device information.
 * The factories read Services when they run, so channels other than the device ones need Services
 * filled first. Reset closes every channel in the background, and the two event subscription
 * channels are built on demand from data the caller passes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Onvif.Contract.Analytics;
using JALNOBEX.Onvif.Contract.Device;
using JALNOBEX.Onvif.Contract.DeviceIO;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.Onvif.Contract.Imaging;
using JALNOBEX.Onvif.Contract.Media;
using JALNOBEX.Onvif.Contract.Media2;
using JALNOBEX.Onvif.Contract.PTZ;
using JALNOBEX.Onvif.Contract.Recording;
using JALNOBEX.Onvif.Contract.Rule;
using JALNOBEX.Onvif.Contract.Schedule;
using JALNOBEX.Onvif.Contract.Search;
using JALNOBEX.Onvif.Contract.Types;
using DateTime = System.DateTime;
using User = JALNOBEX.Common.Types.User;
using JALNOBEX.Onvif.WCF;
using JALNOBEX.Common.Utilities;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Implements the connection channel for one camera. Every public dispatcher forwards to the
    /// base DispatchAsync with one of the channel fields below.
    /// </summary>
    public class DeviceWCFClient : BaseWCFClient, IConnectionChannel, IDisposable
    {
        #region Data members
        /// <summary>
        /// Passed to the channel factories of the device extension, Media, Media2 and media
        /// extension services only. Every other SOAP 1.2 service channel is built with false.
        /// </summary>
        private readonly bool isBigReceivedMessageSize;

        /// <summary>
        /// Set to 1 by the first Initialize through Interlocked.Exchange. It goes back to 0 when
        /// Initialize fails or Uninitialize completes, and Uninitialize reads it to skip work when
        /// nothing was initialized.
        /// </summary>
        private int initialized;
        /// <summary>
        /// Guard for Uninitialize. It is exchanged to 1 on its first run and cleared at the start
        /// of each Initialize.
        /// </summary>
        private int disposed;

        /// <summary>
        /// Device service channel secured with the shared wcfSecurity settings. It serves device
        /// information, capabilities and services, and is the second attempt for reading the camera
        /// time.
        /// </summary>
        private IWCFChannel<DeviceClient> deviceClient;
        /// <summary>
        /// Same device service address, built with SecurityKind.None and without the shared
        /// wcfSecurity object. GetTimeDelta tries it first.
        /// </summary>
        private IWCFChannel<DeviceClient> deviceNoPassClient;
        private IWCFChannel<DeviceExtensionClient> deviceExtClient;
        private IWCFChannel<ScheduleControlExtensionClient> scheduleClient;
        private IWCFChannel<ImagingPortClient> imagingClient;
        private IWCFChannel<SearchPortClient> searchClient;
        private IWCFChannel<SearchPortExtentionClient> searchExtClient;
        private IWCFChannel<RecordingPortExtensionClient> recordingExtClient;
        private IWCFChannel<RuleEnginePortClient> ruleEngineClient;
        private IWCFChannel<AnalyticsEnginePortClient> analyticsEngineClient;
        private IWCFChannel<Media2Client> media2Client;
        private IWCFChannel<MediaClient> mediaClient;
        private IWCFChannel<MediaExtensionClient> mediaExtClient;
        private IWCFChannel<PTZClient> ptzClient;
        private IWCFChannel<DeviceIOPortClient> deviceIoClient;
        private IWCFChannel<EventClientEx> eventsExtClient;
        private IWCFChannel<EventServiceClient> eventsClient;
        /// <summary>
        /// It is a part of subscription service
        /// The URI endpoint comes from EventClient.CreatePullPoint* result.
        /// </summary>
        private IWCFChannel<SubscriptionManagerClient> subscriptionManagerClient;
        /// <summary>
        /// This client is used for getting pull messages if pull point supported.
        /// The URI endpoint comes from SubscriptionManagerClient.Create* result.
        /// </summary>
        private IWCFChannel<JALNOBEX.Onvif.Contract.Events.PullPointSubscriptionClient> eventsPullPointSubscriptionClient;
        /// <summary>
        /// Address and reference parameters that subscriptionManagerClient was last built from. It
        /// starts as the default struct, with both fields null.
        /// </summary>
        private EventSubscribeData SubscriptionManagerClientData;
        /// <summary>
        /// Same as SubscriptionManagerClientData, but for eventsPullPointSubscriptionClient.
        /// </summary>
        private EventSubscribeData eventsPullPointSubscriptionClientData;

        /// <summary>
        /// Guard for the IDisposable pattern, kept separate from the disposed field that
        /// Uninitialize uses.
        /// </summary>
        private bool disposedValue;
        #endregion

        #region Public Properties
        /// <summary>
        /// Service addresses reported by the camera. It is null until Initialize reaches
        /// GetServicesAndCapabilities and is replaced by Refresh; the channel factories read it
        /// each time they run.
        /// </summary>
        public OnvifServicesData Services { get; set; }
        /// <summary>
        /// Null until Initialize finishes GetDeviceInformation. ModelName, Firmware and
        /// IsIQeyeDevice dereference it and throw NullReferenceException before then.
        /// </summary>
        public DeviceInfo DeviceInfo { get; private set; }
        public string uriPrefix { get; private set; }
        /// <summary>
        /// The vendor name is lowered before the search, so any casing of iqeye anywhere in the
        /// name matches.
        /// </summary>
        public bool IsIQeyeDevice => !string.IsNullOrEmpty(DeviceInfo.VendorName) && DeviceInfo.VendorName.ToLower().Contains("iqeye");
        public string ModelName => DeviceInfo.ModelName;
        public string EndPoint => connectionData.EndPoint.ToString();
        public string Firmware => DeviceInfo.Firmware;
        protected string deviceClientUri => string.Format("{0}onvif/device_service", uriPrefix);
        /// <summary>
        /// Read through wcfSecurity each time a channel factory runs, not captured when the factory
        /// is created.
        /// </summary>
        private SecurityKind securityKind => wcfSecurity.Kind;
        private bool RemoveSecurityHeader => wcfSecurity.RemoveSecurityHeader;
        /// <summary>
        /// A single security settings object shared by every channel wrapper except
        /// deviceNoPassClient. It is also the source of securityKind and RemoveSecurityHeader.
        /// </summary>
        private WcfSecurity wcfSecurity = new WcfSecurity();
        #endregion
        #region ctor
        /// <summary>
        /// Only stores its arguments. No channel is created and no camera call is made until
        /// Initialize.
        /// </summary>
        public DeviceWCFClient(ConnectionData connectionData, ILogger log, bool isBigReceivedMessageSize)
        {
            this.log = log;
            this.connectionData = connectionData;
            this.isBigReceivedMessageSize = isBigReceivedMessageSize;
        }
        #endregion

        public async Task Initialize()
        {
            // Only one call runs. Any later or concurrent call returns at once, even while the
            // first is still awaiting the camera. A call that fails clears the flag so a later
            // call can run again.
            if (Interlocked.Exchange(ref initialized, 1) == 1)
            {
                return;
            }
            // Cleared here so that the next Uninitialize can run once again after a new
            // Initialize.
            disposed = 0;
            // Both handlers only call Reset. They are removed again on failure and in
            // Uninitialize, so each successful Initialize leaves one subscription of each.
            connectionData.EndPointChanged += OnConnectionDataChange;
            connectionData.passwordChanged += ConnectionData_passwordChanged;

            try
            {
                // Only the Secured flag, host and port of the endpoint are used. The scheme is
                // https only when Secured is true.
                var uriBuilder = new UriBuilder(connectionData.EndPoint.Secured ? "https" : "http", connectionData.EndPoint.Host, connectionData.EndPoint.Port);

                uriPrefix = uriBuilder.ToString();
                log.Info(string.Format("Device initialization (onvif provider) for {0} started...", deviceClientUri));
                // Creates the wrappers with their factories. Factories that read Services would
                // throw NullReferenceException if run before Services is assigned below, so only
                // the device service channels are usable until then.
                InitializeClients();

                // Computed before the authenticated calls that follow. GetServicesAndCapabilities
                // computes it again before its own requests.
                connectionData.TimeDelta = await GetTimeDelta();

                // An exception from the secured capabilities request ends Initialize through the
                // catch below. A failed services request on its own does not.
                Services = await this.GetServicesAndCapabilities();
                DeviceInfo = await this.GetDeviceInformation();
            }
            catch
            {
                // Unhooks the handlers added above and closes any channels in the background, so a
                // retry starts from the same state as a first call.
                connectionData.EndPointChanged -= OnConnectionDataChange;
                connectionData.passwordChanged -= ConnectionData_passwordChanged;
                Reset();
                initialized = 0;
                throw;
            }
        }

        /// <summary>
        /// Re-reads the clock offset and service addresses without replacing the channel wrappers.
        /// Any factory invoked after this reads the new Services.
        /// </summary>
        public async Task Refresh()
        {
            Services = await GetServicesAndCapabilities();
        }

        /// <summary>
        /// Returns a completed task in every case. The channels are closed by Reset on a background
        /// task that may still be running when this returns.
        /// </summary>
        public Task Uninitialize()
        {
            // Initialize clears disposed, so only the first Uninitialize after each Initialize
            // does any work. A later Uninitialize returns at once until Initialize runs again.
            if (initialized == 0 || Interlocked.Exchange(ref disposed, 1) == 1)
            {
                return Task.CompletedTask;
            }

            // After unhooking, endpoint and password changes no longer trigger Reset for this
            // instance.
            connectionData.EndPointChanged -= OnConnectionDataChange;
            connectionData.passwordChanged -= ConnectionData_passwordChanged;

            Reset();

            initialized = 0;

            return Task.CompletedTask;
        }

        #region Connection Data Update

        /// <summary>
        /// A password change only closes the channels. The wrappers stay in their fields and serve
        /// later dispatches.
        /// </summary>
        private void ConnectionData_passwordChanged()
        {
            Reset();
        }

        /// <summary>
        /// Handled the same as a password change. uriPrefix is not rebuilt here; only Initialize
        /// sets it.
        /// </summary>
        private void OnConnectionDataChange(object sender, EndPointChangedEventArgs endPointChangedEventArgs)
        {
            Reset();
        }
        #endregion
        /// <summary>
        /// Closes every channel on a thread-pool task and returns before the closing ends, so
        /// callers cannot await it. The fields keep their wrappers.
        /// </summary>
        protected override void Reset()
        {
            _ = Task.Run(() =>
            {
                // One try covers every Close. An exception from one channel is logged at Verbose
                // level with only its message, and the channels after it in this list are left
                // unclosed for this run.
                try
                {
                    deviceClient?.Close();
                    deviceNoPassClient?.Close();
                    deviceExtClient?.Close();
                    mediaClient?.Close();
                    media2Client?.Close();
                    mediaExtClient?.Close();
                    ptzClient?.Close();
                    deviceIoClient?.Close();
                    scheduleClient?.Close();
                    imagingClient?.Close();
                    searchClient?.Close();
                    searchExtClient?.Close();
                    recordingExtClient?.Close();
                    ruleEngineClient?.Close();
                    analyticsEngineClient?.Close();
                    eventsExtClient?.Close();
                    eventsClient?.Close();
                    subscriptionManagerClient?.Close();
                    eventsPullPointSubscriptionClient?.Close();
                }
                catch (Exception ex)
                {
                    log.Verbose(string.Format("ONVIFDeviceProvider - DeviceWCFClient, Reset Error host:{0} ex:{1}", connectionData.EndPoint, ex.Message));
                }
            });
        }
        #region Functions

        /// <summary>
        /// Resolves a service URI through connectionData.GetEndpointAddress. The two subscription
        /// channels build their EndpointAddress directly instead.
        /// </summary>
        private System.ServiceModel.EndpointAddress GetEndpoint(String uri)
        {
            return connectionData.GetEndpointAddress(uri);
        }

        /// <summary>
        /// Assigns a new wrapper to every service field except the two subscription channels. Each
        /// factory lambda captures this, so the address, security kind and header setting are read
        /// when the factory runs rather than here.
        /// </summary>
        private void InitializeClients()
        {
            // This is a process-wide ServicePointManager setting. It stops the Expect:
            // 100-continue header for HTTP requests across the whole process, not only for this
            // camera.
            System.Net.ServicePointManager.Expect100Continue = false;

            #region Device Service
            // Every service except events uses a SOAP 1.2 channel. The third argument takes either
            // isBigReceivedMessageSize or false.
            this.deviceClient = new WCFChannel<DeviceClient, AsyncDeviceContract>(() =>
            OnvifHelper.CreateSoap12Channel<DeviceClient, AsyncDeviceContract>(this.GetEndpoint(deviceClientUri), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            this.deviceNoPassClient = new WCFChannel<DeviceClient, AsyncDeviceContract>(() =>
            OnvifHelper.CreateSoap12Channel<DeviceClient, AsyncDeviceContract>(this.GetEndpoint(deviceClientUri), connectionData, false, SecurityKind.None, RemoveSecurityHeader));

            this.deviceExtClient = new WCFChannel<DeviceExtensionClient, DeviceExtensionContract>(() =>
            OnvifHelper.CreateSoap12Channel<DeviceExtensionClient, DeviceExtensionContract>(this.GetEndpoint(deviceClientUri + "Ext"), connectionData, this.isBigReceivedMessageSize, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Schedule Service
            // ScheduleExtXAddr is set only by GetServices when the camera lists the matching
            // vendor namespace. The capabilities fallback never fills it.
            this.scheduleClient = new WCFChannel<ScheduleControlExtensionClient, ScheduleControlExtensionContract>(() =>
            OnvifHelper.CreateSoap12Channel<ScheduleControlExtensionClient, ScheduleControlExtensionContract>(this.GetEndpoint(this.Services.ScheduleExtXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Imaging Service
            this.imagingClient = new WCFChannel<ImagingPortClient, AsyncImagingPortContract>(() =>
            OnvifHelper.CreateSoap12Channel<ImagingPortClient, AsyncImagingPortContract>(this.GetEndpoint(this.Services.ImagingXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Search Service
            this.searchClient = new WCFChannel<SearchPortClient, AsyncSearchPortContract>(() =>
            OnvifHelper.CreateSoap12Channel<SearchPortClient, AsyncSearchPortContract>(this.GetEndpoint(this.Services.SearchXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);

            this.searchExtClient = new WCFChannel<SearchPortExtentionClient, SearchPortExtensionContract>(() =>
            OnvifHelper.CreateSoap12Channel<SearchPortExtentionClient, SearchPortExtensionContract>(this.GetEndpoint(this.Services.SearchExtXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Recording Service
            this.recordingExtClient = new WCFChannel<RecordingPortExtensionClient, RecordingPortExtensionContract>(() =>
            OnvifHelper.CreateSoap12Channel<RecordingPortExtensionClient, RecordingPortExtensionContract>(this.GetEndpoint(this.Services.RecordingExtXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Rule Service
            this.ruleEngineClient = new WCFChannel<RuleEnginePortClient, AsyncRuleEnginePortContract>(() =>
            OnvifHelper.CreateSoap12Channel<RuleEnginePortClient, AsyncRuleEnginePortContract>(this.GetEndpoint(this.Services.RuleExtXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Analytics Service
            this.analyticsEngineClient = new WCFChannel<AnalyticsEnginePortClient, AsyncAnalyticsEnginePortContract>(() =>
            OnvifHelper.CreateSoap12Channel<AnalyticsEnginePortClient, AsyncAnalyticsEnginePortContract>(this.GetEndpoint(this.Services.AnalyticsXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Media2 Service
            // Media2XAddr comes only from GetServices, because the capabilities fallback neither
            // maps nor copies it.
            this.media2Client = new WCFChannel<Media2Client, AsyncMedia2Contract>(() =>
            OnvifHelper.CreateSoap12Channel<Media2Client, AsyncMedia2Contract>(this.GetEndpoint(this.Services.Media2XAddr), connectionData, this.isBigReceivedMessageSize, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Media Service
            this.mediaClient = new WCFChannel<MediaClient, AsyncMediaContract>(() =>
            OnvifHelper.CreateSoap12Channel<MediaClient, AsyncMediaContract>(this.GetEndpoint(this.Services.MediaXAddr), connectionData, this.isBigReceivedMessageSize, this.securityKind, RemoveSecurityHeader), wcfSecurity);

            // Built from MediaXAddr with Ext appended. The MediaExtXAddr recorded by GetServices
            // is not used here.
            this.mediaExtClient = new WCFChannel<MediaExtensionClient, MediaExtensionContract>(() =>
            OnvifHelper.CreateSoap12Channel<MediaExtensionClient, MediaExtensionContract>(this.GetEndpoint(this.Services.MediaXAddr + "Ext"), connectionData, this.isBigReceivedMessageSize, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region Ptz Service
            this.ptzClient = new WCFChannel<PTZClient, AsyncPTZContract>(() =>
            OnvifHelper.CreateSoap12Channel<PTZClient, AsyncPTZContract>(this.GetEndpoint(this.Services.PTZXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion
            #region DeviceIO Service
            this.deviceIoClient = new WCFChannel<DeviceIOPortClient, AsyncDeviceIOPortContract>(() =>
            OnvifHelper.CreateSoap12Channel<DeviceIOPortClient, AsyncDeviceIOPortContract>(this.GetEndpoint(this.Services.DeviceIOXAddr), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);
            #endregion

            #region Event Service
            // The address is EventXAddr with Ext appended. If EventXAddr is null, the
            // concatenation yields just "Ext".
            this.eventsExtClient = new WCFChannel<EventClientEx, IEventServiceExtension>(() =>
            OnvifHelper.CreateSoap12Channel<EventClientEx, IEventServiceExtension>(this.GetEndpoint(Services.EventXAddr + "Ext"), connectionData, false, this.securityKind, RemoveSecurityHeader), wcfSecurity);

            // Unlike the SOAP 1.2 channels above, the event service uses a WS-Addressing channel
            // with connectionData.TimeOut and no reference parameters.
            this.eventsClient = new WCFChannel<EventServiceClient, IEventService>(() =>
            OnvifHelper.CreateWsAddresingChannel<EventServiceClient, IEventService>(this.GetEndpoint(Services.EventXAddr), connectionData, this.securityKind, RemoveSecurityHeader, connectionData.TimeOut, null, false), wcfSecurity);
            #endregion
        }

        /// <summary>
        /// Rebuilds the subscription manager channel only when the address or reference parameters
        /// differ from the last ones used; identical data keeps the current channel. Reset and
        /// Uninitialize close this channel but leave the stored data, so a later call with the same
        /// data does not replace it.
        /// </summary>
        public void InitializeSubscriptionManagerClient(EventSubscribeData eventSubscribeData)
        {
            // endpointAddr is compared by string value and parameters with !=. On the first call
            // both stored fields are null, so data with a non-null address or parameters builds a
            // channel.
            if (eventSubscribeData.endpointAddr != SubscriptionManagerClientData.endpointAddr
                || eventSubscribeData.parameters != SubscriptionManagerClientData.parameters)
            {
                SubscriptionManagerClientData = eventSubscribeData;
                // The old channel is closed synchronously before the field is pointed at the new
                // wrapper.
                subscriptionManagerClient?.Close();
                subscriptionManagerClient = new WCFChannel<SubscriptionManagerClient, ISubscriptionManager>(() =>
                OnvifHelper.CreateWsAddresingChannel<SubscriptionManagerClient, ISubscriptionManager>(
                    new System.ServiceModel.EndpointAddress(eventSubscribeData.endpointAddr),
                    connectionData, this.securityKind, RemoveSecurityHeader, connectionData.TimeOut,
                    eventSubscribeData.parameters, false), wcfSecurity);
            }
        }

        /// <summary>
        /// Follows the same rebuild rule as InitializeSubscriptionManagerClient, for the channel
        /// that pulls event messages.
        /// </summary>
        public void InitializePullPointSubscriptionClient(EventSubscribeData eventSubscribeData)
        {
            if (eventSubscribeData.endpointAddr != eventsPullPointSubscriptionClientData.endpointAddr
                || eventSubscribeData.parameters != eventsPullPointSubscriptionClientData.parameters
                )
            {
                eventsPullPointSubscriptionClientData = eventSubscribeData;
                eventsPullPointSubscriptionClient?.Close();
                // Uses a fixed two-minute timeout, whereas the subscription manager channel uses
                // connectionData.TimeOut.
                eventsPullPointSubscriptionClient = new WCFChannel<JALNOBEX.Onvif.Contract.Events.PullPointSubscriptionClient, IPullPointSubscription>(() =>
                OnvifHelper.CreateWsAddresingChannel<JALNOBEX.Onvif.Contract.Events.PullPointSubscriptionClient, IPullPointSubscription>(
                    new System.ServiceModel.EndpointAddress(eventSubscribeData.endpointAddr),
                    connectionData, this.securityKind, RemoveSecurityHeader, TimeSpan.FromMinutes(2), eventSubscribeData.parameters, false), wcfSecurity);
            }
        }

        #endregion
        #region Dispatchers
        /// <summary>
        /// Each dispatcher passes its channel field and the caller's operation name to the base
        /// DispatchAsync. The subscription dispatchers pass null until their Initialize method has
        /// built a channel.
        /// </summary>
        public async Task DeviceNoPassDispatchAsync(Func<DeviceClient, Task> func, String exMsg)
        {
            await DispatchAsync<DeviceClient>(deviceNoPassClient, func, exMsg);
        }

        public async Task DeviceDispatchAsync(Func<DeviceClient, Task> func, String exMsg)
        {
            await DispatchAsync<DeviceClient>(deviceClient, func, exMsg);
        }

        public async Task DeviceExtDispatchAsync(Func<DeviceExtensionClient, Task> func, String exMsg)
        {
            await DispatchAsync<DeviceExtensionClient>(deviceExtClient, func, exMsg);
        }

        public async Task ScheduleExtDispatchAsync(Func<ScheduleControlExtensionClient, Task> func, String exMsg)
        {
            await DispatchAsync<ScheduleControlExtensionClient>(scheduleClient, func, exMsg);
        }

        public async Task ImagingDispatchAsync(Func<ImagingPortClient, Task> func, String exMsg)
        {
            await DispatchAsync<ImagingPortClient>(imagingClient, func, exMsg);
        }

        public async Task SearchDispatchAsync(Func<SearchPortClient, Task> func, String exMsg)
        {
            await DispatchAsync<SearchPortClient>(searchClient, func, exMsg);
        }

        public async Task SearchExtDispatchAsync(Func<SearchPortExtentionClient, Task> func, String exMsg)
        {
            await DispatchAsync<SearchPortExtentionClient>(searchExtClient, func, exMsg);
        }

        public async Task RecordingExtDispatchAsync(Func<RecordingPortExtensionClient, Task> func, String exMsg)
        {
            await DispatchAsync<RecordingPortExtensionClient>(recordingExtClient, func, exMsg);
        }

        public async Task RuleDispatchAsync(Func<RuleEnginePortClient, Task> func, String exMsg)
        {
            await DispatchAsync<RuleEnginePortClient>(ruleEngineClient, func, exMsg);
        }

        public async Task AnalyticsDispatchAsync(Func<AnalyticsEnginePortClient, Task> func, String exMsg)
        {
            await DispatchAsync<AnalyticsEnginePortClient>(analyticsEngineClient, func, exMsg);
        }

        public async Task Media2DispatchAsync(Func<Media2Client, Task> func, String exMsg)
        {
            await DispatchAsync<Media2Client>(media2Client, func, exMsg);
        }

        public async Task MediaDispatchAsync(Func<MediaClient, Task> func, String exMsg)
        {
            await DispatchAsync<MediaClient>(mediaClient, func, exMsg);
        }

        public async Task MediaExtDispatchAsync(Func<MediaExtensionClient, Task> func, String exMsg)
        {
            await DispatchAsync<MediaExtensionClient>(mediaExtClient, func, exMsg);
        }

        public async Task PtzDispatchAsync(Func<PTZClient, Task> func, String exMsg)
        {
            await DispatchAsync<PTZClient>(ptzClient, func, exMsg);
        }

        public async Task DeviceIoDispatchAsync(Func<DeviceIOPortClient, Task> func, String exMsg)
        {
            await DispatchAsync<DeviceIOPortClient>(deviceIoClient, func, exMsg);
        }

        /// <summary>
        /// Use this for Creating Subscription : eventsExtClient.CreatePullPointSubscription
        /// </summary>
        public async Task EventsExtDispatchAsync(Func<EventClientEx, Task> func, String exMsg)
        {
            await DispatchAsync<EventClientEx>(eventsExtClient, func, exMsg);
        }

        /// <summary>
        /// Use this for Creating Subscription : eventClient.CreatePullPointSubscription
        /// </summary>
        public async Task EventDispatchAsync(Func<EventServiceClient, Task> func, String exMsg)
        {
            await DispatchAsync<EventServiceClient>(eventsClient, func, exMsg);
        }
        /// <summary>
        /// Use this to renew, unsubscribe. Access to event dispatcher obtained by eventsExtClient.CreatePullPointSubscription.SubscriptionReference.Address.Value
        /// </summary>
        public async Task SubscriptionManagerEventDispatchAsync(Func<SubscriptionManagerClient, Task> func, String exMsg)
        {
            await DispatchAsync<SubscriptionManagerClient>(subscriptionManagerClient, func, exMsg);
        }
        /// <summary>
        /// Use this for pulling event notifications from device. Access to event dispatcher obtained by eventsExtClient.CreatePullPointSubscription.SubscriptionReference
        /// </summary>
        public async Task PullPointEventDispatchAsync(Func<JALNOBEX.Onvif.Contract.Events.PullPointSubscriptionClient, Task> func, String exMsg)
        {
            await DispatchAsync<JALNOBEX.Onvif.Contract.Events.PullPointSubscriptionClient>(eventsPullPointSubscriptionClient, func, exMsg);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Function qurering the onvif device for the current time
        /// https://www.onvif.org/ver10/schema/onvif.xsd
        ///            <xs:complexType name="Time">
        ///     <xs:sequence>
        ///         <xs:element name="Hour" type="xs:int" minOccurs="1" maxOccurs="1"/>
        ///         <xs:element name="Minute" type="xs:int" minOccurs="1" maxOccurs="1"/>
        ///         <xs:element name="Second" type="xs:int" minOccurs="1" maxOccurs="1"/>
        ///     </xs:sequence>
        /// </xs:complexType>
        /// <xs:complexType name="DateTime">
        ///     <xs:sequence>
        ///         <xs:element name="Time" type="tt:Time" minOccurs="1" maxOccurs="1"/>
        ///         <xs:element name="Date" type="tt:Date" minOccurs="1" maxOccurs="1"/>
        ///     </xs:sequence>
        /// </xs:complexType>
        /// </summary>
        /// <returns>Amount of time the camera's UTC time is ahead of the local UTC time, or zero if within 5 seconds</returns>
        ///
        public async Task<TimeSpan> GetTimeDelta()
        {
            // Filled by whichever request succeeds. It stays null if that request returns no
            // value.
            SystemDateTime cameraTime = null;
            // Local time is taken before the request is sent, so the time until the camera reads
            // its clock counts as the camera being ahead.
            DateTime localUtcTime = DateTime.UtcNow;
            TimeSpan timeDelta = TimeSpan.Zero;

            bool isSucceedGetTime = false;
            try
            {
                // Any exception from the unsecured channel is swallowed and the secured channel is
                // tried next. Exceptions from the secured channel propagate to the caller.
                await DeviceNoPassDispatchAsync(async (dispatcher) =>
                {
                    cameraTime = await dispatcher.GetSystemDateAndTime();
                }, "GetSystemDateAndTime");
                isSucceedGetTime = true;
            }
            catch (Exception)
            {
            }
            // Skipped when the unsecured call returned without throwing, even if it left
            // cameraTime null. That case ends with a zero offset.
            if (!isSucceedGetTime)
            {
                await DeviceDispatchAsync(async (dispatcher) =>
                {
                    cameraTime = await dispatcher.GetSystemDateAndTime();
                }, "GetSystemDateAndTime");
            }
            if (cameraTime != null)
            {
                // The camera reports whole seconds only, so a sub-second difference becomes part
                // of the delta. Out-of-range fields make this constructor throw
                // ArgumentOutOfRangeException.
                DateTime cameraUtcTime = new DateTime(
                    cameraTime.UTCDateTime.Date.Year,
                    cameraTime.UTCDateTime.Date.Month,
                    cameraTime.UTCDateTime.Date.Day,
                    cameraTime.UTCDateTime.Time.Hour,
                    cameraTime.UTCDateTime.Time.Minute,
                    cameraTime.UTCDateTime.Time.Second,
                    DateTimeKind.Utc);

                // Offsets up to 5 seconds are ignored
                timeDelta = cameraUtcTime - localUtcTime;
                // Duration makes the test symmetric. With camera 12:00:10, local 12:00:02 gives +8
                // s and local 12:00:18 gives -8 s; both are returned. Local 12:00:05 gives +5 s,
                // which is not greater than five, so zero is returned.
                if (timeDelta.Duration() > new TimeSpan(0, 0, 5))
                {
                    return timeDelta;
                }
            }
            // Reached when no time was read or the offset is within five seconds.
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Merges the ONVIF services list with the older capabilities structure. The services list
        /// is preferred, and six missing addresses are filled from capabilities.
        /// </summary>
        private async Task<OnvifServicesData> GetServicesAndCapabilities()
        {
            // Recomputed here as well, so Refresh also updates the clock offset before its address
            // requests.
            connectionData.TimeDelta = await GetTimeDelta();

            // GetServices logs its own failures and returns null. GetCapabilities does not catch,
            // so its exception ends this method even when the services list was read.
            var device = await this.GetServices(true);
            var capabilities = await GetCapabilities(new CapabilityCategory[] { CapabilityCategory.All });

            // Without a services list, the capabilities result is used as is. It may itself be
            // null and never has the Media2 or vendor extension addresses.
            if (device == null)
            {
                return capabilities;
            }
            if (capabilities != null)
            {
                // Only these six addresses fall back to capabilities. Media2, recording, search,
                // analytics and the rest keep what GetServices found or stay null.
                if (device.DeviceXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get DeviceXAddr from Capabilities");
                    device.DeviceXAddr = capabilities.DeviceXAddr;
                }

                if (device.EventXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get EventXAddr from Capabilities");
                    device.EventXAddr = capabilities.EventXAddr;
                }

                if (device.ImagingXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get ImagingXAddr from Capabilities");
                    device.ImagingXAddr = capabilities.ImagingXAddr;
                }

                if (device.MediaXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get MediaXAddr from Capabilities");
                    device.MediaXAddr = capabilities.MediaXAddr;
                }

                if (device.PTZXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get PTZXAddr from Capabilities");
                    device.PTZXAddr = capabilities.PTZXAddr;
                }

                if (device.DeviceIOXAddr == null)
                {
                    log.Warn("ONVIFDeviceProvider - GetServicesAndCapabilities, get DeviceIOXAddr from Capabilities");
                    device.DeviceIOXAddr = capabilities.DeviceIOXAddr;
                }
            }

            return device;
        }

        /// <summary>
        /// Copies manufacturer, model, firmware and serial number from the camera's answer into a
        /// new DeviceInfo. It adds the user name and password that connectionData holds at call
        /// time.
        /// </summary>
        public async Task<DeviceInfo> GetDeviceInformation()
        {
            DeviceInfo devInfo = null;
            await DeviceDispatchAsync(async (dispatcher) =>
            {
                var info = await dispatcher.GetDeviceInformation(new GetDeviceInformationRequest());

                devInfo = new DeviceInfo
                {
                    Firmware = info.FirmwareVersion,
                    ModelName = info.Model,
                    VendorName = info.Manufacturer,
                    User = new User() { Name = connectionData.Username, Password = connectionData.Password},
                    SerialNumber = info.SerialNumber
                };
            }, "GetDeviceInformation");
            return devInfo;
        }

        /// <summary>
        /// Maps each section's XAddr using null-conditional access, so a missing section yields a
        /// null address. Returns null when the camera returns no capabilities.
        /// </summary>
        private async Task<OnvifServicesData> GetCapabilities(CapabilityCategory[] categories)
        {
            JALNOBEX.Onvif.Contract.Types.Capabilities res = null;
            await DeviceDispatchAsync(async (dispatcher) =>
            {
                res = await dispatcher.GetCapabilities(categories);
            }, "GetCapabilities");

            if (res == null)
            {
                return null;
            }

            // Device IO, recording, search, replay, receiver and analytics device addresses sit
            // under Extension. A camera without that section leaves them all null.
            return new OnvifServicesData
            {
                AnalyticsXAddr = res.Analytics?.XAddr,
                DeviceXAddr = res.Device?.XAddr,
                EventXAddr = res.Events?.XAddr,
                ImagingXAddr = res.Imaging?.XAddr,
                MediaXAddr = res.Media?.XAddr,
                PTZXAddr = res.PTZ?.XAddr,
                DeviceIOXAddr =  res.Extension?.DeviceIO?.XAddr,
                RecordingXAddr = res.Extension?.Recording?.XAddr,
                SearchXAddr = res.Extension?.Search?.XAddr,
                ReplayXAddr = res.Extension?.Replay?.XAddr,
                ReceiverXAddr = res.Extension?.Receiver?.XAddr,
                AnalyticsDeviceXAddr = res.Extension?.AnalyticsDevice?.XAddr,
            };
        }

        /// <summary>
        /// Records one address per known namespace from the camera's services list. Returns null if
        /// the request fails or the list is missing.
        /// </summary>
        private async Task<OnvifServicesData> GetServices(bool includeCapabilities)
        {
            // The camera sends the service capabilities as inner xml data, which is deserialized below
            GetServicesResponse res = null;
            try
            {
                await DeviceDispatchAsync(async (dispatcher) =>
                {
                    res = await dispatcher.GetServices(includeCapabilities);
                }, "GetServices");
            }
            catch (Exception ex)
            {
                log.Verbose(string.Format("DeviceDispatchAsync - GetServices(includeCapabilities={0}), Error host:{1} ex:{2}", includeCapabilities, connectionData.EndPoint, ex.Message));
            }
            // Also covers the failure caught above, where res stays null.
            if (res?.Service == null)
            {
                return null;
            }

            OnvifServicesData model = new OnvifServicesData();
            // Namespaces are matched case-insensitively and unmatched ones are skipped. If a
            // namespace appears twice, the later entry overwrites the address.
            foreach (var current in res.Service)
            {
                if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/device/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Assigned before the try, so the address is kept even when the capabilities
                    // below fail to parse.
                    model.DeviceXAddr = current.XAddr;
                    try
                    {
                        var cap = XMLExtension.Deserialize<DeviceServiceCapabilities>(current.Capabilities);
                        // ProfileTAuxCommand is only ever set to true, when at least one auxiliary
                        // command is listed. Otherwise it keeps the value the new model starts
                        // with.
                        if (cap?.Misc?.AuxiliaryCommands != null && cap.Misc.AuxiliaryCommands.Any())
                        {
                            model.ProfileTAuxCommand = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Warn(string.Format("DeviceWCFClient - GetServices, Error parsing device {0} capabilities, ex:{1}", connectionData.EndPoint, ex.Message));
                    }
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/events/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.EventXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/media/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.MediaXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver20/media/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.Media2XAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver20/imaging/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.ImagingXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver20/ptz/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.PTZXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/deviceIO/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.DeviceIOXAddr = current.XAddr;
                    try
                    {
                        var options = XMLExtension.Deserialize<JALNOBEX.Onvif.Contract.DeviceIO.Capabilities>(current.Capabilities);
                        // Only a true value is written, so a false option leaves the model's
                        // initial value in place.
                        if (options != null && options.DigitalInputOptions)
                        {
                            model.IsDigitalInputOptionsSupported = options.DigitalInputOptions;
                        }
                    }
                    catch(Exception ex)
                    {
                        log.Warn(string.Format("DeviceWCFClient - GetServices, Error parsing deviceIO {0} capabilities, ex:{1}", connectionData.EndPoint, ex.Message));
                    }
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/recording/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.RecordingXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/search/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.SearchXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/replay/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.ReplayXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/analyticsdevice/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.AnalyticsDeviceXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/analytics/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.AnalyticsXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.onvif.org/ver10/receiver/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.ReceiverXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.valnebex-security.com/ver1/recording/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    // This and the four vendor namespaces after it are the only source of the
                    // ExtXAddr addresses that the extension channels use.
                    model.RecordingExtXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.valnebex-security.com/ver1/media/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.MediaExtXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.valnebex-security.com/ver1/search/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.SearchExtXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.valnebex-security.com/ver1/schedule/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.ScheduleExtXAddr = current.XAddr;
                }
                else if (String.Equals(current.Namespace, "http://www.valnebex-security.com/ver1/Rule/wsdl", StringComparison.CurrentCultureIgnoreCase))
                {
                    model.RuleExtXAddr = current.XAddr;
                }
            }
            // Returned even when no namespace matched, in which case every address keeps its
            // initial value.
            return model;
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Only the first call does any work, and channels are released only when called through
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Uninitialize always returns a completed task, so discarding it loses
                    // nothing. Channel closing still runs in the background through Reset.
                    this.Uninitialize();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// The finalizer path only marks the object disposed. It neither unhooks events nor closes
        /// channels.
        /// </summary>
        ~DeviceWCFClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Suppresses finalization once the managed cleanup has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Value type identifying one subscription channel: the address and the WS-Addressing
        /// reference parameters to build it with. Its default value has both fields null.
        /// </summary>
        public struct EventSubscribeData
        {
            public string endpointAddr { get; set; }
            public ReferenceParametersType parameters { get; set; }

            public EventSubscribeData(string endpointAddr, ReferenceParametersType parameters)
            {
                this.endpointAddr = endpointAddr;
                this.parameters = parameters;
            }
        }
    }
}
