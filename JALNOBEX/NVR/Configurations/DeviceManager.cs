/*
 * Keeps the in-memory registry of NVR devices, keyed by device id, and manages each device's
 * lifetime from adding through deletion. Devices stored in the database are created and
 * initialized at once by InitAllDevice. New devices from AddDevice are registered right away but
 * initialized later by a one-shot timer that every add restarts. Lookups by profile,
 * configuration, source, output or I/O read the owning device id from the database and then
 * resolve it in the registry, and video and audio source lookups are cached per source id.
 * Deleting a device removes it from memory, deletes its stored rows in one transaction and then
 * publishes delete notifications, and DeleteAllDevices runs its deletes inside DeleteMutex.
 */
namespace JALNOBEX.NVR.Configurations
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Timers;

    using JALNOBEX.Common;
    using JALNOBEX.Common.Converters.Json;
    using JALNOBEX.Common.Errors;
    using JALNOBEX.Common.Events;
    using JALNOBEX.Common.Types;
    using JALNOBEX.DAL.Common;
    using JALNOBEX.Gateway.NVR;
    using JALNOBEX.Log;
    using JALNOBEX.NVR.Common;
    using JALNOBEX.NVR.Configurations.Config;
    using JALNOBEX.NVR.Configurations.ExternalDbLoad;
    using JALNOBEX.NVR.DAL.Configuration;
    using JALNOBEX.NVR.Types;
    using JALNOBEX.Recording.Manager;
    using JALNOBEX.Scheduling;
    using JALNOBEX.Scheduling.Manager;
    using JALNOBEX.Utilities;
    using JALNOBEX.Utilities.Tasks;
    using JALNOBEX.WCF.Common;
    using JALNOBEX.Common.Serialization;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// Manger to all devices used on self_side
    /// </summary>
    public class DeviceManager : IDisposable
    {
        /// <summary>
        /// Target pixel count used by GetSnapshotImage, which picks the profile whose encoder width
        /// times height is nearest to this value.
        /// </summary>
        private const int SNAPSHOT_TARGET_RESOLUTION_VAL = 345600;

        // Collecction of devices, on key is deviceId
        private readonly ConcurrentDictionary<Guid, BaseDevice> devices = new ConcurrentDictionary<Guid, BaseDevice>();

        /// <summary>
        /// Starts as a NullLog so the field is never null, and the constructor replaces it with the
        /// tenant's log.
        /// </summary>
        private ILogger log = new NullLog();

        /// <summary>
        /// Publishes device state changes, per-source and device delete events, and device change
        /// notices.
        /// </summary>
        private readonly NotificationPublisher notificationPublisher = new NotificationPublisher();
        /// <summary>
        /// Used only by AddDevice_Internal to store a new device's serialized created data before
        /// the device object is built.
        /// </summary>
        private readonly DBDevice _dbDevice;
        /// <summary>
        /// Creates device ids, connection data and device objects, and writes replacement data to
        /// the database. The constructor registers it with TenantLocator.
        /// </summary>
        private readonly NewDeviceDBFactory deviceFactory;
        /// <summary>
        /// Resolved lazily on the first device state change rather than in the constructor.
        /// </summary>
        private RecorderManager recorderManager = null;


        /// <summary>
        /// Map video source id to cache data
        /// </summary>
        private readonly ConcurrentDictionary<Guid, SourceCache> videoDeviceMap = new ConcurrentDictionary<Guid, SourceCache>();

        /// <summary>
        /// Map audio source id to cache data
        /// </summary>
        private readonly ConcurrentDictionary<Guid, SourceCache> audioDeviceMap = new ConcurrentDictionary<Guid, SourceCache>();

        // Used for Lock during delete device.
        public TaskMutex DeleteMutex { get; } = new TaskMutex();

        /// <summary>
        /// One-shot timer that drains addedDevices. AddDevice stops and restarts it, so a burst of
        /// adds is initialized together one interval after the last add. For example, with adds at
        /// times 0, 2 and 3 and an interval of 5, all three devices are initialized at time 8.
        /// </summary>
        private Timer addDeviceTimer;
        /// <summary>
        /// Guards AddDeviceTimer_Elapsed with Interlocked so that only one drain of the queue runs
        /// at a time.
        /// </summary>
        private int timerLocker = 0;  //0->unlocked, 1->locked
        /// <summary>
        /// Devices that AddDevice has registered but not yet initialized, in the order they were
        /// added.
        /// </summary>
        private ConcurrentQueue<BaseDevice> addedDevices = new ConcurrentQueue<BaseDevice>();

        /// <summary>
        /// add devices to devices list, 
        /// Initializes a new instance of the <see cref="DeviceManager"/> class.
        /// </summary>
        public DeviceManager()
        {
            // The log is resolved first so that every later step, including timer callbacks,
            // writes to the tenant log.
            log = TenantLocator.ResolveLog("NVR.Config.Device");
            // The interval is 5000, and AddDevice restarts it on every add.
            addDeviceTimer = new SystemTimer(5000);
            // With AutoReset off, each Start produces exactly one Elapsed, and the timer only runs
            // again when AddDevice starts it.
            addDeviceTimer.AutoReset = false;
            addDeviceTimer.Elapsed += AddDeviceTimer_Elapsed;
            this._dbDevice = new DBDevice();
            // The instance returned by Register is kept, so this manager and other TenantLocator
            // users share the same factory.
            this.deviceFactory = TenantLocator.Register<NewDeviceDBFactory>(new NewDeviceDBFactory());
        }

        /// <summary>
        /// Drains addedDevices and calls InitDevice on each queued device. A second Elapsed that
        /// fires while a drain is running returns at once. The running loop keeps dequeuing until
        /// the queue is empty, so a device enqueued after its final TryDequeue waits for the next
        /// timer start.
        /// </summary>
        private void AddDeviceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //Lock
            if (0 == Interlocked.CompareExchange(ref timerLocker, 1, 0))
            {
                // TryDequeue returns false once the queue is empty, which ends the loop.
                BaseDevice device;
                while (addedDevices.TryDequeue(out device))
                {
                    try
                    {
                        // A device may have been deleted between being queued and this callback,
                        // because RemoveDevice takes it out of devices. Such a device is only
                        // logged and skipped.
                        if (devices.ContainsKey(device.DeviceId))
                            device.InitDevice();
                        else
                            log.Write(LogLevel.DBG, $"DeviceManager - AddDeviceTimer_Elapsed, Error device {device.Host}:{device.Port} is not found, probably deleted");
                    }
                    catch (Exception ex)
                    {
                        // The exception is caught per device, so one failing InitDevice does not
                        // stop the rest of the queue from being initialized.
                        log.Write(LogLevel.ERR, $"DeviceManager - AddDeviceTimer_Elapsed, Error device {device.Host}:{device.Port} ex:{ex.Message}");
                    }
                }

                //Unlock
                Interlocked.Exchange(ref timerLocker, 0);
            }
        }

        /// <summary>
        /// Creates the recordings
        /// </summary>
        /// <returns>Task of Recordings</returns>
        public async Task<object> DumpStatus()
        {
            // Awaits each device's event status in turn and returns an object array of anonymous
            // records holding id, state, host, port and events status. eventsStatus is null for a
            // device without an EventConfig.
            var recordings = new List<object>();
            foreach (var device in devices.Values)
            {
                object resp = null;
                // Devices without an EventConfig are still listed, with a null events status.
                if (device.EventConfig != null)
                    resp = await device.EventConfig.DumpStatus();
                recordings.Add(new { device.DeviceId, device.DeviceState, device.Host, device.Port, eventsStatus= resp });
            }

            return recordings.ToArray();
        }

        /// <summary>
        /// Registers a device and returns its id without waiting for initialization. The id comes
        /// from PreAddDevice, which receives possibleId. AddDevice_Internal builds the device and
        /// puts it in the registry, and the timer initializes it later. An exception from
        /// PreAddDevice or AddDevice_Internal propagates to the caller.
        /// </summary>
        public Task<Guid> AddDevice(EndPoint dnsEndPoint, User user, Guid providerId, string vendor, string model, Guid? possibleId, string createdData)
        {
            // Stopping the timer before enqueueing and starting it afterwards restarts the
            // countdown, which gives the debounce described on addDeviceTimer.
            addDeviceTimer.Stop();

            // The same preferred service version goes both to PreAddDevice and to the connection
            // data built in AddDevice_Internal.
            const  ServiceVersion PREFERED_VERSION = ServiceVersion.V20;
            Guid deviceId = this.deviceFactory.PreAddDevice(dnsEndPoint, providerId, user, possibleId, vendor, model,
                PREFERED_VERSION);
            BaseDevice device = this.AddDevice_Internal(dnsEndPoint, user, providerId, createdData, deviceId, PREFERED_VERSION);
   
            // The device is already in devices at this point, so the ContainsKey check in the
            // timer callback succeeds unless the device is deleted first.
            addedDevices.Enqueue(device);

            addDeviceTimer.Start();
            
            // The work is synchronous, so a completed task is returned.
            return Task.FromResult(device.DeviceId);
        }

        /// <summary>
        /// Add new device - discover new device in system, convert to nvr.device and add him to surface models
        /// </summary>
        /// <param name="dnsEndPoint">host and port device </param>
        /// <param name="user">Contain user name and password</param>
        /// <param name="providerId">Device provider ID</param>
        /// <param name="createdData">The createdData.</param>
        /// <param name="deviceId"></param>
        /// <param name="preferredServiceVersion">The preferredServiceVersion.</param>
        private BaseDevice AddDevice_Internal(EndPoint dnsEndPoint, User user, Guid providerId, string createdData, Guid deviceId,
            ServiceVersion preferredServiceVersion)
        {
            // Steps run in this order: store the created data, build connection data from the
            // provider and credentials, create the device, mark it online, then add it to the
            // registry and subscribe to its state events. The device is not initialized here,
            // which is left to the timer or to the caller. Any failure is logged briefly and in
            // full at verbose level, then rethrown.
            BaseDevice device;

            try
            {
                // The created data is saved under deviceId before the device object exists.
                this._dbDevice.SetSerializeCreateData(deviceId, createdData);
                ConnectionData conData =
                    this.deviceFactory.CreateConnectionData(providerId, dnsEndPoint, user.Name,
                        user.Password, createdData, preferredServiceVersion);
                device = this.deviceFactory.CreateDevice(providerId, deviceId, conData);
                // The device is marked online before AddDeviceHelper subscribes, so this
                // transition raises no notification through device_StateChangeEvent.
                device.SetOnlineState();
                this.AddDeviceHelper(device);
            }
            catch (Exception e)
            {
                this.log.Write(LogLevel.ERR, $"DeviceManager - AddDevice_Internal, Error adding device host:{dnsEndPoint} ex:{e.Message}");
                this.log.Write(LogLevel.VRB, $"DeviceManager - AddDevice_Internal, Error adding device host:{dnsEndPoint} ex:{e}");
                // Rethrowing means AddDevice and AddDevicesToRNVR both stop at the first device
                // that fails.
                throw;
            }
            return device;
        }

        /// <summary>
        /// Adds devices one by one from prebuilt device data, using the DeviceInfo overload of
        /// PreAddDevice to obtain each id. The loop is sequential, so an exception leaves the
        /// earlier devices added. These devices are not queued for the timer. ProviderId.Value
        /// throws InvalidOperationException when the provider id is null.
        /// </summary>
        public async Task AddDevicesToRNVR(IEnumerable<IBaseDeviceData> devicesData)
        {
           foreach (IBaseDeviceData dev in devicesData)
            {
                DeviceInfo dinfo = dev.DevInfo;
                Guid deviceId = this.deviceFactory.PreAddDevice(dinfo);
                var device = this.AddDevice_Internal(dinfo.DnsEndPoint, dinfo.User, dinfo.ProviderId.Value, dev.CreatedData, deviceId, dinfo.PreferredServiceVersion);

                // Sync is disabled on the device before its data is applied with SetDeviceData.
                device.EnableSyncDevice(false);
                await device.SetDeviceData(dev, true);
            }
            
        }

        /// <summary>
        /// Registers the device under its own DeviceId and routes its state changes to
        /// device_StateChangeEvent.
        /// </summary>
        private void AddDeviceHelper(BaseDevice device)
        {
            // On a duplicate id, TryAdd keeps the existing entry and returns false, and the next
            // line still subscribes to this device.
            this.devices.TryAdd(device.DeviceId, device);
            device.StateChangeEvent += device_StateChangeEvent;
        }

        /// <summary>
        /// Forwards every state change, with its error codes, to the notification publisher.
        /// </summary>
        void device_StateChangeEvent(Guid deviceId, DeviceStates newStates, ErrorCodes[] errorCodeses)
        {
            // The first state change resolves the RecorderManager, and later calls reuse it.
            if (recorderManager == null)
                recorderManager = TenantLocator.Resolve<RecorderManager>();
            this.notificationPublisher.NotifyDeviceState(deviceId, newStates, errorCodeses);
        }

        /// <summary>
        /// Loads every stored device through a fresh DBDevice and creates and initializes them one
        /// after another. InitDevice catches failures per device, so one bad device does not stop
        /// the rest.
        /// </summary>
        public void InitAllDevice()
        {
            log.Write(LogLevel.INF, "DeviceManager - InitAllDevice start");
            DeviceInfo[] deviceDatas = new DBDevice().GetDevices();
            // A null result returns early without writing the Done log entry.
            if (deviceDatas == null)
                return;

            foreach (var device in deviceDatas)
            {
                InitDevice(device);
            }
            log.Write(LogLevel.INF, "DeviceManager - InitAllDevice Done");
        }

        /// <summary>
        /// Creates a device from its stored DeviceInfo, registers it under device.Id, subscribes to
        /// its state changes, marks it online and initializes it at once, unlike the delayed path
        /// in AddDevice. Exceptions are logged and not rethrown.
        /// </summary>
        private void InitDevice(DeviceInfo device)
        {
            try
            {
                log.Write(LogLevel.DBG, $"DeviceManager - Init Device {device.DnsEndPoint} Start");
                BaseDevice newDevice = this.deviceFactory.CreateDeviceFromDb(device);
                // TryAdd runs before InitDevice, so a device whose initialization throws still
                // stays in the registry.
                this.devices.TryAdd(device.Id, newDevice);
                newDevice.StateChangeEvent += device_StateChangeEvent;
                newDevice.SetOnlineState();
                // Initialization runs synchronously on the caller's thread, so InitAllDevice takes
                // as long as all the device initializations together.
                newDevice.InitDevice();
                log.Write(LogLevel.DBG, $"DeviceManager - Init Device {device.DnsEndPoint} Done");
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and the caller gets no sign of the
                // failure.
                log.Write(LogLevel.ERR, "DeviceManager - Error init device {0}:{1} ex:{2}", device.Host, device.Port, e.Message);
            }
        }
     
        /// <summary>
        /// Removes the device from the in-memory registry and deletes the device object, then
        /// clears the source caches and the dump history. It returns the removed device so that
        /// DeleteDevice can read its DeviceInfo.
        /// </summary>
        private async Task<BaseDevice> RemoveDevice(Guid deviceId)
        {
            BaseDevice device;
            // The device leaves the map before Delete is awaited, so lookups and the add timer
            // stop seeing it right away. A missing id throws KeyNotFoundException, which
            // DeleteDevice turns into a DeviceNotFound fault.
            if (!devices.TryRemove(deviceId, out device))
            {
                throw new KeyNotFoundException($"Device with id = {deviceId} was not found");
            }
            // The device is unsubscribed before Delete, so state changes raised during deletion
            // are not published.
            device.StateChangeEvent -= device_StateChangeEvent;
            await device.Delete();

            this.ClearSourceCache(videoDeviceMap, deviceId);
            this.ClearSourceCache(audioDeviceMap, deviceId);

            // Removes the history dump kept for this device id.
            TenantLocator.Resolve<DumpLogger>().RemoveHistoryDump(deviceId);
            return device;
        }

        /// <summary>
        /// Removes the entries in cache whose key equals valueIdRemove.
        /// </summary>
        private void ClearSourceCache(ConcurrentDictionary<Guid, SourceCache> cache, Guid valueIdRemove)
        {

            // The loop runs over a ToArray snapshot, so entries can be removed during it without
            // affecting the enumeration.
            foreach (KeyValuePair<Guid, SourceCache> pair in cache.ToArray())
            {
                if (pair.Key == valueIdRemove)
                {
                    SourceCache val;
                    cache.TryRemove(pair.Key, out val);
                }
            }
        }
        
        /// <summary>
        /// Delete single device
        /// </summary>
        /// <param name="deviceId">ID of device for deleting</param>
        public async Task DeleteDevice(Guid deviceId)
        {
            try
            {
                // Removes the device from memory through RemoveDevice, then deletes its stored
                // encoder, source, I/O, audio output, decoder, output configuration, PTZ node and
                // device rows, and finally commits the transaction. After the commit it publishes
                // one aggregate event with a delete for each encoder and source, then a delete for
                // the device itself. A missing device becomes an OperationFaultException with
                // DeviceNotFound, and any other failure is logged and rethrown.
                log.Write(LogLevel.INF, "DeviceManager - Delete device '{0}'", deviceId);
                var notifyDeleteEvents = new List<SystemEvent>();
                // RemoveDevice runs before the transaction begins, so the device object is already
                // deleted when the database work starts.
                var device = await this.RemoveDevice(deviceId);
                using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
                {
                    using (var transaction = context.BeginTransaction())
                    {
                        DeviceInfo deviceInfo = device.GetDeviceInfo();
                        log.Write(LogLevel.INF, "DeviceManager - Delete device '{0}' ({1}) and all of its audio and video sources.", device.DeviceId, deviceInfo.Host);

                        try
                        {
                            //Audio Enc
                            DBAudioEncoderConfiguration dbAuEncConf = new DBAudioEncoderConfiguration();
                            JALNOBEX.NVR.Types.AudioEncoderConfiguration[] audioEncConfigs = dbAuEncConf.GetAudioEncoderConfigurations(deviceId.ToString());
                            // Each group of ids is read before its rows are deleted, so the
                            // per-source delete events can still name them. Null or empty results
                            // add no events.
                            if (audioEncConfigs != null && audioEncConfigs.Any())
                            {
                                notifyDeleteEvents.AddRange((audioEncConfigs.Select((ae => CresteDeleteEvent(SourceType.AudioEncoder, ae.Id)))));
                            }
                            dbAuEncConf.DeleteAudioEncoderConfigurations(deviceId);

                            //Video Enc
                            DBVideoEncoderConfiguration dbVidEncConf = new DBVideoEncoderConfiguration();
                            JALNOBEX.NVR.Types.VideoEncoderConfiguration[] videoEncConfigs = dbVidEncConf.GetVideoEncoderConfigurations(deviceId.ToString());
                            if (videoEncConfigs != null && videoEncConfigs.Any())
                            {
                                notifyDeleteEvents.AddRange((videoEncConfigs.Select((ae => CresteDeleteEvent(SourceType.VideoEncoder, ae.Id)))));
                            }
                            dbVidEncConf.DeleteVideoEncoderConfigurations(deviceId);

                            //Audio Src
                            DBAudioSource dbAudioSrc = new DBAudioSource();
                            JALNOBEX.NVR.Types.AudioSource[] audioSources = dbAudioSrc.GetAudioSources(deviceId);
                            if (audioSources != null && audioSources.Any())
                            {
                                notifyDeleteEvents.AddRange((audioSources.Select((au => CresteDeleteEvent(SourceType.AudioSource, au.Id)))));
                            }
                            dbAudioSrc.DeleteAudioSources(deviceId);

                            //Video Src
                            DBVideoSource dbVidSrc = new DBVideoSource();
                            JALNOBEX.NVR.Types.VideoSource[] videoSources = dbVidSrc.GetVideoSources(deviceId);
                            if (videoSources != null && videoSources.Any())
                            {
                                notifyDeleteEvents.AddRange((videoSources.Select((vs => CresteDeleteEvent(SourceType.VideoSource, vs.Id)))));
                            }
                            dbVidSrc.DeleteVideoSources(deviceId);

                            //Io digital
                            DBDigitalIO dbDigIo = new DBDigitalIO();
                            dbDigIo.DeleteDigitalIO(deviceId);

                            //audio out
                            DBAudioOutput dbAudOut = new DBAudioOutput();
                            dbAudOut.DeleteAudioOutputs(deviceId);

                            //audio dec
                            DBAudioDecoderConfiguration dbAudioDecConf = new DBAudioDecoderConfiguration();
                            dbAudioDecConf.DeleteAudioDecoderConfigurations(deviceId);

                            //audio out conf
                            DBAudioOutputConfiguration dbAudioOutConf = new DBAudioOutputConfiguration();
                            dbAudioOutConf.DeleteAudioOutputConfigs(deviceId);

                            // PTZ nodes and then the device row are deleted last, after all the
                            // rows that refer to the device.
                            DBPTZNode dbPtz = new DBPTZNode();
                            dbPtz.DeletePTZNodeByDevice(deviceId);

                            DBDevice dbDevice = new DBDevice();
                            dbDevice.DeleteDevice(deviceId);

                            // Notifications are sent only after Commit, so listeners are never
                            // told about a delete that is rolled back.
                            transaction.Commit();
                            SystemEvent aggEvent = new SystemEvent()
                            {
                                EventType = EventType.Aggregate,
                                AggrigateEvents = notifyDeleteEvents,
                                Scope = EventScope.Device
                            };
                            // One aggregate event carries every encoder and source delete
                            // collected above. It is empty when the device had none.
                            this.notificationPublisher.Notify(aggEvent);
                            // The device's own delete is published separately, after the aggregate
                            // event.
                            this.notificationPublisher.NotifyDelete(deviceId, SourceType.Device);
                            log.Write(LogLevel.INF, "Device '{0}' ({1}) deleted.", deviceId, deviceInfo.Host);
                        }
                        catch (Exception e)
                        {
                            // The warning holds the message and the verbose entry holds the full
                            // exception. The transaction is then rolled back with the error and
                            // the exception is rethrown to the outer handlers.
                            log.Warn("Device '{0}' ({1}) was not deleted. {2}", deviceId, deviceInfo.Host, e.Message);
                            log.Verbose("Device '{0}' ({1}) was not deleted. {2}{3}", deviceId, deviceInfo.Host, Environment.NewLine, e);
                            transaction.Rollback(e);
                            throw;
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                // Callers receive an OperationFaultException with ErrorCodes.DeviceNotFound rather
                // than the KeyNotFoundException itself.
                string msg = $"DeviceManager - DeleteDevice, not found, deviceId:{deviceId} {e.Message}";
                this.log.Write(LogLevel.ERR, msg);
                throw new OperationFaultException(msg, ErrorCodes.DeviceNotFound);
            }
            catch (Exception e)
            {
                // Other exceptions, including the one rethrown after a rollback, are logged here
                // and rethrown unchanged.
                log.Write(e);
                throw;
            }
        }

        /// <summary>
        /// Builds the delete event for one source or encoder that DeleteDevice collects into its
        /// aggregate event.
        /// </summary>
        private SystemEvent CresteDeleteEvent(SourceType sourceType, Guid sourceId)
        {
            return new SystemEvent()
            {
                SourceId = sourceId,
                SourceType = sourceType,
                EventType = EventType.ResourceChange,
                EventMode = EventMode.TemporaryOverride,
                Operation = EventOperation.Delete,
                EventState = EventState.Active,
                Scope = EventScope.Device
            };
        }



        /// <summary>
        /// Return all active devices
        /// </summary>
        /// <returns>Device array with all devices</returns>
        public BaseDevice[] GetDevices()
        {
            // Returns a snapshot array, so later adds and removals do not change what the caller
            // holds.
            log.Write(LogLevel.DBG, "DeviceManager - GetDevices");
            return this.devices.Values.ToArray();
        }

        /// <summary>
        /// Return  Device by deviceId
        /// </summary>
        /// <param name="deviceId">ID of device we want get for him</param>
        /// <returns>Wanted selected device</returns>
        public BaseDevice GetDevice(Guid deviceId)
        {
            // Returns the registered device, or logs an error and throws KeyNotFoundException. The
            // TryGet methods rely on that exception type to mean "not found".
            log.Write(LogLevel.DBG, "DeviceManager - GetDevice id:{0}", deviceId);

            BaseDevice device;
            if (devices.TryGetValue(deviceId, out device))
            {
                return device;
            }

            string msg = $"DeviceManager - GetDevice, Cannot find device deviceId:{deviceId}";
            this.log.Write(LogLevel.ERR, msg);
            throw new KeyNotFoundException(msg);
        }

        /// <summary>
        /// Finds the profile in the database and returns the device that owns it. A missing profile
        /// throws ArgumentException, and a device id that is not loaded throws KeyNotFoundException
        /// from GetDevice.
        /// </summary>
        public BaseDevice GetDeviceByProfile(Guid profileId)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByProfile profileId:{0}", profileId);
            DBProfile profiles = new DBProfile();
            JALNOBEX.NVR.Types.Profile profile = profiles.GetProfile(profileId);
            if (profile == null)
                throw new ArgumentException("DeviceManager - GetDeviceByProfile, Error canno't find profile profileId" + profileId.ToString());
            return GetDevice(profile.DeviceId);
        }

        /// <summary>
        /// Same lookup as the overload above, but it also returns the profile it read. The out
        /// value is set even when GetDevice then throws.
        /// </summary>
        public BaseDevice GetDeviceByProfile(Guid profileId, out JALNOBEX.NVR.Types.Profile profile)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByProfile profileId:{0}", profileId);
            DBProfile profiles = new DBProfile();
            profile = profiles.GetProfile(profileId);
            if (profile == null)
                throw new ArgumentException("DeviceManager - GetDeviceByProfile, Error canno't find profile profileId" + profileId.ToString());
            return GetDevice(profile.DeviceId);
        }

        /// <summary>
        /// Resolves the owning device of a video source configuration through the database. It
        /// throws ArgumentException when the configuration is missing and KeyNotFoundException when
        /// the device is not loaded.
        /// </summary>
        public BaseDevice GetDeviceByVideoSourceConfig(Guid videoConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByVideoSourceConfig videoConfig:{0}", videoConfig);
            DBVideoSourceConfiguration svideo = new DBVideoSourceConfiguration();
            JALNOBEX.Common.Types.VideoSourceConfiguration vconfig = svideo.GetVideoSourceConfiguration(videoConfig);
            if (vconfig == null)
                throw new ArgumentException("DeviceManager - GetDeviceByVideoSourceConfig, Error canno't find videoConfig" + videoConfig.ToString());
            return GetDevice(vconfig.DeviceId);
        }

        /// <summary>
        /// Same pattern for a video encoder configuration id: database lookup first, then GetDevice
        /// on its DeviceId.
        /// </summary>
        public BaseDevice GetDeviceByVideoEncoder(Guid videoConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByVideoEncoder videoConfig:{0}", videoConfig);
            DBVideoEncoderConfiguration svideo = new DBVideoEncoderConfiguration();
            JALNOBEX.NVR.Types.VideoEncoderConfiguration vconfig = svideo.GetVideoEncoderConfiguration(videoConfig);
            if (vconfig == null)
                throw new ArgumentException($"DeviceManager - GetDeviceByVideoEncoder, Error canno't find videoConfig id:{videoConfig}");
            return GetDevice(vconfig.DeviceId);
        }

        /// <summary>
        /// Tries to find the device container the data source.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <param name="device">The device.</param>
        /// <returns>True in case succeeded to find the device, false otherwise</returns>
        public bool TryGetDeviceByMediaSource(Guid sourceId, out BaseDevice device)
        {
            // The video source is tried first and the audio source second. Only
            // KeyNotFoundException counts as "not found", and any other exception from a lookup
            // reaches the caller.
            var res = this.TryGetDeviceByVideoSource(sourceId, out device);
            if (!res)
                res = this.TryGetDeviceByAudioSource(sourceId, out device);

            return res;
        }

        /// <summary>
        /// Checks if the recording of the source is recorded at a remote recorder.
        /// </summary>
        /// <param name="sourceId">The source ID</param>
        /// <returns>True if the source recording is done remotely, false otherwise.</returns>
        public bool IsRemoteRecordingSource(Guid sourceId)
        {
            // Returns false when no loaded device owns the source. Lookup errors are logged and
            // rethrown.
            try
            {
                BaseDevice device;
                if (this.TryGetDeviceByMediaSource(sourceId, out device))
                {
                    return device.IsRemoteRecording;
                }
            }
            catch (Exception e)
            {
                log.Error($"DeviceManager - IsRemoteRecordingSource: Error getting device by source id: {sourceId}. '{e.Message}'");
                throw;
            }
            return false;
        }

        /// <summary>
        /// Checks if the recording of the source of the given media type is recorded at a remote recorder.
        /// </summary>
        /// <param name="sourceId">The source ID</param>
        /// <param name="type">The media type of the source</param>
        /// <returns>True if the source recording is done remotely, false otherwise.</returns>
        public bool IsRemoteRecordingSourceByType(Guid sourceId, MediaType type)
        {
            // Only InVideo and InAudio are looked up, and every other MediaType value returns
            // false. The && short-circuit also returns false when no device is found.
            try
            {
                BaseDevice device;
                switch (type)
                {
                    case MediaType.InVideo:
                        return this.TryGetDeviceByVideoSource(sourceId, out device) && device.IsRemoteRecording;
                    case MediaType.InAudio:
                        return this.TryGetDeviceByAudioSource(sourceId, out device) && device.IsRemoteRecording;
                }
            }
            catch (Exception e)
            {
                log.Error($"DeviceManager - IsRemoteRecordingSourceByType: Error getting device by source id: {sourceId}. '{e.Message}'");
                throw;
            }
            return false;
        }

        /// <summary>
        /// Read-through cache. On the first call for a source id, the video source is read from the
        /// database and its device id and token are stored in videoDeviceMap. Later calls skip the
        /// database. The device must also be in devices, or GetDevice throws KeyNotFoundException.
        /// </summary>
        public BaseDevice GetDeviceByVideoSource(Guid videoId)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByVideoSource videoId:{0}", videoId);

            SourceCache cacheInfo;
            // Two concurrent misses for the same id can both read the database. Both write equal
            // data, and the indexer assignment lets the last write win.
            if (!this.videoDeviceMap.TryGetValue(videoId, out cacheInfo))
            {
                DBVideoSource dbVideoSource = new DBVideoSource();
                var videoSource = dbVideoSource.GetVideoSource(videoId);
                cacheInfo = new SourceCache()
                {
                    deviceId = videoSource.DeviceId,
                    sourceToken = videoSource.Token,
                };
                // The indexer overwrites rather than adds, so an entry written at the same moment
                // by another caller causes no error.
                this.videoDeviceMap[videoId] = cacheInfo;
            }

            return this.GetDevice(cacheInfo.deviceId);
        }


        /// <summary>
        /// Wraps GetDeviceByVideoSource and turns only KeyNotFoundException into false, with dev
        /// left null. Other exceptions propagate.
        /// </summary>
        public bool TryGetDeviceByVideoSource(Guid videoId, out BaseDevice dev)
        {
            dev = null;
            try
            {
                dev = this.GetDeviceByVideoSource(videoId);
                return true;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Audio counterpart of TryGetDeviceByVideoSource with the same exception rule.
        /// </summary>
        public bool TryGetDeviceByAudioSource(Guid audioId, out BaseDevice dev)
        {
            dev = null;
            try
            {
                dev = this.GetDeviceByAudioSource(audioId);
                return true;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same read-through cache as GetDeviceByVideoSource, but for audio sources, stored in
        /// audioDeviceMap.
        /// </summary>
        public BaseDevice GetDeviceByAudioSource(Guid audioId)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioSource audioId:{0}", audioId);
            SourceCache cacheInfo;
            if (!this.audioDeviceMap.TryGetValue(audioId, out cacheInfo))
            {
                DBAudioSource dbAudioSource = new DBAudioSource();
                var audioSource = dbAudioSource.GetAudioSource(audioId);
                cacheInfo = new SourceCache()
                {
                    deviceId = audioSource.DeviceId,
                    sourceToken = audioSource.Token,
                };
                this.audioDeviceMap[audioId] = cacheInfo;
            }


            return this.GetDevice(cacheInfo.deviceId);
        }

        /// <summary>
        /// Resolves the device of an audio source configuration through the database. It throws
        /// ArgumentException when the configuration is missing.
        /// </summary>
        public BaseDevice GetDeviceByAudioSourceConfig(Guid audioConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioSourceConfig audioConfig:{0}", audioConfig);
            DBAudioSource dbsaudio = new DBAudioSource();
            JALNOBEX.NVR.Types.AudioSourceConfiguration aconfig = dbsaudio.GetAudioSourceConfiguration(audioConfig);
            if (aconfig == null)
                throw new ArgumentException("DeviceManager - GetDeviceByAudioSourceConfig, Error canno't find audioConfig" +
                                            audioConfig.ToString());
            return GetDevice(aconfig.DeviceId);
        }

        /// <summary>
        /// Resolves the device of an audio encoder configuration. The log text and the exception
        /// message use the word videoConfig for this audio id.
        /// </summary>
        public BaseDevice GetDeviceByAudioEncoder(Guid audioConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioEncoder videoConfig:{0}", audioConfig);
            DBAudioEncoderConfiguration svaud = new DBAudioEncoderConfiguration();
            JALNOBEX.NVR.Types.AudioEncoderConfiguration vconfig = svaud.GetAudioEncoderConfiguration(audioConfig);
            if (vconfig == null)
                throw new ArgumentException("DeviceManager - GetDeviceByAudioEncoder, Error canno't find videoConfig" +
                                            audioConfig.ToString());
            return GetDevice(vconfig.DeviceId);
        }

        /// <summary>
        /// Resolves the device of an audio output through the database. A missing output throws
        /// ArgumentException.
        /// </summary>
        public BaseDevice GetDeviceByAudioOut(Guid audioId)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioOut audioId:{0}", audioId);
            DBAudioOutput dbaudo = new DBAudioOutput();
            var ao = dbaudo.GetAudioOutput(audioId);
            if (ao == null)
                throw new ArgumentException("DeviceManager - GetDeviceByAudioOut, Error canno't find audioId" + audioId.ToString());
            return GetDevice(ao.DeviceId);
        }

        /// <summary>
        /// Resolves the device of an audio output configuration using the same pattern.
        /// </summary>
        public BaseDevice GetDeviceByAudioOutConfig(Guid audioConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioOutConfig audioConfig:{0}", audioConfig);
            DBAudioOutputConfiguration dbaudoconf = new DBAudioOutputConfiguration();
            var aoconfig = dbaudoconf.GetAudioOutputConfiguration(audioConfig);
            if (aoconfig == null)
                throw new ArgumentException("DeviceManager - GetDeviceByAudioOutConfig, Error canno't find audioConfig " + audioConfig.ToString());
            return GetDevice(aoconfig.DeviceId);
        }


        /// <summary>
        /// Resolves the device of an audio decoder configuration using the same pattern.
        /// </summary>
        public BaseDevice GetDeviceByAudioDecoder(Guid audioConfig)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByAudioDecoder videoConfig:{0}", audioConfig);
            DBAudioDecoderConfiguration svaud = new DBAudioDecoderConfiguration();
            var vconfig = svaud.GetAudioDecoderConfiguration(audioConfig);
            if (vconfig == null)
                throw new ArgumentException("DeviceManager - GetDeviceByAudioDecoder, Error canno't find videoConfig" +
                                            audioConfig.ToString());
            return GetDevice(vconfig.DeviceId);
        }

        /// <summary>
        /// Resolves the device of a digital I/O through the database. A missing I/O throws
        /// ArgumentException.
        /// </summary>
        public BaseDevice GetDeviceByIO(Guid digitalIo)
        {
            log.Write(LogLevel.DBG, "DeviceManager - GetDeviceByIO digitalIo:{0}", digitalIo);
            DBDigitalIO dbaudoo = new DBDigitalIO();
            var aoo = dbaudoo.GetDigitalIO(digitalIo);
            if (aoo == null)
                throw new ArgumentException("DeviceManager - GetDeviceByIO, Error canno't find digitalIo " + digitalIo.ToString());
            return GetDevice(aoo.DeviceId);
        }

        /// <summary>
        /// Concatenates the source event options of every loaded device into one array.
        /// </summary>
        public SourcesEventTypes[] GetSourcesEventOptions()
        {
            var srcsEvent = new List<SourcesEventTypes>();
            foreach (var d in devices.Values)
            {
                // A device without an EventConfig, or one that returns null, contributes nothing.
                var res = d.EventConfig?.GetSourcesEventOptions();
                if (res != null)
                    srcsEvent.AddRange(res);
            }

            return srcsEvent.ToArray();
        }

        /// <summary>
        /// Takes a snapshot from the device that owns the video source, using the profile whose
        /// encoder resolution is closest to the target pixel count. An unknown source throws
        /// KeyNotFoundException. A device that is not ready throws DeviceNotReady. A device without
        /// a matching profile throws ArgumentException.
        /// </summary>
        public async Task<byte[]> GetSnapshotImage(Guid sourceId, int width, int height)
        {
            var device = this.GetDeviceByVideoSource(sourceId);
            if (!device.DeviceState.IsReady())
                throw ErrorException.DeviceNotReady();

            if (device.ProfileConfig != null)
            {
                // Only profiles with both encoder and source configurations for this source are
                // compared. For example, a 1920x1080 profile (2073600, off by 1728000) loses to a
                // 640x360 profile (230400, off by 115200). When the distances are equal, the later
                // profile wins because the comparison is strict.
                var profile = device.ProfileConfig.GetAsProfiles().Where(p => p.VideoEncoderConfiguration != null && p.VideoSourceConfiguration != null
                                                                            && p.VideoSourceConfiguration.SourceId == sourceId)
                                                                  .DefaultIfEmpty()
                                                                  .Aggregate((p1, p2) =>
                                                                  {
                                                                      long p1Val = p1.VideoEncoderConfiguration.VideoResolution.Width * p1.VideoEncoderConfiguration.VideoResolution.Height;
                                                                      long p2Val = p2.VideoEncoderConfiguration.VideoResolution.Width * p2.VideoEncoderConfiguration.VideoResolution.Height;

                                                                      return Math.Abs(p1Val - SNAPSHOT_TARGET_RESOLUTION_VAL) < Math.Abs(p2Val - SNAPSHOT_TARGET_RESOLUTION_VAL) ? p1 : p2;
                                                                  });
                // With no matching profile, DefaultIfEmpty supplies a single null and Aggregate
                // returns it without calling the lambda, so execution falls through to the
                // exception below.
                if (profile != null)
                {
                    return await device.ProfileConfig.GetSnapshotImage(profile.Id, device.ProviderId, width, height);
                }
            }

            throw new ArgumentException($"DeviceManager - GetSnapshotImage, Error: Device {device.DeviceId} is not a IProfileDevice device and has no video " +
                        $"source profiles");
        }

        /// <summary>
        /// Disposes every device currently in the registry, logging each host and port first.
        /// </summary>
        public void Dispose()
        {
            log.Write(LogLevel.INF, "DeviceManager Dispose ...");
            foreach (var d in devices.Values)
            {
                log.Write(LogLevel.INF, $"DeviceManager - Dispose device '{d.Host}:{d.Port}'");
                d.Dispose();
            }
        }

        /// <summary>
        /// Asks the gateway for the models that report the PTZ_V2 capability.
        /// </summary>
        public IEnumerable<ModelCapability> GetSuportedNodeProtocols()
        {
            return TenantLocator.Resolve<BaseGateway>()
                                                        .GetSuportedModels(eCapabilities.PTZ_V2_Capability);
        }

        public static readonly Object LoadUnloadLock = new Object();

        /// <summary>
        /// Delete All devices
        /// </summary>
        public async Task DeleteAllDevices(IEnumerable<Guid> devicesToDelete = null)
        {
            // The whole loop runs inside DeleteMutex under this method's name. With a null
            // argument every loaded device is deleted. Ids that are not loaded are ignored.
            log.Write(LogLevel.INF, "DeviceManager DeleteAllDevices ...");
            await DeleteMutex.Lock(async () =>
                                   {
                                       // devicesToDelete is enumerated again for each device by
                                       // Contains.
                                       var dtd = (devicesToDelete != null) ? this.devices.Values.Where(d => devicesToDelete.Contains(d.DeviceId)) : this.devices.Values;
                                       // ToArray takes a snapshot, because each DeleteDevice
                                       // removes its entry from devices during the loop.
                                       foreach (BaseDevice d in dtd.ToArray())
                                       {
                                           try
                                           {
                                               await DeleteDevice(d.DeviceId);
                                           }
                                           catch (Exception e)
                                           {
                                               // A failed delete is logged and the loop moves on,
                                               // so the method itself does not throw for
                                               // single-device failures.
                                               log.Warn($"DeviceManager - DeleteAllDevices, Error delete device {d.EndPoint} ex:{e.Message}");
                                               log.Verbose($"DeviceManager - DeleteAllDevices, Error delete device {d.EndPoint} ex:{e}");
                                           }
                                       }
                                   },
                                   nameof(DeleteAllDevices));
        }

        /// <summary>
        /// Stores the sync option first, then applies it to a snapshot of the devices loaded at
        /// this moment.
        /// </summary>
        public async Task EnableSyncDevices(bool enable)
        {
            log.Write(LogLevel.INF, $"DeviceManager EnableSyncDevices({enable}).");
            // The stored SYNC_OPTION value is written before any device changes.
            await (new DBGeneralData()).SetBool(JALNOBEX.Common.Types.GeneralData.GeneralDataType.SYNC_OPTION, enable);
            var devToSet = this.devices.Values.ToArray();
            foreach (var d in devToSet)
            {
                d.EnableSyncDevice(enable);
            }

        }



        /// <summary>
        /// Starts the replacement on a background task and returns a completed task at once, so the
        /// caller never sees the result. Failures are only logged.
        /// </summary>
        public Task ApproveReplaceDevice(Guid deviceId)
        {
            Task.Run(async () =>
            {
                try
                {
                    SqliteProvider sq = new SqliteProvider(JALNOBEX.DAL.Common.DatabaseFile.GetConnectionString(JALNOBEX.DAL.Common.DatabaseFile.Instance.FilePath));
                    sq.ExecuteScalar("PRAGMA foreign_keys");

                    // An unknown id throws KeyNotFoundException here, which the outer catch logs.
                    BaseDevice badDevice = this.GetDevice(deviceId);
                    DeviceInfo oldDevInfo = badDevice.GetDeviceInfo();
                    bool initOldDevice = false;
                    using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
                    {
                        using (var transaction = context.BeginTransaction())
                        {
                            try
                            {
                                sq.ExecuteScalar("PRAGMA foreign_keys");

                                // Sync is disabled before the replacement data is built from the
                                // live device's handler.
                                badDevice.EnableSyncDevice(false);

                                var dataCreator = new ReplaceDeviceDataCreator();
                                IBaseDeviceData data = await dataCreator.BuildDeviceData(badDevice.EndPoint, oldDevInfo.User, deviceId, await badDevice.GetHandler(), oldDevInfo.PreferredServiceVersion);
                                // DeleteDevice removes the device from memory and deletes its rows
                                // before the new data is written under the same id.
                                await DeleteDevice(deviceId);
                                // The rebuilt data is written to the database and then read back
                                // as a DeviceInfo for the same id.
                                deviceFactory.WriteDeviceDataToDB(badDevice.EndPoint, data, true, true);
                                DeviceInfo newer = (new DBDevice()).GetDevice(deviceId);
                                // The replacement is loaded through InitDevice, so it is
                                // registered and initialized before the commit.
                                this.InitDevice(newer);

                                // The device change is published only after Commit.
                                transaction.Commit();
                                this.notificationPublisher.NotifyDeviceChange(deviceId);
                            }
                            catch (Exception ex)
                            {
                                // On failure the transaction is rolled back and initOldDevice is
                                // set so the previous data can be restored.
                                this.log.Warn($"DeviceManager - ApproveReplaceDevice, Error device {oldDevInfo.DnsEndPoint} ex:{ex}");
                                transaction.Rollback(ex);
                                initOldDevice = true;
                            }

                        }
                    }
                    // The old DeviceInfo is initialized again only after the context and
                    // transaction have been disposed.
                    if (initOldDevice)
                        this.InitDevice(oldDevInfo);

                }
                catch (Exception ex)
                {
                    // Every error on this background task ends here and is only logged.
                    this.log.Warn($"DeviceManager - ApproveReplaceDevice, Error device {deviceId} ex:{ex}");
                }
            });
            // A completed task is returned without waiting for the Task.Run started above.
            return TaskExtension.VoidTaskResult();
        }

        /// <summary>
        /// Delegates to a local-NVR extractor for the given device ids.
        /// </summary>
        public async Task<ExternalDbData> ExportDevicesData(IEnumerable<Guid> devicesIds)
        {
            return await ExternalDbDataExtractor.CreateLocalNvrDataExtractor(devicesIds).ExtractAllData();
        }

        /// <summary>
        /// Opens a gateway handler with the given credentials and asks the device for its
        /// information. The device is not added to the registry.
        /// </summary>
        public async Task<JALNOBEX.Common.Types.DeviceInfo> GetUnmanagedDeviceInfo(EndPoint endPoint, Credentials credentials, Guid providerId)
        {
            var dataFromDevice = await (await TenantLocator.Resolve<BaseGateway>()
                                        .CreateDeviceHandler(new ConnectionData(endPoint, credentials.Username, credentials.Password), providerId))
                                        .DeviceProvider
                                        .GetDeviceInformationAsync();
            return dataFromDevice;
        }

        /// <summary>
        /// Deserializes the source settings by source type, adds any schedules not yet known, then
        /// applies the settings to each target and returns one response per target. A target
        /// failure becomes UnknownError in its own response, and the other targets are unaffected.
        /// </summary>
        public async Task<ApplyToSourceResponse[]> ApplyTo(JALNOBEX.NVR.Types.ApplyToData data, Guid[] targetSources)
        {
            ApplyToDataBase sourceData = null;
            // Only AudioSource and VideoSource are deserialized. For any other type sourceData
            // stays null, the schedules step is skipped and null is passed to each device.
            if (data.Type == SourceType.AudioSource)
                sourceData = new AllPropertiesJsonSerializer().DeserializeObject<ApplyToAudioData>(data.SourceData, new ObjectTypeJsonConverter<JALNOBEX.NVR.Types.RecordingSettings>());
            if (data.Type == SourceType.VideoSource)
                sourceData = new AllPropertiesJsonSerializer().DeserializeObject<ApplyToVideoData>(data.SourceData, new ObjectTypeJsonConverter<JALNOBEX.NVR.Types.RecordingSettings>());

            if (sourceData?.Schedules != null)
            {
                var scheduleManager = TenantLocator.Resolve<ScheduleManager>();
                var oldSchedules = scheduleManager.GetAll();
                var sch = sourceData.Schedules.ToArray();
                foreach (JALNOBEX.Scheduling.Schedule s in sch)
                {
                    try
                    {
                        // Schedules are matched by id, so an existing schedule is kept unchanged.
                        // A failed add is logged and skipped.
                        if (oldSchedules.FirstOrDefault(x => x.Id == s.Id) == null)
                            await scheduleManager.AddSchedule(s);
                    }
                    catch (Exception ex)
                    {
                        this.log.Warn($"DeviceManager - ApplyTo, Error AddSchedule schedule:{s.Id} ex:{ex}");
                    }
                }
            }

            List<JALNOBEX.NVR.Types.ApplyToSourceResponse> res = new List<ApplyToSourceResponse>();
            foreach (var source in targetSources)
            {

                BaseDevice dev = null;
                var resSource = new ApplyToSourceResponse() { SourceId = source };
                try
                {
                    // An audio source is tried first. Otherwise GetDeviceByVideoSource throws for
                    // an unknown id, and the target gets UnknownError.
                    if (!TryGetDeviceByAudioSource(source, out dev))
                        dev = GetDeviceByVideoSource(source);
                    resSource.Errors = await dev.ApplyTo(source, data.Type, sourceData);
                }
                catch (Exception ex)
                {
                    this.log.Warn($"DeviceManager - ApplyTo, Error {dev?.EndPoint} targetSource:{source} ex:{ex}");
                    resSource.Errors = new[] { ErrorCodes.UnknownError };
                }
                res.Add(resSource);
                dev = null;
            }

            return res.ToArray();
        }

        /// <summary>
        /// Builds the settings of one source in the form that ApplyTo reads back. An audio source
        /// is tried first. Otherwise the id must be a loaded video source, or KeyNotFoundException
        /// propagates.
        /// </summary>
        public async Task<ApplyToData> GetApplyToData(Guid sourceId, bool streamAndRecordingSettings, bool imagingSettings)
        {
            BaseDevice dev;
            ApplyToData data = new ApplyToData();
            ApplyToDataBase sourceData = null;
            if (this.TryGetDeviceByAudioSource(sourceId, out dev))
            {
                sourceData = await dev.GetAudioApplyToData(sourceId);
                data.Type = SourceType.AudioSource;
            }
            else
            {
                dev = this.GetDeviceByVideoSource(sourceId);
                sourceData = await dev.GetVideoApplyToData(sourceId, streamAndRecordingSettings, imagingSettings);
                data.Type = SourceType.VideoSource;
            }

            data.SourceId = sourceId;
            // Recording settings are added only when requested, for audio and video sources alike.
            if (streamAndRecordingSettings)
            {
                RecorderManager recordingManager = TenantLocator.Resolve<RecorderManager>();
                sourceData.Recording = await recordingManager.GetRecordingSettings(sourceId);
            }

            // Includes only the stored schedules that the recording plans refer to, so ApplyTo can
            // create them on the target side.
            if (sourceData.Recording?.Plans != null)
            {
                var schList = new DBSchedule().GetAll();
                sourceData.Schedules = schList.Where(x => sourceData.Recording.Plans.Any(y => y.ScheduleId == x.Id)).ToArray();
            }

            // Uses the same serializer and RecordingSettings converter that ApplyTo uses to
            // deserialize.
            data.SourceData = new AllPropertiesJsonSerializer().SerializeObject(sourceData, new ObjectTypeJsonConverter<JALNOBEX.NVR.Types.RecordingSettings>());
            return data;
        }

        /// <summary>
        /// Cached mapping from a source id to its device id and source token, stored in
        /// videoDeviceMap and audioDeviceMap.
        /// </summary>
        private struct SourceCache
        {
            public Guid deviceId;
            public string sourceToken;
        }
    }
}
