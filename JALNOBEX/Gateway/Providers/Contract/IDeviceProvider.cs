using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;
using JALNOBEX.Scheduling;
using JALNOBEX.Common.Types.Options;

namespace JALNOBEX.Gateway.Providers.Contract
{
    /// <summary>
    /// Contract each device protocol driver implements so the recording server can control cameras
    /// and recorders the same way.
    /// </summary>
    public interface IDeviceProvider : IDisposable
    {
        /// <summary>
        /// Write-only, so the host can inject a logger without the driver exposing it.
        /// </summary>
        ILogger log { set; }

        ISuportedServices SuportedServices { get; }

        /// <summary>
        /// Must run before the other members; the channel it returns is what event and PTZ
        /// providers are initialized with.
        /// </summary>
        Task<IConnectionChannel> Initialize(ConnectionData connectionData, bool isBigReceivedMessageSize);

        Task Refresh();

        /// <summary>
        /// Writes motion rules under one configuration token.
        /// </summary>
        Task CreateRulesAsync(MotionRule[] rules, string configurationToken);

        /// <summary>
        /// Named for one camera family; used as the iqMinFirmware argument of
        /// GetVideoEncoderConfigurationOptions.
        /// </summary>
        Task<System.Version> GetIQeyeFirmware();

        Task<bool> SetNetworkInterfaceExtAsync(DeviceNetworkInterface networkInterface);

        Task<DeviceNetworkInterface[]> GetNetworkInterfacesAsync();

        Task CreateDeviceUser(User user);

        /// <summary>
        /// Offset between the device clock and the local clock.
        /// </summary>
        Task<TimeSpan> GetTimeDelta();

        Task<DeviceInfo> GetDeviceInformationAsync();

        OnvifServicesData GetServices();

        Task<string[]> GetNTPAsync();

        /// <summary>
        /// Takes host names, in the same shape GetNTPAsync returns them.
        /// </summary>
        Task SetNTPAsync(string[] ntpServerHostNames);

        Task SystemRebootAsync();

        Task SetUserPassword(string username, string newPassword);

        Task<DigitalInput[]> GetDigitalInputsAsync();

        /// <summary>
        /// Fully qualified to pick this Relay type over any other in the imported namespaces.
        /// </summary>
        Task<JALNOBEX.NVR.Types.Relay[]> GetRelayOutputsAsync();

        /// <summary>
        /// Relay tokens come from GetRelayOutputsAsync.
        /// </summary>
        Task SetRelayOutputSettingsAsync(string token, IOSettings properties);

        Task SetRelayOutputStateAsync(string relayToken, DigitalIOState digitalIOState);

        Task<User[]> GetUsersAsync();

        Task DeleteUser(string userName);

        Task<string[]> GetScopes();

        /// <summary>
        /// Sends a raw auxiliary command for the profile; GetAuxiliaryCommands lists what a node
        /// accepts.
        /// </summary>
        Task SendAuxiliaryCommand(string profileToken, string command);

        Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeConfigToken);

        Task<JALNOBEX.NVR.Types.Options.RelayOutputOptions[]> GetRelayOutputOptionsAsync(string relayToken);

        Task<DigitalInputOptions> GetDigitalInputConfigurationOptions(string diToken);

        Task SetDigitalInputConfigurations(IEnumerable<DigitalInput> digitalInputs);

        Task<EventProperties> GetEventPropertiesAsync();

        #region PPT Methods

        #region Imaging
        /// <summary>
        /// Address events are read from; the event provider works over the channel from Initialize.
        /// </summary>
        string GetEventsUri();

        /// <summary>
        /// Requests the ImagingSettings XML structure for an imaging service instance to change 
        /// those Imaging settings called for in the imaging options request
        ///  that is supported by the VideoSource specified in the request.
        /// </summary>
        /// <param name="VideoSourceToken">Reference to the VideoSource for which imaging settings shall be returned.</param>
        /// <returns>Imaging settings of the VideoSource.</returns>
        Task<ImagingOptions> GetImagingOptions(string VideoSourceToken);

