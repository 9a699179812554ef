/*
 * Models one managed device, combining its stored connection data, the per-area configuration
 * objects, a DeviceState and a gateway DeviceHandler that is created on first use and shared by
 * every device call. The constructor wires up state tracking and the events listener, and
 * InitDevice then starts connection monitoring. When the device turns operational, OnOperational
 * either adds it (builds its data, writes it to the DB, starts the sync timer and registers for
 * events) or syncs an existing one. Host and credential changes go through ConnectionDataUpdater
 * and then publish an update notification. ApplyTo copies stream, imaging and recording settings
 * from one source onto another, and Delete stops syncing, disposes and removes the device's
 * recordings and configs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Configurations.Devices;
using JALNOBEX.NVR.Configurations.Devices.Configs;
using JALNOBEX.NVR.Configurations.ExternalDbLoad;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.Configurations.Types;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.DAL.DataManager;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Manager;
using JALNOBEX.SyncManager;
using JALNOBEX.Utilities.Tasks;
using JALNOBEX.WCF.Common;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations
{
    public class BaseDevice : IDisposable
    {
        /// <summary>
        /// Per-instance publisher used for update and change notifications; SetDeviceData announces
        /// creation through the tenant-wide instance instead.
        /// </summary>
        private readonly NotificationPublisher notificationPublisher;
        /// <summary>
        /// Builds the full device data in AddDevice when a device that is not yet persistent is
        /// first added.
        /// </summary>
        private readonly IDataCreator dataCreator;

        /// <summary>
        /// Null means syncing is disabled; every use checks for null first. The events listener
        /// reads this field through a lambda, so it sees any later replacement made by
        /// SetSyncManager or EnableSyncDevice.
        /// </summary>
        BaseSync syncManager = null;
        /// <summary>
        /// Expression-bodied, so each access creates a new DBDevice and no DB accessor is kept
        /// between calls.
        /// </summary>
        private DBDevice dbDevice => new DBDevice();
         
        ProfileConfig profileConfig;
        ImageConfig imageConfig;
        AudioInConfig audioInConfig;
        AudioOutConfig audioOutConfig;
        IOConfig ioConfig;
        VideoConfig videoConfig;
        EventConfig eventConfig;
        CapabilitiesConfig capabilitiesConfig;
		AnalyticsConfig analyticsConfig;
        SourceUpdaterConfig sourceUpdaterConfig;

        public ProfileConfig ProfileConfig { get { return profileConfig; } set { profileConfig = value; } }
        public ImageConfig ImageConfig { get { return imageConfig; } set { imageConfig = value; } }
        public AudioInConfig AudioInConfig { get => audioInConfig; set => audioInConfig = value; }
        public VideoConfig VideoConfig { get => videoConfig; set => videoConfig = value; }
        public AudioOutConfig AudioOutConfig { get => audioOutConfig; set => audioOutConfig = value; }
        public IOConfig IOConfig { get => ioConfig; set => ioConfig = value; }
        public EventConfig EventConfig { get => eventConfig; set => eventConfig = value; }
        public CapabilitiesConfig CapabilitiesConfig { get => capabilitiesConfig; set => capabilitiesConfig = value; }
        public AnalyticsConfig AnalyticsConfig { get => analyticsConfig; set => analyticsConfig = value; }

        private readonly DeviceEventsListener eventsListener;

        /// <summary>
        /// These three public fields are assigned from outside; InitDevice calls
        /// ConnectionMonitor.Start without a null check, so ConnectionMonitor must be set before
        /// InitDevice runs.
        /// </summary>
        public ConnectionDataUpdater ConnectionDataUpdater;
        public ConnectionMonitor ConnectionMonitor;
        public StateMonitor StateMonitor;

        public ConnectionOracle connectionOracle;

        public readonly ILogger log;

        /// <summary>
        /// Serializes creation of deviceHandler in GetHandler so concurrent first callers create
        /// only one handler.
        /// </summary>
        private readonly TaskMutex deviceCreateLocker = new TaskMutex();

        public SourceUpdaterConfig SourceUpdaterConfig { get => sourceUpdaterConfig; set => sourceUpdaterConfig = value; }

        public DeviceStrategy Strategy { get; }
        public PlaybackConfig PlaybackConfig { get; set; }
        public PTZConfig PtzConfig { get; set; }
        
        /// <summary>
        /// True whenever a PlaybackConfig has been assigned.
        /// </summary>
        public bool IsRemoteRecording { get { return PlaybackConfig != null; } }

        public ParallelCommandExecutor parallelCommandExecutor { private get; set; }
        public DeviceState DeviceState { get; private set; }
        /// <summary>
        /// Host, Port and Secured are read through connectionData.EndPoint; with no endpoint they
        /// yield null, 0 and false.
        /// </summary>
        public string Host { get { return connectionData.EndPoint?.Host; } }
        public int Port { get { return connectionData.EndPoint?.Port ?? 0; } }
        public EndPoint EndPoint { get { return connectionData.EndPoint; } }
        public bool Secured { get { return connectionData.EndPoint?.Secured ?? false; } }
        public Guid DeviceId { get; }

        /// <summary>
        /// Forwards subscriptions straight to DeviceState, so subscribers are called by DeviceState
        /// itself when it raises the event.
        /// </summary>
        public event Action<Guid, DeviceStates, ErrorCodes[]> StateChangeEvent
        {
            add => DeviceState.StateChangeEvent += value;
            remove => DeviceState.StateChangeEvent -= value;
        }

        public Guid ProviderId { get; }

        public readonly ConnectionData connectionData;
        private DeviceHandler deviceHandler;

        /// <summary>
        /// 0 until Dispose runs, then 1; set atomically so disposal happens once.
        /// </summary>
        private int disposed;
        /// <summary>
        /// DeviceState must be created before the handler subscribes to it at the end. The events
        /// listener gets a lambda rather than the current syncManager, which is still null at this
        /// point.
        /// </summary>
        public BaseDevice(Guid deviceId, ConnectionData connectionData, Guid providerId, IDataCreator dataCreator)
        {
            DeviceId = deviceId;
            ProviderId = providerId;
            this.connectionData = connectionData;
            this.dataCreator = dataCreator;
            this.notificationPublisher = new NotificationPublisher();
            // The strategy is chosen once from the provider id and never changes afterward.
            Strategy = DeviceStrategyFactory.GetDeviceStrategy(providerId);
            log = TenantLocator.ResolveLog("JALNOBEX.NVR.Configurations");
            DeviceState = new DeviceState(deviceId);
            TenantLocator.Resolve<DumpLogger>().CreateHistoryDump(DeviceId);
            eventsListener = new DeviceEventsListener(DeviceId, () => syncManager);
            DeviceState.StateChangeEvent += DeviceState_StateChangeEvent;
        }

        public void SetSyncManager(BaseSync syncManager)
        {
            this.syncManager = syncManager;
        }

        public DeviceInfo GetDeviceInfo()
        {
            return dbDevice.GetDevice(DeviceId);
        }

        public void SetOnlineState()
        {
            DeviceState.SetState(DeviceStates.Operational);
        }

        public virtual void InitDevice()
        {
            // Dereferences ConnectionMonitor, which the constructor does not set.
            ConnectionMonitor.Start();
            eventsListener.Start();
        }

        public async Task UpdateDBDeviceHost(string host, int? port, bool secured)
        {
            log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - UpdateDBDeviceHost host={connectionData.EndPoint}");
            // An empty host is rejected before any stored data changes.
            if (string.IsNullOrEmpty(host))
                throw new ArgumentNullException("hostName", "DeviceConfig - UpdateDBDeviceHost, Error hostName is null");
            
            // A null port keeps the current one. For example, host "h" with port null and a
            // current endpoint port of 80 stores h:80. This fallback needs a non-null current
            // EndPoint.
            await ConnectionDataUpdater.UpdateServerEndPoint(secured, host, port ?? connectionData.EndPoint.Port, dispatch: true);

            // Runs in the background. Profile re-sync errors are only logged, and the method
            // returns and notifies without waiting for the profiles to refresh.
            _ = Task.Run(async () =>
            {
                try
                {
                    await UpdateUris();
                }
                catch(Exception ex)
                {
                    log.Warn($"ConfigurationMgrEngine - Error UpdateUris. '{ex.Message}'");
                }
            });
            notificationPublisher.NotifyUpdate(DeviceId);
        }

        /// <summary>
        /// Runs the optional device-side action first, so if it throws, the stored credentials stay
        /// unchanged. It then updates the stored credentials, refreshes the stream receivers and
        /// notifies. An OperationFaultException is logged in full and any other exception only by
        /// message; both are rethrown.
        /// </summary>
        private async Task UpdateDeviceUserHelper(
            User user, 
            Func<string, string, Task> updateDeviceFunc = null)
        {
            try
            {
                if (updateDeviceFunc != null)
                {
                    await updateDeviceFunc(user.Name, user.Password); 
                }
                
                await ConnectionDataUpdater.UpdateServerCredentials(new Credentials() { Username=user.Name, Password=user.Password }, true);
                // The name and password are not used by the callee; it only re-pushes the stream
                // receivers from profileConfig.
                UpdateStreamsCredentials(user.Name, user.Password);
                notificationPublisher.NotifyUpdate(DeviceId);
            }
            catch (OperationFaultException ex)
            {
                log.Write(LogLevel.Warning, $"UpdateDeviceUserHelper - Failed deviceId={DeviceId} ex:{ex}"); 
                throw;
            }
            catch (Exception ex) 
            {
                log.Write(LogLevel.Warning, $"BaseDevice - UpdateDeviceUserHelper, Exception: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Passes no device-side action, so only the stored credentials change; a sync is then
        /// dispatched so the device state is refreshed with them.
        /// </summary>
        public async Task UpdateDeviceUser(User user)
        {
            log.Write(LogLevel.Info, $"Updated device user, deviceId={DeviceId}");
            await UpdateDeviceUserHelper(user);
            syncManager?.DispatchSync();
        }

        /// <summary>
        /// A device not yet persisted goes through AddDevice, which also starts the sync timer and
        /// registers events. A persisted one syncs immediately and then registers for events. An
        /// ErrorException is rethrown unchanged; any other exception is wrapped as
        /// SyncDeviceFailed.
        /// </summary>
        public async Task OnOperational()
        {
            try
            {
                if (!GetDeviceInfo().Persistent)
                {
                    await AddDevice();
                }
                else
                {
                    if (syncManager != null)
                        await syncManager.Sync();

                    // Copied to a local so the null check and the registration use the same
                    // instance even if the property is replaced concurrently.
                    var eventConfig = this.EventConfig;
                    if (eventConfig != null)
                    {
                        var handler = await GetHandler();
                        eventConfig.RegisterDeviceForEvents(handler);
                    }
                }
            }
            catch (ErrorException ex)
            {
                log.Warn($"BaseDevice - OnOperational, Error host:{connectionData.EndPoint}, ex:{ex.Message}");
                throw;
            }
            catch (Exception ex)
            {
                log.Warn($"BaseDevice - OnOperational, Error host:{connectionData.EndPoint}, ex:{ex.Message}");
                throw ErrorException.SyncDeviceFailed(ex);
            }
        }

        public void DispatchSync()
        {
            syncManager?.DispatchSync();
        }

        /// <summary>
        /// Double-checked creation. The outer check skips the lock once a handler exists, and the
        /// inner check stops a second caller that waited on the lock from creating another. A
        /// KeyNotFoundException while creating yields null; some callers here check for that and
        /// others use the handler directly.
        /// </summary>
        public async Task<DeviceHandler> GetHandler()
        {
            try
            {
                if (deviceHandler == null)
                {
                    await deviceCreateLocker.Lock(async () =>
                    {
                        if (deviceHandler == null)
                        {
                            deviceHandler = await TenantLocator.Resolve<BaseGateway>().CreateDeviceHandler(connectionData, ProviderId);
                        }
                    }, nameof(GetHandler));
                }

                return deviceHandler;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        public async Task<string> UpdateDeviceMac()
        {
            try
            {
                log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - UpdateDeviceMac host={connectionData.EndPoint}");
                // The handler is resolved, and created if needed, before SyncDB reads and stores
                // the MAC; failures are logged and rethrown.
                var mac = await SyncDB.UpdateMac(DeviceId, await GetHandler());
                log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - UpdateDeviceMac success host={connectionData.EndPoint}");
                return mac;
            }
            catch (Exception ex) 
            {
                log.Write(LogLevel.Warning, $"ConfigurationMgrEngine - Fail {nameof(UpdateDeviceMac)} host={connectionData.EndPoint} error: {ex.Message}");
                throw;
            }
        }

        public async Task<DeviceNetworkInterface[]> GetDeviceNetworkInterfacesAsync()
        {
            log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - GetDeviceNetworkInterfacesAsync host={connectionData.EndPoint}");
            var handler = await GetHandler();
            // A null handler means the gateway could not create one, and the caller receives null
            // instead of an exception.
            if (handler == null)
                return null;
            var networkInterfaces = await handler.DeviceProvider.GetNetworkInterfacesAsync();
            return networkInterfaces;
        }

        /// <summary>
        /// Returns false without a handler. It needs an IPv4 or IPv6 address list, applies the
        /// interface, reboots if the device asks for it (a reboot failure is only logged), then
        /// needs the interface enabled and an IP matching the current host before storing that IP
        /// as the new host. The interface is written to the device before the enabled check, so a
        /// disabled interface is applied and then the method throws.
        /// </summary>
        public async Task<bool> SetDeviceNetworkInterfacesAsync(DeviceNetworkInterface networkInterface)
        {
            log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - SetDeviceNetworkInterfacesAsync host={connectionData.EndPoint}");
            try
            {
                var handler = await GetHandler();
                if (handler == null)
                    return false;

                if (networkInterface.IPv4?.Addresses == null && networkInterface.IPv6?.Addresses == null)
                    throw new InvalidEnumArgumentException("DeviceConfid - SetDeviceNetworkInterfacesAsync, Error you cannot set DHCP menual mode without IP address");

                bool rebootNeeded = await handler.DeviceProvider.SetNetworkInterfaceExtAsync(networkInterface);
                try
                {
                    if (rebootNeeded)
                        await handler.DeviceProvider.SystemRebootAsync();
                }
                catch(Exception ex)
                {
                    log.Write(LogLevel.Warning, $"SetDeviceNetworkInterfacesAsync - SystemReboot Failed. host:{connectionData.EndPoint}, ex:{ex.Message}");
                }

                if (!networkInterface.Enabled)
                    throw new ArgumentNullException("Network interfaces is disable");

                // Picks the address that corresponds to the host currently used for this device;
                // no match throws.
                var ip = networkInterface.GetIpByHost(this.Host);
                if (ip == null)
                    throw new ArgumentNullException("NetworkDevice - SetDeviceNetworkInterfacesAsync, Error no ip address");

                // Passing a null port keeps the stored port, and Secured is carried over
                // unchanged.
                await UpdateDBDeviceHost(ip.IPAddress, port: null, connectionData.EndPoint.Secured);
                log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - SetDeviceNetworkInterfacesAsync old host={connectionData.EndPoint}, new host:{ip.IPAddress}");
                return rebootNeeded;
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Warning, $"SetDeviceNetworkInterfacesAsync - Failed. host:{connectionData.EndPoint}, ex:{ex}");
                throw;
            }
        }

        public Task SetDevicePassword(string username, string newPassword)
        {
            log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - SetDevicePassword host={connectionData.EndPoint}");
            // The local function is the device-side action, so the password is changed on the
            // device before the stored credentials. If no handler exists it returns without
            // changing the device, and the stored credentials are still updated.
            return UpdateDeviceUserHelper(new User() { Name = username, Password = newPassword }, FormPasswordAction);
            // ***************** FORM LOCAL FUNCTION **************************
            async Task FormPasswordAction(string user, string pass)
            {
                var deviceHandler = await GetHandler();
                if (deviceHandler == null)
                    return;

                await deviceHandler.DeviceProvider.SetUserPassword(user, pass);
            }
            // ****************************************************************
        }

        /// <summary>
        /// DeviceStates is tested as flags, so any state that includes Offline counts. It blocks on
        /// GetHandler().Result and then unregisters from device events; if no handler exists yet,
        /// that call creates one. Errors are logged at Debug and swallowed.
        /// </summary>
        private void DeviceState_StateChangeEvent(Guid deviceId, DeviceStates state, ErrorCodes[] errorCodes)
        {
            if (state.HasFlag(DeviceStates.Offline))
            {
                log.Write(LogLevel.Info, $"Device {Host}:{Port} changed status to offline.");
                try { GetHandler().Result?.EventHandler?.Unregister(); }
                catch (Exception ex) { log.Write(LogLevel.Debug, $"Device - OnOffline {Host}:{Port}, Error Unregister from events ex:{ex.Message}"); }
            }
        }
        private async Task UpdateUris()
        {
            log.Write(LogLevel.Debug, $"DeviceConfig - UpdateUris host={connectionData.EndPoint}");
            // Profiles must be re-read from the device before the receivers are pushed, so the
            // receivers match the current profiles.
            await profileConfig.SyncDevice(); // Update profiles from the device
            profileConfig.UpdateStreamsReceiver(); // Update Stream receivers (endpoints of main and substream) on device
        }
        private void UpdateStreamsCredentials(string name, string password)
        {
            profileConfig.UpdateStreamsReceiver(); // Update Stream receivers (endpoints of main and substream) on device
        }

        /// <summary>
        /// Compares the model stored in the DB with the model the device reports now, using a
        /// case-sensitive string comparison. On a match it stores the new MAC, clears the
        /// DeviceReplaced error and returns the MAC; otherwise it throws DeviceMismatch and leaves
        /// the error set.
        /// </summary>
        public async Task<ApproveDeviceResponse> ApproveDeviceUniqueId()
        {
            log.Write(LogLevel.Debug, $"DeviceConfig - DeviceReplaced host={connectionData.EndPoint}");
            var devInfo = dbDevice.GetDevice(DeviceId);
            var handler = await GetHandler();
            var newDevice = await handler.DeviceProvider.GetDeviceInformationAsync();

            // Device has the same model
            if (devInfo.ModelName.Equals(newDevice.ModelName))
            {
                var newMac = await UpdateDeviceMac();
                DeviceState.RemoveError(ErrorCodes.DeviceReplaced);
                return new ApproveDeviceResponse()
                {
                    MacAddress = newMac
                };
            }
            else
            {
                log.Write(LogLevel.Warning, $"DeviceConfig - DeviceReplaced, The new device model is different from the old, the device will not be replaced host={connectionData.EndPoint}");
                throw ErrorException.DeviceMismatch(this.EndPoint.Host, this.EndPoint.Port, newDevice.ModelName);
            }
        }
        public MediaCapabilities GetMediaServiceCapabilities()
        {
            log.Write(LogLevel.Debug, $"ConfigurationMgrEngine - GetMediaServiceCapabilities host={connectionData.EndPoint}");
            
            // The profile limit comes from the DB record and rotation support from VideoConfig; a
            // missing DB record throws ArgumentException.
            var info = dbDevice.GetDevice(DeviceId);
            
            if (info == null)
                throw new ArgumentException($"ConfigurationMgrEngine - GetMediaServiceCapabilities Error, cannot find deviceId {this.DeviceId}");

            bool rotationSupport = VideoConfig.IsRotationSupported();
            var mediaCaps = new MediaCapabilities()
            {
                Rotation = rotationSupport,
                MaximumNumberOfProfiles = info.MaxProfiles,
            };

            return mediaCaps;

        }

        /// <summary>
        /// Builds the data with the stored username, password and preferred service version, writes
        /// it to the DB, flags a factory-default device, starts the sync timer and registers
        /// events. The stopwatch time is logged right after BuildDeviceData, so it measures the
        /// handler lookup and the data build only.
        /// </summary>
        private async Task AddDevice()
        {
            Stopwatch sw = Stopwatch.StartNew();
            var handler = await GetHandler();
            var deviceData = await dataCreator.BuildDeviceData(
                connectionData.EndPoint, 
                new User() { Name = connectionData.Username, Password = connectionData.Password }, 
                DeviceId, handler, connectionData.PreferredServiceVersion);

            log.Write(LogLevel.Info, $"Add new device {connectionData.EndPoint} - Finish GetDeviceData (Elapsed {sw.Elapsed})");
            await SetDeviceData(deviceData);

            // The comparison with true treats null Scopes as false, so a device that reports no
            // scopes is not flagged.
            if (deviceData.Scopes?.Any(x => x == DefaultPasswordManager.FactoryDefaultScope) == true)
                DeviceState.SetError(ErrorCodes.FactoryDefaultDevice);
            syncManager?.StartSyncTimer();

            var eventConfig = this.EventConfig;
            if (eventConfig != null)
            {
                var handler2 = await GetHandler();
                eventConfig.RegisterDeviceForEvents(handler2);
            }
        }

        /// <summary>
        /// For an isRnvr device, the DB write gets two false flags and no ImageConfig is created.
        /// Otherwise both flags are true, and an ImageConfig is created when the handler reports
        /// imaging support. Both paths then announce creation and mark the device's profile
        /// configuration as changed.
        /// </summary>
        public async Task SetDeviceData(IBaseDeviceData deviceData, bool isRnvr = false)
        {
            NewDeviceDBFactory newDevice = TenantLocator.Resolve<NewDeviceDBFactory>();
            if (isRnvr)
            {
                newDevice.WriteDeviceDataToDB(connectionData.EndPoint, deviceData, false, false);
            }
            else
            {
                newDevice.WriteDeviceDataToDB(connectionData.EndPoint, deviceData, true, true);
                var imagingSupport = (await GetHandler())?.DeviceProvider;
                if (imagingSupport != null &&  imagingSupport.SuportedServices.IsImagingSupported == true)
                {
                    // GetHandler is passed as a delegate, so ImageConfig resolves the shared
                    // handler when it needs it instead of holding one.
                    this.ImageConfig = new ImageConfig(DeviceId, GetHandler, connectionData);
                }
            }
            log.Write(LogLevel.Info, $"Add new device {deviceData.DevInfo.Host} - Complete ");
            TenantInstance<NotificationPublisher>.Instance.NotifyCreate(DeviceId);
            new DBProfile().DeviceConfigChange(DeviceId);
        }

        /// <summary>
        /// Order matters: sync is stopped before Dispose, and the state handler is removed after
        /// it. Recording rules and each recording of the device are removed before the profile and
        /// IO configs are deleted. An exception is logged and rethrown, and the remaining steps are
        /// skipped.
        /// </summary>
        public async Task Delete()
        {
            try
            {
                log.Write(LogLevel.Info, $"ConfigurationMgrEngine - Delete host {connectionData.EndPoint}");
                if (syncManager != null)
                    await syncManager.Stop();
                Dispose();
                DeviceState.StateChangeEvent -= DeviceState_StateChangeEvent;

                var recorderManager = TenantLocator.Resolve<RecorderManager>();
                await recorderManager.DeletDeviceRules(this.DeviceId);
                new DBRecording().GetAllRecordingByDevice(DeviceId).ForEach(rec => { recorderManager.RemoveRecording(rec.Id); });

                profileConfig?.DeleteAll();
                ioConfig?.DeleteAll();
            }
            catch (Exception ex)
            {
                log.Write(ex);
                throw;
            }
        }

        public void Dispose()
        {
            // Interlocked.Exchange makes the first call win; every later call returns here. Fields
            // are not cleared, so syncManager and deviceHandler still reference disposed objects
            // afterward.
            if (Interlocked.Exchange(ref disposed, 1) == 1)
                return;

            eventsListener?.Dispose();
            connectionOracle?.Dispose();

            ConnectionMonitor?.Dispose();

            syncManager?.Dispose();
            deviceHandler?.Dispose();
        }

        /// <summary>
        /// Enabling creates a sync manager only when none exists, so repeated calls keep the
        /// current one. Disabling disposes it and clears the field.
        /// </summary>
        public void EnableSyncDevice(bool enable)
        {
            if (enable)
            {
                if (syncManager == null)
                    SetSyncManager(TenantInstance<DeviceFactory>.Instance.GetSyncManager(this, true));
            }
            else
            {
                syncManager?.Dispose();
                SetSyncManager(null);
            }
        }

        public async Task ChangeDeviceMediaVersion(ServiceVersion serviceVersion)
        {
            // The preference is always persisted. The live handler is changed, and a sync
            // dispatched, only when its version differs.
            dbDevice.SetPreferredServiceVersion(DeviceId, serviceVersion);
            var handler = await GetHandler();
            if (handler.ConnectionData.PreferredServiceVersion != serviceVersion)
            {
                handler.ConnectionData.PreferredServiceVersion = serviceVersion;
                DispatchSync();
            }
        }

        /// <summary>
        /// A device without media support reports an empty version array rather than null.
        /// </summary>
        public async Task<DeviceExtraCapabilities> GetDeviceExtraCapabilities()
        {
            var suportedServices = (await GetHandler()).DeviceProvider.SuportedServices;

            if (!suportedServices.IsMediaSupported)
                return new DeviceExtraCapabilities()
                {
                    ServiceVersions = new ServiceVersion[] { }
                };

            return new DeviceExtraCapabilities()
            {
                ServiceVersions = suportedServices.Versions.ToArray()
            };
        }

        public void RemoveDeviceReplacedFlag()
        {
            var info = GetDeviceInfo();
            // Clears only the DeviceReplaced bit in the stored properties and leaves the other
            // flags as they are. This differs from DeviceState.RemoveError, which clears the
            // runtime error.
            info.Properties &= ~DeviceProperties.DeviceReplaced;
            dbDevice.SetDevice(info);
        }

        public async Task SendAuxiliaryCommand(Guid videoSourceId, string command)
        {
            // Uses the first profile whose video source configuration points at the given source;
            // profiles without a source configuration are skipped.
            var profile = profileConfig.GetAsProfiles().FirstOrDefault(x =>
            {
                var videoSourceConfig = x.VideoSourceConfiguration;
                if (videoSourceConfig == null) return false;
                return videoSourceConfig.SourceId == videoSourceId;
            });

            if (profile == null) throw new OperationFaultException($"BaseDevice - SendAuxiliaryCommand, Error there are no porifle for video source {videoSourceId} host:{connectionData.EndPoint}",
                ErrorCodes.VideoSourceNotSet);

            // The command is sent with that profile's token.
            await (await GetHandler()).DeviceProvider.SendAuxiliaryCommand(profile.Token, command);
        }

        public async Task<AuxCommandOptions> GetAuxiliaryCommands(Guid videoSourceId)
        {
            var profile = profileConfig.GetAsProfiles().FirstOrDefault(x =>
            {
                var videoSourceConfig = x.VideoSourceConfiguration;
                if (videoSourceConfig == null) return false;
                return videoSourceConfig.SourceId == videoSourceId;
            });

            if(profile == null) throw new OperationFaultException($"BaseDevice - GetAuxiliaryCommands, Error there are no porifle for video source {videoSourceId} host:{connectionData.EndPoint}",
                ErrorCodes.VideoSourceNotSet);

            // Passes the PTZ node token, which is null when the matched profile has no PTZ or node
            // configuration.
            return await (await GetHandler()).DeviceProvider.GetAuxiliaryCommands(profile.PTZConfiguration?.NodeConfig?.Token);
        }

        /// <summary>
        /// Each entry in errors marks a step still pending: it is added before the step and removed
        /// once the step completes, so the result lists the steps that did not finish. For example,
        /// for a video source whose imaging call throws, the list goes [Unknown] → [Unknown,
        /// Stream, Imaging] → Imaging stays → Stream removed → Unknown removed, returning
        /// [ImagingConfigDidnotApplied]. Exceptions from the stream or profile steps propagate
        /// instead.
        /// </summary>
        public async Task<ErrorCodes[]> ApplyTo(Guid targetSource, SourceType sourceType, ApplyToDataBase sourceData)
        {
            Profile[] profiles = null;
            var errors = new List<ErrorCodes>()
            {
                ErrorCodes.ApplyToUnknownError
            };
            Dictionary<Guid, Guid> profileTranslator = null;
            
            // An EventsFramework device only maps profiles by token; the stream and imaging steps
            // are skipped.
            if (ProviderId != ProviderIdentifier.EventsFramework)
            {
                errors.Add(ErrorCodes.StreamConfigDidnotApplied);
                
                if (sourceType == SourceType.VideoSource)
                {
                    // The as cast gives null if the data is not ApplyToVideoData, and videoData is
                    // then dereferenced.
                    var videoData = sourceData as ApplyToVideoData;
                    errors.Add(ErrorCodes.ImagingConfigDidnotApplied);
                    try
                    {
                        if (videoData.ImagingSettings != null)
                        {
                            // Imaging is skipped silently when no ImageConfig exists, and the step
                            // still counts as applied.
                            if(this.ImageConfig != null)
                                await this.ImageConfig.SetImagingSettings(targetSource, videoData.ImagingSettings);
                        }

                        errors.Remove(ErrorCodes.ImagingConfigDidnotApplied);
                    }
                    catch (Exception ex)
                    {
                        log.Warn($"BaseDevice - ApplyTo, Error SetImagingSettings {EndPoint} source:{targetSource} ex:{ex.Message}");
                    }
                    await VideoConfig.ApplyTo(targetSource, videoData.VideoEncoderConfigurations, videoData.VideoSourceConfigurations, videoData.Protocol);
                    profiles = videoData.Profiles;
                }

                if (sourceType == SourceType.AudioSource)
                {
                    var audioData = sourceData as ApplyToAudioData;
                    await AudioInConfig.ApplyTo(targetSource, audioData.AudioEncoderConfigurations, audioData.AudioSourceConfiguration, audioData.Protocol);
                    profiles = sourceData.Profiles;
                }

                // Maps source profile ids to the target's profile ids; ApplyToRecordings uses this
                // map to rewrite recording plans.
                profileTranslator = await profileConfig.ApplyTo(targetSource, profiles, sourceType);
                errors.Remove(ErrorCodes.StreamConfigDidnotApplied);
            }
            else
            {
                // Only profiles at EF
                if (sourceData.Profiles != null)
                {
                    // Source profiles whose token has no DB profile of this device are left out of
                    // the map.
                    profileTranslator = new Dictionary<Guid, Guid>();
                    var dbProfiles = new DBProfile().GetProfiles(DeviceId.ToString());
                    foreach (var prof in sourceData.Profiles)
                    {
                        var matchingProfile = dbProfiles.FirstOrDefault(x => x.Token == prof.Token);
                        if (matchingProfile != null)
                            profileTranslator[prof.Id] = matchingProfile.Id;
                    }
                }
            }

            // Recordings are copied only when a profile map exists, which is never the case for an
            // EventsFramework call whose data has no profiles.
            if (profileTranslator != null)
                await ApplyToRecordings(targetSource, sourceData.Recording, profileTranslator);

            errors.Remove(ErrorCodes.ApplyToUnknownError);
            DispatchSync();
            notificationPublisher.NotifyDeviceChange(DeviceId);
            return errors.ToArray();

        }

        /// <summary>
        /// Changes the plans inside the passed-in recording settings. Each plan's profile id, and a
        /// boost plan's boost profile id, is rewritten through the map, and a missing key throws.
        /// Event conditions on the primary video source that reference the old source are moved to
        /// the target. Any failure is logged, and in that case no schedule is set.
        /// </summary>
        private async Task ApplyToRecordings(Guid targetSource, SourceRecordingSettings recording, Dictionary<Guid, Guid> profileTranslator)
        {
            if (recording == null)
                return;
            
            var recorderManager = TenantLocator.Resolve<RecorderManager>();
            try
            {                
                if (recording.Plans != null)
                {
                    foreach (var rp in recording.Plans)
                    {
                        rp.Settings.ProfileId = profileTranslator[rp.Settings.ProfileId];
                        if (rp.Settings is BoostRecordingSettings)
                        {
                            var boostSettings = rp.Settings as BoostRecordingSettings;
                            boostSettings.BoostProfileId = profileTranslator[boostSettings.BoostProfileId];
                        }
                        else if (rp.Settings is EventRecordingSettings)
                        {
                            if (rp.EventRecordingConditions != null)
                            {
                                foreach (var i in rp.EventRecordingConditions)
                                {
                                    // Both enums are compared as int because the condition's
                                    // EventType and EventType.PrimaryVideoSource are compared by
                                    // numeric value.
                                    if ((int)i.EventType == (int)EventType.PrimaryVideoSource && i.SourceId == recording.SourceId)
                                    {
                                        i.SourceId = targetSource;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                // Reassigned only after the loop, because the loop compares conditions against the
                // original source id.
                recording.SourceId = targetSource;
                // Finds or creates the target source's recording; the schedule is then set with
                // the rewritten plans.
                var recorderId = recorderManager.FindOrCreateRecording(recording.SourceId);
                var schedule = new RecordingSchedule()
                {
                    RecordingId = recorderId,
                    Enabled = recording.Enabled,
                    MaxRetention = recording.MaxRetention,
                    Plans = recording.Plans
                };
                await recorderManager.SetRecordingSchedule(schedule);
            }
            catch (Exception ex)
            {
                log.Warn($"BaseDevice - ApplyToRecordings, Error source id:{recording.SourceId} ex:{ex}");
            }
        }

        /// <summary>
        /// Keeps only profiles that have an audio stream id, the requested source and an encoder.
        /// The encoder and source arrays follow the profile order. Everything runs synchronously,
        /// and the result is wrapped in a completed task.
        /// </summary>
        public Task<ApplyToAudioData> GetAudioApplyToData(Guid sourceId)
        {
            var data = new ApplyToAudioData();
            var profiles = ProfileConfig.GetAsProfiles();
            data.Profiles = profiles.
                Where(x => x.AudioStreamId.HasValue && x.AudioSourceConfiguration?.SourceId == sourceId && x.AudioEncoderConfiguration != null).
                ToArray();
            data.AudioEncoderConfigurations = data.Profiles.Select(x => x.AudioEncoderConfiguration).ToArray();
            data.AudioSourceConfiguration = data.Profiles.Select(x => x.AudioSourceConfiguration).ToArray();
            var audioSource = AudioInConfig.GetAudioSource(sourceId);
            data.Protocol = audioSource.ProtocolType;
            return Task.FromResult(data);
        }

        /// <summary>
        /// With streamSettings false, the profile and configuration arrays stay null, and only the
        /// protocol and optionally the imaging settings are filled in.
        /// </summary>
        public async Task<ApplyToVideoData> GetVideoApplyToData(Guid sourceId, bool streamSettings, bool imagingSettings)
        {
            var data = new ApplyToVideoData();
            if (streamSettings)
            {
                var profiles = ProfileConfig.GetAsProfiles();
                data.Profiles = profiles.
                    Where(x => x.VideoStreamId.HasValue && x.VideoSourceConfiguration?.SourceId == sourceId && x.VideoEncoderConfiguration != null).
                    ToArray();
                data.VideoEncoderConfigurations = data.Profiles.Select(x => x.VideoEncoderConfiguration).ToArray();
                data.VideoSourceConfigurations = data.Profiles.Select(x => x.VideoSourceConfiguration).ToArray();
            }            
            
            // The protocol is always read from the video source, whatever the flags.
            var videoSource = VideoConfig.GetVideoSource(sourceId);
            data.Protocol = videoSource.ProtocolType;

            // Imaging settings are read only when requested and an ImageConfig exists, so devices
            // without imaging support leave them null.
            if (imagingSettings && this.ImageConfig != null)
            {
                data.ImagingSettings = await this.ImageConfig.GetImagingSettings(sourceId);
            }
            return data;
        }
    }
}
