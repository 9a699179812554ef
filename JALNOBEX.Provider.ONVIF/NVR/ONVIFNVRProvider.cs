using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Discovery;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Gateway.Providers.Extensions;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Extensions.Onvif;
using JALNOBEX.Onvif.Contract;
using JALNOBEX.Onvif.Contract.Device;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.Onvif.Contract.Media;
using JALNOBEX.Onvif.Contract.PTZ;
using JALNOBEX.Onvif.Contract.Recording;
using JALNOBEX.Onvif.Contract.Schedule;
using JALNOBEX.Onvif.Contract.Search;
using JALNOBEX.Scheduling;
using CommonError = JALNOBEX.Common.Errors.Error;

namespace JALNOBEX.Provider.ONVIF.NVR
{
    /// <summary>
    /// Builds on ONVIFDeviceProvider for the standard ONVIF calls and adds the NVR provider and
    /// schedule contracts. The wcfClient and connectionData fields it uses are not declared here,
    /// so they come from the base class and are shared with it.
    /// </summary>
    internal class ONVIFNVRProvider : ONVIFDeviceProvider, INVRProvider, ScheduleControlExtensionContract
    {
        /// <summary>
        /// Gets all the events for the ALL device sources
        /// </summary>
        public async Task<SourcesEventTypes[]> GetResourcesEventOptions()
        {
            // Stays null if the delegate never runs or the service answers with null, and the
            // caller gets that null back unchanged.
            SourcesEventTypes[] types = null;

            // The events extension dispatcher runs the delegate under the operation name
            // "GetSourcesEventTypes", which differs from this method's name.
            await wcfClient.EventsExtDispatchAsync(async (EventClientEx client) =>
            {
                types = await client.GetSourcesEventOptionsAsync();
            }, "GetSourcesEventTypes");

            return types;
        }

        /// <summary>
        /// Writes each item's Id from its string Token in place and returns the same array, not a
        /// copy. A null array passes through as null, and an empty one comes back untouched. Every
        /// token must be a GUID string: Guid.Parse throws FormatException for any other text and
        /// ArgumentNullException for a null token, and that exception propagates to whichever Get
        /// method called SetIds.
        /// </summary>
        private static T[] SetIds<T> (T[] result) where T:IBaseCommonType
        {
            if (result != null)
            {
                CollectionExtention.ForEach(result, p =>
                {
                    // Example: a Token of "d3b07384-d9a0-4c9b-8f2e-1a2b3c4d5e6f" gives an Id with
                    // that same value, while a Token such as "profile_1" throws FormatException.
                    p.Id = Guid.Parse(p.Token);

                });
            }

            return result;
        }

        #region Common Properties 

        /// <summary>
        /// Derived on each read rather than stored. "Ext" is appended directly to the media service
        /// address with no separator, so an address ending in "/Media" becomes one ending in
        /// "/MediaExt". connectionData then turns that string into the endpoint.
        /// </summary>
        protected EndpointAddress MediaServiceExtEndpoint
            => this.connectionData.GetEndpointAddress(this.Services.MediaXAddr + "Ext");

        #endregion Common Properties 


        #region Profiles

        /// <summary>
        /// The base class fetches the profiles, and this override then gives each one an Id parsed
        /// from its Token through SetIds. The device's profile tokens must therefore be GUID
        /// strings, or the call throws after the fetch has already succeeded.
        /// </summary>
        public override async Task<Profile[]> GetProfiles(string deviceToken)
        {
            return SetIds(await base.GetProfiles(deviceToken));
        }

        #endregion Profiles 

 
        #region Audio Sources 

        /// <summary>
        /// Same two steps as GetProfiles: the base class fetches, then SetIds derives each audio
        /// source's Id from its Token.
        /// </summary>
        public override async Task<AudioSource[]> GetAudioSources(string deviceToken)
        {
            return SetIds(await base.GetAudioSources(deviceToken));
        }

        #endregion Audio Sources

        #region Video Sources

        /// <summary>
        /// Base fetch followed by SetIds, so each video source Id equals its Token parsed as a
        /// Guid.
        /// </summary>
        public override async Task<VideoSource[]> GetVideoSources(string deviceToken)
        {
            return SetIds(await base.GetVideoSources(deviceToken));
        }

        #endregion Video Sources

        #region VideoSourceConfiguration 

        /// <summary>
        /// Video source configurations get their Ids from their Tokens after the base fetch,
        /// through SetIds.
        /// </summary>
        public override async Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string deviceToken)
        {
            return SetIds(await base.GetVideoSourceConfigurations(deviceToken));
        }

        #endregion VideoSourceConfiguration

        #region AudioEncoderConfigurations 