        /// <summary>
        /// Requests the ImagingSettings XML structure for an imaging service instance for a given VideoSource.
        /// </summary>
        /// <param name="VideoSourceToken">Reference to the VideoSource for which imaging settings shall be returned.</param>
        /// <returns>Imaging settings of the VideoSource.</returns>
        Task<ImagingSettings> GetImagingSettings(string VideoSourceToken);

        /// <summary>
        /// Set the ImagingConfiguration for the Video Source
        /// </summary>
        /// <param name="VideoSourceToken">Reference to the VideoSource for which imaging settings shall be returned.</param>
        /// <param name="imgSettings">ImagingSettings of the VideoSource.</param>
        Task SetImagingSettings(string VideoSourceToken, ImagingSettings imgSettings);

        /// <summary>
        /// Moves the lens with a focus unit into one direction according to the speed argument.
        /// </summary>
        /// <param name="VideoSourceToken">Reference to the VideoSource</param>
        /// <param name="focusMove">Desired focus movement</param>
        Task FocusMove(string VideoSourceToken, FocusMove focusMove);

        /// <summary>
        /// Stops ongoing Focus movement.
        /// </summary>
        /// <param name="videoSourceToken">Reference to the VideoSource</param>
        Task FocusStop(string videoSourceToken);
        #endregion

