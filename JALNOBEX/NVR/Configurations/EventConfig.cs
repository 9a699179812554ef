/*
 * Keeps a device's event subscription and its stored per-source event options in line with what
 * the device reports. RegisterDeviceForEvents either reuses the device handler's live event
 * handler or builds one from the video, audio and digital IO records in the database, then
 * registers it; the translator it captures is the one NewSource later extends. SyncDevice applies
 * the stored event mode first and then reconciles options, while SyncDB only reconciles.
 * Reconciling asks the provider for its event topics, expands them through ParseTopics into
 * per-source event types, and rewrites the stored options only when something was added or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.WCF.Common;
using EventHandler = JALNOBEX.Gateway.NVR.Handlers.EventHandler;
using AudioSource = JALNOBEX.NVR.Types.AudioSource;
using DigitalIO = JALNOBEX.NVR.Types.DigitalIO;
using Profile = JALNOBEX.NVR.Types.Profile;
using VideoSource = JALNOBEX.NVR.Types.VideoSource;

namespace JALNOBEX.NVR.Configurations
{
    public class EventConfig : BaseConfig
    {
        /// <summary>
        /// Set when this instance creates a new event handler or reuses the device handler's one;
        /// NewSource adds sources into it, so NewSource needs a prior RegisterDeviceForEvents call.
        /// </summary>
        private DeviceEventsTranslator sourceTranslator;

        public EventConfig(Guid deviceId, Func<Task<DeviceHandler>> getHandler, ConnectionData connectionData): base(deviceId, getHandler, connectionData)
        {
            
        }

        /// <summary>
        /// Does nothing for devices whose provider reports no event support. Every exception is
        /// logged and swallowed, so callers such as SyncEventMode cannot tell a failed registration
        /// from a successful one.
        /// </summary>
        public void RegisterDeviceForEvents(DeviceHandler deviceHandler)
        {
            try
            {
                if(!deviceHandler.DeviceProvider.SuportedServices.IsEventsSupported)
                {
                    log.Write(LogLevel.VERBOSE, "Skip Events Register for {0} (not supported by the device)", deviceHandler.ConnectionData.EndPoint);
                    return;
                }

                EventHandler eventHandler;
                if (deviceHandler.IsEventInit)
                {
                    eventHandler = deviceHandler.EventHandler;
                    // The `as` cast leaves sourceTranslator null when the live handler's
                    // translator is of another type.
                    sourceTranslator = eventHandler.SourceTranslator as DeviceEventsTranslator;
                }
                else
                {
                    eventHandler = CreateEventHandler(deviceHandler);
                }
                // CreateEventHandler's result comes from the device handler, so a null there ends
                // registration with only a verbose log.
                if (eventHandler == null) {
                    log.Write(LogLevel.VERBOSE, "Could not register to events from {0}", deviceHandler.ConnectionData.EndPoint);
                    return;
                }
                // isRegistered only decides whether the success line is logged; a false result is
                // neither logged nor reported.
                eventHandler.Register(out bool isRegistered);
                if (isRegistered)
                {
                    log.Write(LogLevel.VERBOSE, string.Format("Registered to events from {0}:{1}", deviceHandler.ConnectionData.EndPoint.Host, deviceHandler.ConnectionData.EndPoint.Port));
                }
                
            }
            catch (OperationFaultException ex)
            {
                log.Write(LogLevel.ERROR, "RegisterDeviceForEvents deviceId {0} - Failed, ex={1}", deviceHandler.ConnectionData.EndPoint, ex.Message);

            }
            catch (Exception error)
            {
                log.Write(LogLevel.ERROR, "DeviceOperations - RegisterDeviceForEvents, Failed connect to host: {0}, exception {1}", deviceHandler.ConnectionData.EndPoint, error);
            }
        }
        /// <summary>
        /// Builds a fresh translator seeded with every video source configuration, audio source
        /// configuration and digital IO stored for this device, then asks the device handler for an
        /// event handler bound to it, the stored provider id and the stored event mode. The stored
        /// device must have a ProviderId: .Value on an empty nullable throws
        /// InvalidOperationException, which RegisterDeviceForEvents catches and logs.
        /// </summary>
        private EventHandler CreateEventHandler(DeviceHandler deviceHandler)
        {
            // sourceTranslator is replaced before the handler exists, so NewSource adds to this
            // new translator even if handler creation then returns null.
            sourceTranslator = new DeviceEventsTranslator();

            var dbVideoSourceConfigurationRepository = new DBVideoSourceConfiguration();
            var videoSourceConfigurations = dbVideoSourceConfigurationRepository.GetVideoSourceConfigurations(this.deviceId.ToString());
            sourceTranslator.AddSources(videoSourceConfigurations);


            var dbDeviceAudioSourceConfigurationRepository = new DBAudioSource();
            var audioSourceConfigurations = dbDeviceAudioSourceConfigurationRepository.GetDeviceAudioSourceConfigurations(this.deviceId.ToString());
            sourceTranslator.AddSources(audioSourceConfigurations);

            var dbDigitalIOSourceRepository = new DBDigitalIO();
            var digital = dbDigitalIOSourceRepository.GetDigitalIOs(this.deviceId.ToString());
            sourceTranslator.AddSources(digital);

            var device =new DBDevice().GetDevice(this.deviceId);

            return deviceHandler.CreateEventHandler(this.deviceId, sourceTranslator, device.ProviderId.Value, device.EventMode);
        }

        

        /// <summary>
        /// The database is written first because SyncEventMode reads the mode back from it and
        /// compares it with the live provider's mode.
        /// </summary>
        public async Task SetDeviceEventMode(EventModes mode)
        {
            var dbDeviceRepository = new DBDevice();
            dbDeviceRepository.SetEventMode(deviceId, mode);

            await SyncEventMode();
        }
        /// <summary>
        /// Returns what the repository stores for this device; Sync treats null or an empty array
        /// as no stored options.
        /// </summary>
        public SourcesEventTypes[] GetSourcesEventOptions()
        {
            var repo = new DBDeviceOptions();
            return repo.GetSourcesEventOptions(deviceId);
        }
       

        /// <summary>
        /// Event mode is applied before options are reconciled; SyncEventMode rethrows its
        /// failures, so Sync does not run in that case.
        /// </summary>
        public override async Task SyncDevice()
        {
            await SyncEventMode();
            await Sync();
        }

        private async Task SyncEventMode()
        {
            try
            {
                var dbDevice = new DBDevice();
                var devInfo = dbDevice.GetDevice(deviceId);

                var handler = await GetHandler();
                // A live handler whose mode differs is switched in place. In every other case, no
                // initialised handler or a mode that already matches, RegisterDeviceForEvents
                // runs, which builds a handler when none exists or re-registers the existing one.
                if (handler.IsEventInit && devInfo.EventMode != handler.EventHandler.EventProvider.EventMode)
                {
                    await handler.EventHandler.SetEventMode(devInfo.EventMode);
                }
                else
                {
                    RegisterDeviceForEvents(handler);
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "ConfigurationMgrEngine - {0} Fail error: {1}", nameof(SetDeviceEventMode), ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Only reconciles stored event options; event mode and registration are left untouched.
        /// </summary>
        public override async Task SyncDB()
        {
            await Sync();
        }

        /// <summary>
        /// Reconciles stored per-source event options with what the device reports: sources and
        /// event types the device no longer reports are removed, new ones are added, and the result
        /// is written back only if anything changed. All exceptions are logged and swallowed.
        /// </summary>
        private async Task Sync()
        {
            try
            {
                var handler = await GetHandler();
                var provider = handler.DeviceProvider;
                if (!provider.SuportedServices.IsEventsSupported)
                {
                    return;
                }
                var devSrcEvents = await GetDeviceSourcesEventOption(provider);
                // When the device reports no placeable topics the stored options are left as they
                // are, not cleared.
                if (devSrcEvents == null)
                {
                    return;
                }
                var updated = false;
                var device = new List<SourcesEventTypes>();
                var dbSrcEvents = GetSourcesEventOptions();
                if (dbSrcEvents != null && dbSrcEvents.Any())
                {
                    device.AddRange(dbSrcEvents);
                }
               
                // Iterates a snapshot so sources can be removed from the list inside the loop.
                // Example: stored A{E1, E2}, device reports A{E1} and B{E1}; this pass drops E2
                // from A, the next pass adds B, and updated is true so both changes are saved.
                foreach (var dbTopic in device.ToArray())
                {
                    var devTopic = devSrcEvents.FirstOrDefault(x => x.SourceId == dbTopic.SourceId);
                    if (devTopic == null)
                    {
                        updated = true;
                        device.Remove(dbTopic);
                        log.Write(LogLevel.ERROR, $"EventConfig - Sync, Device does not support events on {dbTopic.SourceType} id:{dbTopic.SourceId}");
                        continue;
                    }
                    foreach (var eventType in dbTopic.EventTypes)
                    {
                        if (devTopic.EventTypes.All(x => x != eventType))
                        {
                            updated = true;
                            dbTopic.RemoveEventType(eventType);
                            log.Write(LogLevel.ERROR, $"EventConfig - Sync, Device does not support events on {dbTopic.SourceType} event type:{eventType} source id:{dbTopic.SourceId}");
                        }
                    }
                }
                // Runs on the already pruned list; a source reported for the first time is added
                // as the device's own object with all its event types.
                foreach (var devTopic in devSrcEvents)
                {
                    var dbTopic = device.FirstOrDefault(x => x.SourceId == devTopic.SourceId);
                    if (dbTopic == null)
                    {
                        updated = true;
                        device.Add(devTopic);
                        log.Write(LogLevel.ERROR, $"EventConfig - Sync, Device support new event on {devTopic.SourceType} id:{devTopic.SourceId}");
                        continue;
                    }
                    foreach (var eventType in devTopic.EventTypes)
                    {
                        if (dbTopic.EventTypes.All(x => x != eventType))
                        {
                            updated = true;
                            dbTopic.AddEventType(eventType);
                            log.Write(LogLevel.ERROR, $"EventConfig - Sync, Device support new event type:{eventType} on {devTopic.SourceType} id:{devTopic.SourceId}");
                        }
                    }
                }
                // No repository write happens when stored and reported options already match.
                if (updated)
                {
                    var repo = new DBDeviceOptions();
                    repo.SetSourcesEventOptions(deviceId, device.ToArray());
                }

            }
            catch(Exception ex)
            {
                log.Write(LogLevel.ERROR, $"EventConfig - Sync, Error {deviceId} ex:{ex.Message}");
            }
        }
        /// <summary>
        /// Returns null when the device reports no topics or none that ParseTopics can place;
        /// otherwise the model name and every source list are loaded from the database so topics
        /// can be expanded to source ids.
        /// </summary>
        private async Task<SourcesEventTypes[]> GetDeviceSourcesEventOption(IDeviceProvider provider)
        {
            var eventProps = await provider.GetEventPropertiesAsync();
            if (eventProps?.Topics == null)
            {
                log.Write(LogLevel.ERROR, $"EventConfig - Sync, Error device didnt return any events topic {deviceId}.");
                return null;
            }

            var dev = new DBDevice().GetDevice(deviceId);

            var audioSources = new DBAudioSource().GetAudioSources(deviceId);
            var videoSources = new DBVideoSource().GetVideoSources(deviceId);
            var profiles = new DBProfile().GetProfiles(deviceId.ToString());
            var dbDigitalIO = new DBDigitalIO();
            var digitalInputs = dbDigitalIO.GetDigitalInputs(deviceId.ToString());
            var relays = dbDigitalIO.GetRelaysOuts(deviceId.ToString());

            return ParseTopics(dev.ModelName, eventProps.Topics, deviceId, audioSources, videoSources, profiles, digitalInputs, relays, log);
        }

        /// <summary>
        /// Works only on its arguments, with no database access. The mapper turns the model's raw
        /// topics into (sourceType, eventType) items; each item applies to every source of its
        /// type, and the dictionary merges event types per source id. Example: items (VideoSource,
        /// E1) and (System, E2) with video sources V1 and V2 give V1{E1}, V2{E1} and an entry for
        /// devId with {E2}. An item that throws is logged and skipped; an empty result returns
        /// null.
        /// </summary>
        public static SourcesEventTypes[] ParseTopics(string modelName, string[] eventTopics, Guid devId, AudioSource[] audioSources, VideoSource[] videoSources, Profile[] profiles, DigitalIO[] digitalInputs, DigitalIO[] relays, JALNOBEX.Log.ILogger log)
        {
            var props = EventTopicsMapper.Instance.WriteDeviceTopics(modelName, eventTopics);
            if (props == null)
            {
                log.Write(LogLevel.ERROR, $"EventConfig - Sync, Error device didnt return any known events topic {devId}.");
                return null;
            }
            var device = new Dictionary<Guid, SourcesEventTypes>();
            foreach (var item in props)
            {
                try
                {
                    if (item.eventType == EventType.Unknown)
                    {
                        continue;
                    }
                    var idArray = GetSourcesIds(item.sourceType, devId, audioSources, videoSources, profiles, digitalInputs, relays);
                    // Null means the source list for this type was not supplied, so the item is
                    // skipped rather than failing.
                    if (idArray == null)
                    {
                        continue;
                    }
                    foreach (var id in idArray)
                    {
                        if (!device.ContainsKey(id))
                        {
                            device[id] = new SourcesEventTypes()
                            {
                                SourceId = id,
                                SourceType = item.sourceType
                            };
                        }
                        device[id].AddEventType(item.eventType);
                    }
                }
                catch (Exception ex)
                {
                    log.Write(LogLevel.ERROR, $"EventConfig - ParseTopics, Error {ex.Message}");
                    continue;
                }
            }
            if (!device.Any())
            {
                return null;
            }
            return device.Values.ToArray();
        }

        /// <summary>
        /// System events belong to the device itself, so its id is returned. AudioSourceToken
        /// shares the VideoSource branch and yields video source ids. A null list gives null and an
        /// empty list an empty array, both adding nothing; a type without a case throws, which
        /// ParseTopics catches per item.
        /// </summary>
        private static Guid[] GetSourcesIds(SourceType sourceType, Guid deviecId, AudioSource[] audioSources, VideoSource[] videoSources, Profile[] profiles, DigitalIO[] digitalInputs, DigitalIO[] relays)
        {
            switch (sourceType)
            {
                case SourceType.System:
                    return new[] { deviecId };

                case SourceType.AudioSource:
                    if (audioSources == null)
                    {
                        return null;
                    }
                    return audioSources.Select(x => x.Id).ToArray();
                    
                case SourceType.AudioSourceToken:
                case SourceType.VideoSource:
                    if (videoSources == null)
                    {
                        return null;
                    }
                    return videoSources.Select(x => x.Id).ToArray();
                   
                case SourceType.Profile:
                    if (profiles == null)
                    {
                        return null;
                    }
                    return profiles.Select(x => x.Id).ToArray();

                case SourceType.DigitalInput:
                    if (digitalInputs == null)
                    {
                        return null;
                    }
                    return digitalInputs.Select(x => x.Id).ToArray();

                case SourceType.RelayOutput:
                    if (relays == null)
                    {
                        return null;
                    }
                    return relays.Select(x => x.Id).ToArray();

            }
            throw new Exception($"EventConfig - GetSourcesIds, Error unknown source type {sourceType}");
        }

        /// <summary>
        /// Reloads every stored record of the given kind and adds them to the translator captured
        /// by RegisterDeviceForEvents; DigitalInput and RelayOutput both reload all digital IOs.
        /// The method is not async, so an unsupported type throws from the call itself instead of
        /// returning a faulted task, and the work is finished before the completed task is
        /// returned.
        /// </summary>
        public Task NewSource(IBaseCommonType[] sources, SourceType sourceType)
        {
            switch (sourceType)
            {
                case SourceType.AudioSource:
                    var dbAudioSource = new DBAudioSource();
                    var audioSources = dbAudioSource.GetDeviceAudioSourceConfigurations(this.deviceId.ToString());
                    sourceTranslator.AddSources(audioSources);

                    break;
                case SourceType.VideoSource:
                    var dbVideoSourceConfigurationRepository = new DBVideoSourceConfiguration();
                    var video = dbVideoSourceConfigurationRepository.GetVideoSourceConfigurations(this.deviceId.ToString());
                    sourceTranslator.AddSources(video);
                    break;
                case SourceType.DigitalInput:
                case SourceType.RelayOutput:
                    var dbDigitalIOSourceRepository = new DBDigitalIO();
                    var digital = dbDigitalIOSourceRepository.GetDigitalIOs(this.deviceId.ToString());
                    sourceTranslator.AddSources(digital);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sourceType), sourceType, null);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns null when the handler has no initialised event handler or when anything fails;
        /// errors are logged only at verbose level.
        /// </summary>
        public async Task<object> DumpStatus()
        {
            try
            {
                var handler = await GetHandler();
                if (!handler.IsEventInit)
                {
                    return null;
                }
                return handler.EventHandler.EventProvider.DumpStatus();
            }
            catch(Exception ex)
            {
                log.Verbose($"EventConfig - DumpStatus, Error deviceId:{deviceId} ex:{ex.Message}");
                return null;
            }
        }
    }
}
