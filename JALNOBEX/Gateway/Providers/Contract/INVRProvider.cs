using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.Common;
using JALNOBEX.Gateways.Providers;
using JALNOBEX.Gateway.Providers.Contract;

using JALNOBEX.Scheduling;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types.Search;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types.Discovery;
using static JALNOBEX.NVR.Types.ApplyToData;

namespace JALNOBEX.Gateway.Providers.Contract
{
    /// <summary>
    /// Recorder driver: all device calls plus management of the cameras, recordings and searches
    /// behind the recorder.
    /// </summary>
    public interface INVRProvider : IDeviceProvider, IDisposable
    {
        /// <summary>
        /// With this method NVR limitations can be obtained.
        /// </summary>
        /// <returns>Max camera supported and Video Inputs</returns>
        Task<NvrInfo> GetNvrInformation();

        /// <summary>
        /// Get all the Profiles of the avaliable camera in the specified NVR.
        /// </summary>
        /// <param name="deviceToken">Device Token for the NVR we are going to work with.</param>
        Task<Profile[]> GetAsProfiles(string deviceToken);

        /// <summary>
        /// Gets the NVR Profile for a given crated Device Profile.
        /// </summary>
        Task<Profile> GetAsProfile(string profileToken);

        /// <summary>
        /// Create a new Profile for a given resource in the NVR.
        /// </summary>
        Task<Profile[]> CreateAsProfile(Guid videoResource, VideoEncoderConfiguration conf);

        /// <summary>
        /// Remove a given Associtated Profile from the NVR.
        /// </summary>
        Task RemoveAsProfile(Guid profileId);

        /// <summary>
        /// Sets the global protocol type for a given media type from a given source.
        /// </summary>
        /// <param name="sourceToken">The source Token in witch the change should be made.</param>
        /// <param name="mediaType">The media type family (ex: Video, Audio. ect)</param>
        /// <param name="protocol">The desire protocol type.</param>
        Task SetProtocolType(string sourceToken, MediaType mediaType, CommunicationProtocol protocol);

        /// <summary>
        /// Gets the global protocol type for a given media type in a given source.
        /// </summary>
        /// <param name="sourceToken">The soucer token.</param>
        /// <param name="mediaType">The media type.</param>
        /// <returns>The protocol: TCP/UDP</returns>
        Task<CommunicationProtocol> GetProtocolType(string sourceToken, MediaType mediaType);

        /// <summary>
        /// Add and Onvif Device to the NVR.
        /// </summary>
        Task<Guid> AddDevice(NewDeviceRequest request);

        /// <summary>
        /// Remove an exsisting device from the NVR
        /// </summary>
        Task DeleteDevice(string deviceToken);

        /// <summary>
        /// Gets the device information from a given device token.
        /// </summary>
        /// <param name="token">The device token.</param>
        /// <returns>The device information</returns>
        Task<DeviceInfo> GetDevice(string token);

        /// <summary>
        /// Gets all the added devices.
        /// </summary>
        /// <returns>The information of the added devices.</returns>
        Task<DeviceInfo[]> GetDevices();

        /// <summary>
        /// Overloads the device version for one camera behind the recorder.
        /// </summary>
        Task<PTZNode[]> GetNodes(string deviceToken);

        Task<PTZConfiguration[]> GetPTZConfigurations(string deviceToken);

        /// <summary>
        /// Executes a device discovery operation.
        /// </summary>
        /// <returns>The avaliable devices found in the network.</returns>
        Task<DeviceDiscoveryInfo[]> DiscoveryDetect();

        /// <summary>
        /// A null port leaves the port choice to the implementation; secured picks the secure
        /// scheme.
        /// </summary>
        Task UpdateDeviceHost(string deviceToken, string newHost, int? port, bool secured);

        Task SetDevicePassword(string deviceToken, string username, string newPassword);

        Task UpdateDeviceUser(string deviceToken, Credentials credentials);

        Task SetGlobalRetentionAsync(TimeSpan maxRetention);

        Task SyncSchedulesAsync(Schedule[] schedules);

        Task SetRecordingSettingsAsync(SourceRecordingSettings info);

        Task RemoveRecordingSettingsAsync(Guid videoSource);

        Task<SourceRecordingSettings> GetRecordingSettingsAsync(Guid videoSource);

        Task<SourceRecordingSettings[]> GetAllRecordingSettingsAsync();

        Task<DigitalInput[]> GetDigitalInputsAsync(string deviceToken);

        Task<JALNOBEX.NVR.Types.Relay[]> GetRelayOutputsAsync(string deviceToken);

        Task<Resources> GetAllDeviceResources(string deviceToken);

        /// <summary>
        /// A null end time leaves the range open.
        /// </summary>
        Task<int> GetPlaybackMegabyteSizeAsync(string sourceToken, DateTime startTime, DateTime? endTime);

        Task<Guid[]> GetRecordingsSourceIds();

        Task<SourceRecordingsSummary[]> GetAllRecordingSummaries();

        Task<SourceRecordingsSummary> GetSourceRecordingSummaries(string sourceToken);

        /// <summary>
        /// Like GetSourceRecordingSummaries but limited to one media type and one time range.
        /// </summary>
        Task<SourceRecordingsSummary> GetSourceRecordingSummariesInRange(MediaType type, string sourceId, DateTime startTime, DateTime endTime);