        /// <summary>
        /// Base fetch plus SetIds, so audio encoder configuration tokens must parse as GUIDs.
        /// </summary>
        public override async Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string deviceToken)
        {
            return SetIds(await base.GetAudioEncoderConfigurations(deviceToken));
        }

        #endregion AudioEncoderConfigurations

        #region VideoEncoderConfigurations 

        /// <summary>
        /// Base fetch plus SetIds, so video encoder configuration tokens must parse as GUIDs.
        /// </summary>
        public override async Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string deviceToken)
        {
            return SetIds(await base.GetVideoEncoderConfigurations(deviceToken));
        }

        #endregion VideoEncoderConfigurations

        #region AudioSourceConfiguration 

        /// <summary>
        /// Base fetch plus SetIds for audio source configurations, keeping Id and Token in step as
        /// in the other list overrides.
        /// </summary>
        public override async Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string deviceToken)
        {
            return SetIds(await base.GetAudioSourceConfigurations(deviceToken));
        }

        #endregion AudioSourceConfiguration
        
        #region As Profles Implementation 

        /// <summary>
        /// Removes a profile by its Guid, whereas GetAsProfile looks one up by string token. Both
        /// go through the media extension dispatcher.
        /// </summary>
        public async Task RemoveAsProfile(Guid profileId)
        {
            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.RemoveAsProfile(profileId);
            }, "RemoveAsProfile");
        }

        /// <summary>
        /// Creates profiles for one video resource with the given encoder configuration. The
        /// service may answer with more than one profile, and each is passed through
        /// UpdateASProfile before being returned.
        /// </summary>
        public async Task<Profile[]> CreateAsProfile(Guid videoResource, VideoEncoderConfiguration conf)
        {
            // Filled only by the delegate, so it holds the service's reply once the dispatch has
            // completed.
            Profile[] profiles = null;
            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                profiles = await dispatcher.CreateAsProfile(videoResource, conf);
            }, "CreateAsProfile");

            // Each returned profile is rewritten in place, so the caller receives the same array
            // the service sent, with string tokens filled from the Guid Ids.
            foreach (var item in profiles)
            {
                UpdateASProfile(item);
            }

            return profiles;
        }

        /// <summary>
        /// Not async. The delegate returns the service call's task directly, and that task is
        /// handed back to the caller, so any failure shows up when the caller awaits. ToOnvif maps
        /// the common protocol value to its ONVIF form before sending.
        /// </summary>
        public Task SetProtocolType(string sourceToken, MediaType mediaType, CommunicationProtocol protocol)
        {
            return wcfClient.MediaExtDispatchAsync((MediaExtensionClient dispatcher) =>
            {
                return dispatcher.SetProtocolTypeAsync(sourceToken, mediaType, ProtocolTypeExtension.ToOnvif(protocol));
            }, "SetProtocolType");
        }

        /// <summary>
        /// Reads every profile of one device from the media extension service and normalizes their
        /// tokens before returning them.
        /// </summary>
        public async Task<Profile[]> GetAsProfiles(string deviceToken)
        {
            Profile[] profs = null;
            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                profs = await dispatcher.GetAsProfilesAsync(deviceToken);
            }, "GetAsProfiles");

            // A null reply, or a delegate that never assigns, becomes an empty array, so callers
            // can iterate the result without a null check.
            if (profs == null)
                return new Profile[0];

            // Tokens are rewritten per profile, so the array keeps the service's order and length.
            foreach (var item in profs)
            {
                UpdateASProfile(item);
            }

            return profs;
        }

        /// <summary>
        /// The reverse of SetIds: each configuration present on the profile gets its string Token
        /// from its Guid Id. Example: an Id with the value d3b07384-d9a0-4c9b-8f2e-1a2b3c4d5e6f
        /// becomes the Token "d3b07384-d9a0-4c9b-8f2e-1a2b3c4d5e6f", lowercase and hyphenated. Each
        /// null configuration is skipped on its own, so a profile with only video parts leaves its
        /// audio parts null and does not throw.
        /// </summary>
        private void UpdateASProfile(Profile prof)
        {
            if (prof.VideoEncoderConfiguration != null)
                prof.VideoEncoderConfiguration.Token = prof.VideoEncoderConfiguration.Id.ToString();
            // Source configurations carry two links: their own Token, and SourceToken, which names
            // the source they read from and is taken from SourceId.
            if (prof.VideoSourceConfiguration != null)
            {
                prof.VideoSourceConfiguration.Token = prof.VideoSourceConfiguration.Id.ToString();
                prof.VideoSourceConfiguration.SourceToken = prof.VideoSourceConfiguration.SourceId.ToString();
            }
            if (prof.AudioEncoderConfiguration != null)
                prof.AudioEncoderConfiguration.Token = prof.AudioEncoderConfiguration.Id.ToString();
            if (prof.AudioSourceConfiguration != null)
            {
                prof.AudioSourceConfiguration.Token = prof.AudioSourceConfiguration.Id.ToString();
                prof.AudioSourceConfiguration.SourceToken = prof.AudioSourceConfiguration.SourceId.ToString();
            }
            // The decoder configuration has only its own Token, with no source link.
            if (prof.AudioDecoderConfiguration != null)
                prof.AudioDecoderConfiguration.Token = prof.AudioDecoderConfiguration.Id.ToString();
            // Output configurations likewise point to their output through OutputToken, which is
            // taken from OutputId.
            if (prof.AudioOutputConfiguration != null)
            {
                prof.AudioOutputConfiguration.Token = prof.AudioOutputConfiguration.Id.ToString();
                prof.AudioOutputConfiguration.OutputToken = prof.AudioOutputConfiguration.OutputId.ToString();
            }
        }

        /// <summary>
        /// Looks up one profile by token through the media extension dispatcher and normalizes its
        /// tokens the same way GetAsProfiles does.
        /// </summary>
        public async Task<Profile> GetAsProfile(string profileToken)
        {            
            Profile prof = null;
            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                prof = await dispatcher.GetAsProfileAsync(profileToken);
            }, "GetAsProfile");

            // A null reply returns null here, before UpdateASProfile, which reads the profile's
            // properties and would otherwise throw on null.
            if(prof == null)
                return null;

            UpdateASProfile(prof);

            return prof;
        }

        /// <summary>
        /// Reads which protocol a source uses for the given media type and converts the reply to
        /// the common enum.
        /// </summary>
        public async Task<CommunicationProtocol> GetProtocolType(string sourceToken, MediaType mediaType)
        {
            // Seeded with the default CommProtocol value. If the delegate never assigns, ToCommon
            // converts that default instead of a real reply.
            var commSetting = default(JALNOBEX.Onvif.Contract.Types.CommProtocol);

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                commSetting = await dispatcher.GetProtocolTypeAsync(sourceToken, mediaType);
            }, "GetProtocolType");

            return commSetting.ToCommon();
        }

        #endregion As Profles Implementation 

        #region Update Methods 

        /// <summary>
        /// The lambda awaits the service call, so the task returned to the caller completes only
        /// after the update has finished on the service.
        /// </summary>
        public Task UpdateGenericProfileMediaUri(string profileToken, string uri)
        {          
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.UpdateGenericProfileMediaUri(profileToken, uri);
            }, "UpdateGenericProfileMediaUri");
        }

        /// <summary>
        /// Both the current token and newToken are sent to the service unchanged, and nothing is
        /// changed locally.
        /// </summary>
        public Task UpdateGenericVideoSourceToken(string videoSourceToken, string newToken)
        {        
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.UpdateGenericVideoSourceToken(videoSourceToken, newToken);
            }, "UpdateGenericVideoSourceToken");
        }

        /// <summary>
        /// Audio counterpart of UpdateGenericVideoSourceToken, taking the same pair of old and new
        /// token arguments.
        /// </summary>
        public Task UpdateGenericAudioSourceToken(string audioSourceToken, string newToken)
        {         
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.UpdateGenericAudioSourceToken(audioSourceToken, newToken);
            }, "UpdateGenericAudioSourceToken");
        }

        /// <summary>
        /// Width and height are forwarded as given. The bytes are whatever the service returns, or
        /// null if the delegate never assigns.
        /// </summary>
        public async Task<byte[]> GetSnapshotImage(string profileToken, int width, int height)
        {
            byte[] image = null;

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                image = await dispatcher.GetSnapshotImage(profileToken, width, height);
            }, "GetSnapshotImage");

            return image;
        }

        /// <summary>
        /// New resources are added under the owning device's Guid, with sourceType telling the
        /// service which kind they are. Removal takes a single resource Guid instead.
        /// </summary>
        public Task AddGenericResources(Guid deviceId, GenericSource[] newResources, SourceType sourceType)
        {          
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.AddGenericResources(deviceId, newResources, sourceType);
            }, "AddGenericResources");
        }

        /// <summary>
        /// Identifies the resource by Guid alone plus its kind, with no device id.
        /// </summary>
        public Task RemoveGenericResources(Guid resourceId, SourceType sourceType)
        {
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.RemoveGenericResources(resourceId, sourceType);
            }, "RemoveGenericResources");
        }

        #endregion Update Methods 


        #region Video Encoders

        /// <summary>
        /// Returns the stream options the service lists for a profile, or null when nothing is
        /// assigned.
        /// </summary>
        public async Task<VideoStreamOptions[]> GetCompatibleVideoEncoderConfigurationOptions(string profileToken)
        {
            VideoStreamOptions[] options = null;

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                options = await dispatcher.GetCompatibleVideoEncoderConfigurationOptions(profileToken);
            }, "GetCompatibleVideoEncoderConfigurationOptions");

            return options;
        }

        /// <summary>
        /// The configuration comes from the extension service and is not passed through SetIds or
        /// UpdateASProfile, so its Id and Token are left as the service sends them.
        /// </summary>
        public async Task<VideoEncoderConfiguration> GetVideoEncoderConfigurationFromDevice(string configToken)
        {
            VideoEncoderConfiguration config = null;

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                config = await dispatcher.GetVideoEncoderConfigurationFromDevice(configToken);
            }, "GetVideoEncoderConfigurationFromDevice");

            return config;
        }

        /// <summary>
        /// Attaches an existing encoder configuration to a profile, both identified by string
        /// token.
        /// </summary>
        public async Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken)
        {
            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.AddUnusedVideoEncoderConfiguration(profileToken, configurationToken);
            }, "AddUnusedVideoEncoderConfiguration");
        }

        #endregion Video Encoders

        #region Auxiliary Command 

        /// <summary>
        /// The Guid is sent in its string form, the same conversion GetAuxiliaryCommands uses, so
        /// both calls address the source the same way.
        /// </summary>
        public Task SendAuxiliaryCommand(Guid videoSourceId, string command)
        {
            return wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                await dispatcher.SendAuxiliaryCommand(videoSourceId.ToString(), command);
            }, "SendAuxiliaryCommand");
        }

        public async Task<AuxCommandOptions> GetAuxiliaryCommands(Guid videoSourceId)
        {
            // Seeded with an empty AuxCommandOptions, so the caller gets a non-null object when
            // the delegate never assigns. A null reply from the service still overwrites it.
            AuxCommandOptions commands = new AuxCommandOptions();

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                commands = await dispatcher.GetAuxiliaryCommands(videoSourceId.ToString());
            }, "GetAuxiliaryCommands");

            return commands;
        }
        #endregion Auxiliary Command 

        #region Audio Encoders

        /// <summary>
        /// Audio counterpart of GetVideoEncoderConfigurationFromDevice: fetched through the media
        /// extension with no Id or Token rewriting.
        /// </summary>
        public async Task<AudioEncoderConfiguration> GetAudioEncoderConfigurationFromDevice(string configToken)
        {
            AudioEncoderConfiguration config = null;

            await wcfClient.MediaExtDispatchAsync(async (MediaExtensionClient dispatcher) =>
            {
                config = await dispatcher.GetAudioEncoderConfigurationFromDevice(configToken);
            }, "GetAudioEncoderConfigurationFromDevice");

            return config;
        }

        #endregion AudioEncoder

        #region Digital Input 

        /// <summary>
        /// The helper lives in the base class, and its result gets Ids from Tokens here exactly
        /// like the media lists.
        /// </summary>
        public async Task<DigitalInput[]> GetDigitalInputsAsync(string deviceToken)
        {
            return SetIds(await GetDigitalInputsAsyncHelper(deviceToken));
        }

        #endregion Digital Input 

        #region Digital Output 

        /// <summary>
        /// Relays are fetched by the base helper, then SetIds gives each one an Id parsed from its
        /// Token.
        /// </summary>
        public async Task<Relay[]> GetRelayOutputsAsync(string deviceToken)
        {
            return SetIds(await GetRelayOutputsAsyncHelper(deviceToken));
        }

        /// <summary>
        /// PTZ nodes are fetched by the base helper, then SetIds gives each one an Id parsed from
        /// its Token.
        /// </summary>
        public async Task<PTZNode[]> GetNodes(string deviceToken)
        {
            return SetIds(await GetNodesHelper(deviceToken));
        }

        /// <summary>
        /// Unlike GetNodes, the helper's result is returned without SetIds, so PTZ configuration
        /// Ids are not derived from Tokens in this class.
        /// </summary>
        public Task<PTZConfiguration[]> GetPTZConfigurations(string deviceToken)
        {
            return GetPTZConfigurationsHelper(deviceToken);
        }


        #endregion Digital Output

        #region Recording management 

        /// <summary>
        /// Sets the maximum retention the device applies to recordings
        /// </summary>
        public Task SetGlobalRetentionAsync(TimeSpan maxRetention)
        {
            // The whole retention span is sent in one call to the recording extension dispatcher.
            return wcfClient.RecordingExtDispatchAsync(async (RecordingPortExtensionClient dispacher) =>
            {
                await dispacher.SetGlobalRetentionAsync(maxRetention);
            }, "SetGlobalRetention");
        }

        /// <summary>
        /// Configures/Updates the recording seetings for a source
        /// </summary>
        /// <param name="info"></param>
        public Task SetRecordingSettingsAsync(SourceRecordingSettings info)
        {
            // Sends the full settings object for one source. The operation name
            // "SetRecordingSchedule" differs from the method name, and the remove and get calls
            // below are named the same way.
            return wcfClient.RecordingExtDispatchAsync(async (RecordingPortExtensionClient dispacher) =>
            {
                await dispacher.SetRecordingSettingsAsync(info);
            }, "SetRecordingSchedule");
        }

        /// <summary>
        /// Removes the recording settings of a source
        /// </summary>
        /// <param name="videoSource"></param>
        public Task RemoveRecordingSettingsAsync(Guid videoSource)
        {
            // Removes settings by the video source's Guid under the operation name
            // "RemoveRecordingSchedule".
            return wcfClient.RecordingExtDispatchAsync(async (RecordingPortExtensionClient dispacher) =>
            {
                await dispacher.RemoveRecordingSettingsAsync(videoSource);
            }, "RemoveRecordingSchedule");
        }

        /// <summary>
        /// Gets the recording settings applied to a source
        /// </summary>
        /// <param name="videoSource"></param>
        public async Task<SourceRecordingSettings> GetRecordingSettingsAsync(Guid videoSource)
        {
            // Stays null when the service returns nothing or the delegate never assigns.
            SourceRecordingSettings res = null;
            await wcfClient.RecordingExtDispatchAsync(async (RecordingPortExtensionClient dispacher) =>
            {
                res = await dispacher.GetRecordingSettingsAsync(videoSource);
            }, "GetRecordingSchedule");
            return res;
        }

        /// <summary>
        /// Gets the recording settings of all sources
        /// </summary>
        public async Task<SourceRecordingSettings[]> GetAllRecordingSettingsAsync()
        {
            // Null, not an empty array, when nothing is assigned, so callers must check before
            // iterating.
            SourceRecordingSettings[] res = null;
            await wcfClient.RecordingExtDispatchAsync(async (RecordingPortExtensionClient dispacher) =>
            {
                res = await dispacher.GetAllRecordingSettingsAsync();
            }, "GetAllRecordingSchedules");
            return res;
        }

        /// <summary>
        /// The only scheduling member that reaches the service. The entire schedule array goes to
        /// the schedule extension dispatcher in a single call.
        /// </summary>
        public async Task SyncSchedulesAsync(JALNOBEX.Scheduling.Schedule[] schedules)
        {
            await wcfClient.ScheduleExtDispatchAsync(async (ScheduleControlExtensionClient scs) => 
            {
                await scs.SyncSchedulesAsync(schedules);
            }, "SyncSchedulesAsync");
        }

        /// <summary>
        /// All five single-schedule members of ScheduleControlExtensionContract throw
        /// NotSupportedException, so any caller using them through that contract fails at once.
        /// Schedules have to be changed by sending the full set to SyncSchedulesAsync.
        /// </summary>
        public string Create(JALNOBEX.Scheduling.Schedule schedule)
            => throw new NotSupportedException();
        public void Update(JALNOBEX.Scheduling.Schedule schedule) 
            => throw new NotSupportedException();
        public void Delete(Guid id) 
            => throw new NotSupportedException();
        public JALNOBEX.Scheduling.Schedule Get(Guid id) 
            => throw new NotSupportedException();
        public JALNOBEX.Scheduling.Schedule[] GetAll()
            => throw new NotSupportedException();
        #endregion Recording management

        #region Devices Management 

        #region GetDevice 

        /// <summary>
        /// Reads one device by token through the device extension dispatcher, returning null if
        /// nothing is assigned.
        /// </summary>
        public async Task<DeviceInfo> GetDevice(string token)
        {
            DeviceInfo deviceInfo = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                deviceInfo = await dispatcher.GetDevice(token);
            }, "GetDevice");

            return deviceInfo;
        }
        #endregion GetDevice

        #region GetDevices 

        /// <summary>
        /// Returns the service's device array as is, or null when nothing is assigned.
        /// </summary>
        public async Task<DeviceInfo[]> GetDevices()
        {
            DeviceInfo[] contractDevices = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                contractDevices = await dispatcher.GetDevices();
            }, "GetDevices");

            return contractDevices;
        }

        #endregion GetDevices 

        #region AddDevice 

        /// <summary>
        /// Sends the creation request and returns the Guid the service assigns to the new device.
        /// </summary>
        public async Task<Guid> AddDevice(NewDeviceRequest request)
        {
            // Guid.Empty is what the caller receives if the delegate never assigns, so an empty
            // Guid means no id came back.
            Guid guid = Guid.Empty;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                guid = await dispatcher.AddDevice(request);
            }, "AddDevice");


            return guid;
        }

        #endregion AddDevice 

        #region UpdateDeviceHost 
        /// <summary>
        /// port is nullable and forwarded as is, together with the new host and the secured flag.
        /// </summary>
        public Task UpdateDeviceHost(string deviceToken, string newHost, int? port, bool secured)
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.UpdateDeviceHost(deviceToken, newHost, port, secured);
            }, "UpdateDeviceHost");
        }
        #endregion UpdateDeviceHost

        #region DeleteDevice 

        /// <summary>
        /// Deletes one device by token. DeleteAllDevices below clears every device without taking a
        /// token.
        /// </summary>
        public async Task DeleteDevice(string deviceToken)
        {
            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.DeleteDevice(deviceToken);
            }, "DeleteDevice");
        }

        #endregion DeleteDevice 

        #region GetAllDeviceResources 

        /// <summary>
        /// Returns all of a device's resources in one object, or null if nothing is assigned.
        /// </summary>
        public async Task<Resources> GetAllDeviceResources(string deviceToken)
        {
            Resources resources = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                resources = await dispatcher.GetAllDeviceResources(deviceToken);
            }, "GetAllDeviceResources");

            return resources;
        }
        #endregion GetAllDeviceResources

        #region SetDeviceNetworkInterfacesAsync 

        /// <summary>
        /// Applies one interface setting to a device and reports whether the service accepted it.
        /// </summary>
        public async Task<bool> SetNVRDeviceNetworkInterface(string deviceToken, DeviceNetworkInterface networkInterface)
        {
            // Stays false unless the service answers true. The operation name is
            // "SetDeviceNetworkInterfacesAsync", which differs from the method name.
            bool success = false;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                success = await dispatcher.SetNVRDeviceNetworkInterface(deviceToken, networkInterface);
            }, "SetDeviceNetworkInterfacesAsync");

            return success;
        }
        #endregion SetDeviceNetworkInterfacesAsync

        #region SetDevicePassword 
        /// <summary>
        /// The delegate returns the service call's task directly instead of awaiting it. The
        /// username and new password are passed to the service unchanged.
        /// </summary>
        public Task SetDevicePassword(string deviceToken, string username, string newPassword)
        {
            return wcfClient.DeviceExtDispatchAsync((DeviceExtensionClient dispatcher) =>
            {
                return dispatcher.SetDevicePassword(deviceToken, username, newPassword);
            }, "SetDevicePassword");
        }


        /// <summary>
        /// Same direct-task form as SetDevicePassword, passing the whole Credentials object.
        /// </summary>
        public Task UpdateDeviceUser(string deviceToken, Credentials credentials)
        {
            return wcfClient.DeviceExtDispatchAsync((DeviceExtensionClient dispatcher) =>
            {
                return dispatcher.UpdateDeviceUser(deviceToken, credentials);
            }, "UpdateDeviceUser");
        }
        #endregion SetDevicePassword

        #region GetNVRDeviceNetworkInterfaces 

        /// <summary>
        /// Calls the dispatcher's GetDeviceNetworkInterfaces for one device.
        /// GetNVRNetworkInterfacesAsync below reads the NVR's own interfaces and takes no token.
        /// </summary>
        public async Task<DeviceNetworkInterface[]> GetNVRDeviceNetworkInterfaces(string deviceToken)
        {
            DeviceNetworkInterface[] interfaces = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                interfaces = await dispatcher.GetDeviceNetworkInterfaces(deviceToken);
            }, "GetNVRDeviceNetworkInterfaces");

            return interfaces;
        }
        #endregion


        #region GetNVRNetworkInterfacesAsync 

        /// <summary>
        /// Takes no device token, so the reply describes the NVR's interfaces rather than a
        /// camera's.
        /// </summary>
        public async Task<DeviceNetworkInterface[]> GetNVRNetworkInterfacesAsync()
        {
            DeviceNetworkInterface[] interfaces = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                interfaces = await dispatcher.GetNVRNetworkInterfacesAsync();
            }, "GetNVRNetworkInterfacesAsync");

            return interfaces;
        }
        #endregion


        #region SetNVRNetworkInterfacesAsync 

        /// <summary>
        /// Sends the whole interface array in a single call.
        /// </summary>
        public async Task SetNVRNetworkInterfacesAsync(DeviceNetworkInterface[] networkInterfaces)
        {
            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.SetNVRNetworkInterfacesAsync(networkInterfaces);
            }, "SetNVRNetworkInterfacesAsync");
        }
        #endregion SetNVRNetworkInterfacesAsync

        #region PingDevice 

        /// <summary>
        /// Sends every address in one call rather than pinging each one separately.
        /// </summary>
        public async Task<PingReply[]> PingDevices(string[] ips)
        {
            // Seeded with an empty array, so without an assignment the caller gets zero replies
            // rather than null.
            PingReply[] replies = new PingReply[0];

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                replies = await dispatcher.PingDevices(ips);
            }, "PingDevices");

            return replies;
        }
        #endregion PingDevice

        #region DiscoveryDetect 

        /// <summary>
        /// Runs discovery on the service side under the operation name "DiscoveryDetectAsync" and
        /// returns what it found, or null.
        /// </summary>
        public async Task<DeviceDiscoveryInfo[]> DiscoveryDetect()
        {
            DeviceDiscoveryInfo[] res = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                res = await dispatcher.DiscoveryDetect();
            }, "DiscoveryDetectAsync");

            return res;
        }

        #endregion DiscoveryDetect 


        #region StartNewDevice 

        /// <summary>
        /// Starts a newly added device by its token; the delegate returns the service task
        /// directly.
        /// </summary>
        public Task StartNewDevice(string deviceToken)
        {
            return wcfClient.DeviceExtDispatchAsync((DeviceExtensionClient dispatcher) =>
            {
                return dispatcher.StartNewDevice(deviceToken);
            }, "StartNewDevice");
        }
        #endregion StartNewDevice


        #region SystemEventInjection 

        /// <summary>
        /// Passes the injected events to the service as one array.
        /// </summary>
        public Task SystemEventInjection(SystemEvent[] systemEvents)
        {
            return wcfClient.DeviceExtDispatchAsync((DeviceExtensionClient dispatcher) =>
            {
                return dispatcher.SystemEventInjection(systemEvents);
            }, "SystemEventInjection");
        }
        #endregion SystemEventInjection


        #region GetDeviceStatistics 

        /// <summary>
        /// Returns the statistics object the service reports, or null when nothing is assigned.
        /// </summary>
        public async Task<StatisticsResponse> GetDeviceStatistics()
        {
            StatisticsResponse statistics = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                statistics = await dispatcher.GetDeviceStatistics();
            }, "GetDeviceStatistics");

            return statistics;
        }
        #endregion GetDeviceStatistics

        #region GetModelCapabilities 

        /// <summary>
        /// Returns the model capability list, or null when nothing is assigned.
        /// </summary>
        public async Task<ModelCapability[]> GetModelCapabilities()
        {
            ModelCapability[] capabilities = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                capabilities = await dispatcher.GetModelCapabilities();
            }, "GetModelCapabilities");

            return capabilities;
        }

        #endregion

        #region DeleteAllDevices



        /// <summary>
        /// Takes no arguments, so every device on the service is targeted in one call.
        /// </summary>
        public Task DeleteAllDevices()
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.DeleteAllDevices();
            }, "DeleteAllDevices");
        }
        #endregion

        #region EnableSyncDevices 

        /// <summary>
        /// The single flag is forwarded as is.
        /// </summary>
        public Task EnableSyncDevices(bool enable)
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.EnableSyncDevices(enable);
            }, "EnableSyncDevices");
        }
        #endregion EnableSyncDevices

        #region GetDeviceExtraCapabilities 

        /// <summary>
        /// Per-device extra capabilities, null if nothing is assigned.
        /// </summary>
        public async Task<DeviceExtraCapabilities> GetDeviceExtraCapabilities(string deviceToken)
        {
            DeviceExtraCapabilities deviceExtraCapabilities = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                deviceExtraCapabilities = await dispatcher.GetDeviceExtraCapabilities(deviceToken);
            }, "GetDeviceExtraCapabilities");

            return deviceExtraCapabilities;
        }
        #endregion GetDeviceExtraCapabilities

        #region ChangeDeviceServiceVersion 

        /// <summary>
        /// Forwards to ChangeDevicePreferredServiceVersion, while the operation name stays
        /// "ChangeDeviceServiceVersion".
        /// </summary>
        public async Task ChangeDeviceServiceVersion(string deviceToken, ServiceVersion serviceVersion)
        {
            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.ChangeDevicePreferredServiceVersion(deviceToken, serviceVersion);
            }, "ChangeDeviceServiceVersion");
        }
        #endregion ChangeDeviceServiceVersion

        #region Re-SyncDevice 

        /// <summary>
        /// Asks the service to synchronize one device by token.
        /// </summary>
        public async Task SyncDevice(string deviceToken)
        {
            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.SyncDevice(deviceToken);
            }, "SyncDevice");
            
        }
        #endregion Re-SyncDevice

        #region ApproveDeviceUniqueId 

        /// <summary>
        /// Returns the service's approval response for the device, or null.
        /// </summary>
        public async Task<ApproveDeviceResponse> ApproveDeviceUniqueId(string deviceToken)
        {
            ApproveDeviceResponse response = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                response = await dispatcher.ApproveDeviceUniqueId(deviceToken);
            }, "ApproveDeviceUniqueId");

            return response;
        }
        #endregion ApproveDeviceUniqueId

        #region ReplaceDevice 

        /// <summary>
        /// Sends the Guid as a string to ApproveReplaceDevice under the operation name
        /// "ApproveMacAddress", so that label is used for this call rather than the method name.
        /// </summary>
        public Task ReplaceDevice(Guid deviceId)
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.ApproveReplaceDevice(deviceId.ToString());
            }, "ApproveMacAddress");
        }
        #endregion ReplaceDevice

        #region SetDeviceEventMode 

        /// <summary>
        /// The device Guid is sent as a string together with the chosen event mode.
        /// </summary>
        public Task SetDeviceEventMode(Guid deviceId, EventModes eventMode)
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.SetDeviceEventMode(deviceId.ToString(), eventMode);
            }, "SetDeviceEventMode");
        }
        #endregion SetDeviceEventMode

        #region Apply To Implementation

        /// <summary>
        /// Both flags are forwarded to the service along with the source Guid. The ApplyToData it
        /// returns is the same type that ApplyTo takes.
        /// </summary>
        public async Task<ApplyToData> GetApplyToData(Guid sourceId, bool streamAndRecordingSettings, bool imagingSettings)
        {
            ApplyToData data = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                data = await dispatcher.GetApplyToData(sourceId, streamAndRecordingSettings, imagingSettings);
            }, "GetApplyToData");

            return data;
        }

        /// <summary>
        /// Sends the data together with the target source Guids and returns the service's response
        /// array, or null if nothing is assigned.
        /// </summary>
        public async Task<ApplyToSourceResponse[]> ApplyTo(ApplyToData data, Guid[] targetSources)
        {
            ApplyToSourceResponse[] res = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                res = await dispatcher.ApplyTo(data, targetSources);
            }, "ApplyTo");

            return res;
        }
        #endregion Apply To Implementation

        #region Exports and imports 

        /// <summary>
        /// The MoveDevicesData returned here is the type ImportDevices accepts, so exporting and
        /// then importing forms a round trip between services.
        /// </summary>
        public async Task<MoveDevicesData> ExportDevices(IEnumerable<Guid> devicesIds)
        {
            MoveDevicesData moveDevicesData = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                moveDevicesData = await dispatcher.ExportDevices(devicesIds);
            }, "ExportDevices");

            return moveDevicesData;
        }

        /// <summary>
        /// Imports a MoveDevicesData object, the same type that ExportDevices returns.
        /// </summary>
        public Task ImportDevices(MoveDevicesData devicesData)
        {
            return wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                await dispatcher.ImportDevices(devicesData);
            }, "ImportDevices");
        }



        #endregion Exports and imports

        #region Manual server info gathering  

        /// <summary>
        /// Reads information for a manually described server through the device extension,
        /// returning null if nothing is assigned.
        /// </summary>
        public async Task<DeviceInfo> GetUnmanagedDeviceInfo(ManualServerCreation manualServerCreation)
        {
            DeviceInfo info = null;

            await wcfClient.DeviceExtDispatchAsync(async (DeviceExtensionClient dispatcher) =>
            {
                info = await dispatcher.GetUnmanagedDeviceInfo(manualServerCreation);
            }, "GetUnmanagedDeviceInfo");

            return info;
        }

        #endregion Manual server info gathering

        #endregion Devices Management 

        #region Search Recording 

        /// <summary>
        /// Returns the source Guids that have recordings, or null.
        /// </summary>
        public async Task<Guid[]> GetRecordingsSourceIds()
        {
            Guid[] res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetRecordingsSourceIds();
            }, "GetRecordingsSourceIds");

            return res;
        }

        /// <summary>
        /// Summaries for every source in one call, or null.
        /// </summary>
        public async Task<SourceRecordingsSummary[]> GetAllRecordingSummaries()
        {
            SourceRecordingsSummary[] res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetAllRecordingSummaries();
            }, "GetAllRecordingSummaries");

            return res;
        }

        /// <summary>
        /// One source's summary by token.
        /// </summary>
        public async Task<SourceRecordingsSummary> GetSourceRecordingSummaries(string sourceToken)
        {
            SourceRecordingsSummary res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetSourceRecordingSummaries(sourceToken);
            }, "GetSourceRecordingSummaries");

            return res;
        }

        /// <summary>
        /// Narrows the summary to one media type and the start to end window.
        /// </summary>
        public async Task<SourceRecordingsSummary> GetSourceRecordingSummariesInRange(MediaType type, string sourceToken, DateTime start, DateTime end)
        {
            SourceRecordingsSummary res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetSourceRecordingSummariesInRange(type, sourceToken, start, end);
            }, "GetSourceRecordingSummariesInRange");

            return res;
        }

        /// <summary>
        /// Track-level infos for the same kind of window as GetSourceRecordingSummariesInRange.
        /// </summary>
        public async Task<TrackRecordingInfo[]> GetSourceRecordingTrackInfosInRange(MediaType type, string sourceToken,
            DateTime start, DateTime end)
        {
            TrackRecordingInfo[] res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                // Calls the dispatcher's GetSourceRecordingInfosInRange, a different name from
                // this method.
                res = await dispatcher.GetSourceRecordingInfosInRange(type, sourceToken, start, end);
            }, "GetSourceRecordingInfosInRange");

            return res;
        }

        /// <summary>
        /// Every track recording in one call, or null.
        /// </summary>
        public async Task<TrackRecordingInfo[]> GetAllRecordings()
        {
            TrackRecordingInfo[] res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetAllRecordingsAsync();
            }, "GetAllRecordingsAsync");
            return res;
        }

        /// <summary>
        /// Calls GetSourceRecordingAsync for a single source token.
        /// </summary>
        public async Task<TrackRecordingInfo[]> GetSourceRecordings(string sourceToken)
        {
            TrackRecordingInfo[] res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetSourceRecordingAsync(sourceToken);
            }, "GetSourceRecordingAsync");
            return res;
        }

        /// <summary>
        /// Starts a recording search and returns its token. Results are fetched separately through
        /// GetRecordingSearchResults with a GetSearchResultsRequest.
        /// </summary>
        public async Task<string> StartRecordingSearch(JALNOBEX.Common.Types.Search.RecordingSearchRequest request)
        {
            // Seeded with string.Empty, so an empty token means no token was assigned.
            var token = string.Empty;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                token = await dispatcher.FindRecordingAsync(request);
            }, "FindRecordingAsync");
            return token;
        }

        /// <summary>
        /// Returns the service's result object for the request, or null.
        /// </summary>
        public async Task<JALNOBEX.Common.Types.Search.RecordingSearchResult> GetRecordingSearchResults(JALNOBEX.Common.Types.GetSearchResultsRequest request)
        {
            JALNOBEX.Common.Types.Search.RecordingSearchResult res = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetRecordingSearchResultsAsync(request);
            }, "GetRecordingSearchResultsAsync");
            return res;
        }

        /// <summary>
        /// Thumbnail counterpart of StartRecordingSearch: it returns a token, and the results come
        /// from GetThumbnailsSearchResults.
        /// </summary>
        public async Task<string> StartThumbnailsSearch(JALNOBEX.Common.Types.Search.ThumbnailSearchRequest request)
        {
            var token = string.Empty;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                token = await dispatcher.FindThumbnailsAsync(request);
            }, "FindThumbnailsAsync");
            return token;
        }

        /// <summary>
        /// Null when the delegate never assigns a result.
        /// </summary>
        public async Task<JALNOBEX.Common.Types.Search.ThumbnailSearchResult> GetThumbnailsSearchResults(JALNOBEX.Common.Types.GetSearchResultsRequest request)
        {
            JALNOBEX.Common.Types.Search.ThumbnailSearchResult result = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                result = await dispatcher.GetThumbnailSearchResultsAsync(request);
            }, "GetThumbnailSearchResultsAsync");
            return result;
        }

        /// <summary>
        /// Episode counterpart of StartRecordingSearch. The returned token is string.Empty if
        /// nothing is assigned.
        /// </summary>
        public async Task<string> StartEpisodeSearch(JALNOBEX.Common.Types.Search.EpisodeSearchRequest request)
        {
            var token = string.Empty;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                token = await dispatcher.FindEpisodeAsync(request);
            }, "FindEpisodeAsync");
            return token;
        }

        /// <summary>
        /// Fetches episode search results with the shared GetSearchResultsRequest type.
        /// </summary>
        public async Task<JALNOBEX.Common.Types.Search.EpisodeSearchResult> GetEpisodeSearchResults(JALNOBEX.Common.Types.GetSearchResultsRequest request)
        {
            JALNOBEX.Common.Types.Search.EpisodeSearchResult result = null;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                result = await dispatcher.GetEpisodeSearchResultsAsync(request);
            }, "GetEpisodeSearchResultsAsync");
            return result;
        }

        /// <summary>
        /// end is nullable and forwarded as is. The size comes back as an int, and 0 is returned if
        /// the delegate never assigns.
        /// </summary>
        public async Task<int> GetPlaybackMegabyteSizeAsync(string sourceToken, DateTime start, DateTime? end)
        {
            int res = 0;
            await wcfClient.SearchExtDispatchAsync(async (SearchPortExtentionClient dispatcher) =>
            {
                res = await dispatcher.GetPlaybackMegabyteSizeAsync(sourceToken, start, end);
            }, "GetPlaybackMegabyteSizeAsync");
            return res;

        }
        #endregion Search Recording 

    }
}