        #region Media
        /// <summary>
        /// The configuration token and the profile token each narrow the options returned.
        /// </summary>
        Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken);

        Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken);
        Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken);

        Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken);

        /// <summary>
        /// iqMinFirmware is optional; when null no firmware version is passed.
        /// </summary>
        Task<VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken, System.Version iqMinFirmware = null);

        Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken);

        Task SetVideoEncoderConfiguration(VideoEncoderConfiguration conf);

        Task SetVideoSourceConfiguration(VideoSourceConfiguration conf);

        Task SetAudioSourceConfiguration(AudioSourceConfiguration conf);

        Task SetAudioDecoderConfiguration(AudioDecoderConfiguration conf);

        Task SetAudioEncoderConfiguration(AudioEncoderConfiguration conf);

        Task SetAudioOutputConfiguration(AudioOutputConfiguration conf);

        /// <summary>
        /// Attach an existing configuration to a profile; the matching Remove call takes only the
        /// profile token, since a profile holds one of each kind.
        /// </summary>
        Task AddAudioEncoderConfiguration(string profileToken, string configurationToken);

        Task AddVideoSourceConfiguration(string profileToken, string configurationToken);

        Task AddAudioSourceConfiguration(string profileToken, string configurationToken);

        Task AddVideoEncoderConfiguration(string profileToken, string configurationToken);

        Task AddAudioOutputConfiguration(string profileToken, string configurationToken);

        Task AddAudioDecoderConfiguration(string profileToken, string configurationToken);

        Task AddPTZConfiguration(string profileToken, string configurationToken);

        /// <summary>
        /// Detaches the configuration from the profile without deleting the configuration itself.
        /// </summary>
        Task RemoveVideoEncoderConfiguration(string profileToken);

        Task RemoveVideoSourceConfiguration(string profileToken);

        Task RemoveAudioEncoderConfiguration(string profileToken);

        Task RemoveAudioSourceConfiguration(string profileToken);

        Task RemoveAudioOutputConfiguration(string profileToken);

        Task RemoveAudioDecoderConfiguration(string profileToken);
        Task RemovePTZConfiguration(string profileToken);
        Task<VideoSourceConfiguration> GetVideoSourceConfiguration(string configurationToken);

        Task<AudioSourceConfiguration> GetAudioSourceConfiguration(string token);

        Task<AudioOutputConfiguration> GetAudioOutputConfiguration(string token);

        Task<AudioDecoderConfiguration> GetAudioDecoderConfiguration(string token);

        Task<AudioEncoderConfiguration> GetAudioEncoderConfiguration(string token);

        Task<VideoEncoderConfiguration> GetVideoEncoderConfiguration(string configurationToken);

        /// <summary>
        /// With no device token the call is not limited to one device.
        /// </summary>
        Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken = null);

        Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken = null);

        Task<AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken = null);

        Task<AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken = null);

        Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken = null);

        Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken = null);

        /// <summary>
        /// Lists the configurations that can be added to this profile with the matching Add call.
        /// </summary>
        Task<VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken);

        Task<VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken);

        Task<AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken);

        Task<AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken);

        /// <summary>
        /// The name says encoder instances, but the result is the capabilities of the source
        /// configuration given.
        /// </summary>
        Task<VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string sourceConfigToken);

        Task<MediaCapabilities> GetMediaCapabilities();

        /// <summary>
        /// The caller supplies both the name and the token of the new profile.
        /// </summary>
        Task<Profile> CreateProfile(string name, string token);

        Task DeleteProfile(string profileToken);

        Task<Profile> GetProfile(string profileToken);

        Task<Profile[]> GetProfiles(string devToken = null);

        Task<AudioSource[]> GetAudioSources(string devToken = null);

        Task<VideoSource[]> GetVideoSources(string devToken = null);

        Task<AudioOutput[]> GetAudioOutputs(string devToken = null);

        /// <summary>
        /// Returns a set of addresses rather than one, so a stream can be chosen by transport.
        /// </summary>
        Task<StreamingUris> GetStreamUri(string profileToken);

        Task<MediaUri> GetSnapshotUri(string profileToken);

        /// <summary>
        /// The SetSynchronizationPoint command requests a synchronization point from a Video Source.
        /// Requests a synchronization point (feasibly, an Iframe) from the video encoder. For devices that do not support the SetSynchronizationPoint command,
        /// or in the reverse proxy scenario where the source does not have a control connection, 
        /// the device shall always send video synchronization point, for example throughIFrame insertion.
        /// </summary>
        Task SetSynchronizationPoint(string profileToken);

        #endregion

        #region Ptz

        /// <summary>
        /// Address of the pan-tilt-zoom service; moving the camera is done by IPTZProvider.
        /// </summary>
        string GetPTZUri();
        Task<PTZNode[]> GetNodes();
        Task<PTZConfigurationOptions> GetPTZConfigurationOptions(string configurationToken);
        Task<PTZConfiguration[]> GetPTZConfigurations();
        Task<PTZConfiguration> GetPTZConfiguration(string token);
        /// <summary>
        /// Configurations that can be added to the profile with AddPTZConfiguration.
        /// </summary>
        Task<PTZConfiguration[]> GetCompatiblePTZConfigurations(string profileToken);


        #endregion

        #region Recording Management

        /// <summary>
        /// Get recording storage configuration information.
        /// </summary>
        /// <returns>Recording storage configuration information.</returns>
        Task<RecordingStorageData> GetRecordingStorageAsync();

        /// <summary>
        /// Set the expected retention to the device
        /// </summary>
        Task SetExpectedRetention(TimeSpan expectedRetention);

        /// <summary>
        /// Add a path to the device recoding storage configuration
        /// </summary>
        /// <param name="root">The path location.</param>
        /// <param name="limitInGB">The maximum capacity for this storage location (in GB)</param>
        Task AddRecordingStorageAsync(string root, long limitInGB);

        /// <summary>
        /// Update a volume configuration
        /// </summary>
        /// <param name="volumeId">The volume ID</param>
        /// <param name="limitInGB">The new volume configuration</param>
        Task UpdateRecordingStorageAsync(Guid volumeId, long limitInGB);

        /// <summary>
        /// Remove a volume from the device recoding storage configuration
        /// </summary>
        /// <param name="volumeId">The volume ID</param>
        Task RemoveRecordingStorageAsync(Guid volumeId);
        #endregion

        #region Search

        /// <summary>
        /// Null start or end leaves that side open; minGapPeriod and sessionTimeOut go to the
        /// device as strings. Returns the token EndSearch needs.
        /// </summary>
        Task<string> StartSearch(DateTime? startTime, DateTime? endTime, string minGapPeriod, string sessionTimeOut, string[] sourceTokens);

        /// <summary>
        /// Ends the search session StartSearch opened.
        /// </summary>
        Task EndSearch(string searchToken);

        #endregion
        #endregion
    }
}