        /// <summary>
        /// Gets the recordings of a given media type of a given source within a time period including recordings.
        /// </summary>
        /// <param name="type">The media type</param>
        /// <param name="sourceId">The source id</param>
        /// <param name="startTime">The time to start looking for recordings.</param>
        /// <param name="endTime">The time to stop looking for recordings.</param>
        Task<TrackRecordingInfo[]> GetSourceRecordingTrackInfosInRange(MediaType type, string sourceId, DateTime startTime, DateTime endTime);

        /// <summary>
        /// Gets all the recordings recordings for a source including the current recording.
        /// </summary>
        /// <returns>The recordings for the specifeid recording.</returns>
        Task<TrackRecordingInfo[]> GetAllRecordings();

        /// <summary>
        /// Gets recordings recordings including the current recording.
        /// </summary>
        /// <returns>The recordings for the specifeid recording.</returns>
        Task<TrackRecordingInfo[]> GetSourceRecordings(string sourceToken);

        Task<bool> SetNVRDeviceNetworkInterface(string deviceToken, DeviceNetworkInterface networkInterface);

        Task<DeviceNetworkInterface[]> GetNVRDeviceNetworkInterfaces(string deviceToken);

        Task<DeviceNetworkInterface[]> GetNVRNetworkInterfacesAsync();

        /// <summary>
        /// Takes several addresses and returns one reply per address.
        /// </summary>
        Task<PingReply[]> PingDevices(string[] ips);

        Task SetNVRNetworkInterfacesAsync(DeviceNetworkInterface[] networkInterfaces);

        Task SystemEventInjection(SystemEvent[] systemEvents);

        Task<SourcesEventTypes[]> GetResourcesEventOptions();

        Task StartNewDevice(string deviceToken);

        Task UpdateGenericProfileMediaUri(string profileToken, string uri);

        Task UpdateGenericVideoSourceToken(string videoSourceToken, string newToken);

        Task UpdateGenericAudioSourceToken(string audioSourceToken, string newToken);

        Task<byte[]> GetSnapshotImage(string profileToken, int width, int height);
        
        /// <summary>
        /// Each search starts, returns a token, and its results are fetched with a
        /// GetSearchResultsRequest.
        /// </summary>
        Task<string> StartRecordingSearch(JALNOBEX.Common.Types.Search.RecordingSearchRequest request);

        Task<JALNOBEX.Common.Types.Search.RecordingSearchResult> GetRecordingSearchResults(GetSearchResultsRequest request);
        
        Task<DeviceInfo> GetUnmanagedDeviceInfo(ManualServerCreation manualServerCreation);

        Task<string> StartThumbnailsSearch(JALNOBEX.Common.Types.Search.ThumbnailSearchRequest request);

        Task<JALNOBEX.Common.Types.Search.ThumbnailSearchResult> GetThumbnailsSearchResults(GetSearchResultsRequest request);

        Task<string> StartEpisodeSearch(EpisodeSearchRequest request);
        
        Task<EpisodeSearchResult> GetEpisodeSearchResults(GetSearchResultsRequest request);

        /// <summary>
        /// sourceType decides what kind of source the new resources become.
        /// </summary>
        Task AddGenericResources(Guid deviceId, GenericSource[] newResources, SourceType sourceType);

        Task RemoveGenericResources(Guid resourceId, SourceType sourceType);

        Task<StatisticsResponse> GetDeviceStatistics();

        Task<ModelCapability[]> GetModelCapabilities();

        Task DeleteAllDevices();

        Task EnableSyncDevices(bool enable);

        Task ChangeDeviceServiceVersion(string deviceToken, ServiceVersion serviceVersion);

        Task<DeviceExtraCapabilities> GetDeviceExtraCapabilities(string deviceToken);

        Task SyncDevice(string deviceToken);

        Task<ApproveDeviceResponse> ApproveDeviceUniqueId(string deviceToken);

        Task<VideoStreamOptions[]> GetCompatibleVideoEncoderConfigurationOptions(string profileToken);

        Task<VideoEncoderConfiguration> GetVideoEncoderConfigurationFromDevice(string configToken);

        Task<AudioEncoderConfiguration> GetAudioEncoderConfigurationFromDevice(string configToken);

        Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken);

        Task ReplaceDevice(Guid deviceId);

        Task SendAuxiliaryCommand(Guid videoSourceId, string command);

        Task<AuxCommandOptions> GetAuxiliaryCommands(Guid videoSourceId);

        /// <summary>
        /// The result is the data ImportDevices takes.
        /// </summary>
        Task<MoveDevicesData> ExportDevices(IEnumerable<Guid> devicesIds);

        Task ImportDevices(MoveDevicesData devicesData);

        Task SetDeviceEventMode(Guid deviceId, EventModes eventMode);

        /// <summary>
        /// The flags choose which settings the returned data holds for ApplyTo.
        /// </summary>
        Task<ApplyToData> GetApplyToData(Guid sourceId, bool streamAndRecordingSettings, bool imagingSettings);

        /// <summary>
        /// Returns one response for each target source.
        /// </summary>
        Task<ApplyToSourceResponse[]> ApplyTo(ApplyToData data, Guid[] targetSources);
    }
}
