/*
 * Adapts a smaller provider, built by a subclass through InitProvider, to the full IDeviceProvider
 * contract. Supported calls are forwarded to it and their results converted to common types; the
 * rest return fixed values or throw NotImplementedException. The constructor builds the inner
 * provider and copies its ProviderId, and log must be set before Initialize, which hands the
 * logger to the inner provider and starts it. Every configuration, PTZ-configuration and PTZ-node
 * query re-reads the whole profile list through GetProfilesWithoutUri and searches or flattens it,
 * so nothing is cached between calls. GetProfile and GetProfiles also attach stream URIs and fresh
 * stream ids, and Dispose releases the inner provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
	using Common;
	using Common.Collections;
	using Common.Types;
	using Common.Types.Options;
	using JALNOBEX.NVR;
	using JALNOBEX.NVR.Types.Extensions.Onvif;
	using JALNOBEX.NVR.Types.Options;
	using JALNOBEX.NVR.Types.Extensions;

    using AudioDecoderConfiguration = JALNOBEX.NVR.Types.AudioDecoderConfiguration;
	using AudioDecoderConfigurationOptions = JALNOBEX.NVR.Types.AudioDecoderConfigurationOptions;
	using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;
	using AudioOutput = JALNOBEX.NVR.Types.AudioOutput;
	using AudioOutputConfiguration = JALNOBEX.NVR.Types.AudioOutputConfiguration;
	using AudioOutputConfigurationOptions = JALNOBEX.NVR.Types.AudioOutputConfigurationOptions;
	using AudioSource = JALNOBEX.NVR.Types.AudioSource;
	using AudioSourceConfiguration = JALNOBEX.NVR.Types.AudioSourceConfiguration;
	using AudioSourceConfigurationOptions = JALNOBEX.NVR.Types.AudioSourceConfigurationOptions;
	using AuxCommandOptions = JALNOBEX.NVR.Types.AuxCommandOptions;
	using DigitalInput = JALNOBEX.NVR.Types.DigitalInput;
	using DigitalOutput = JALNOBEX.NVR.Types.Relay;
	using EventProperties = JALNOBEX.NVR.Types.EventProperties;
	using FocusMove = JALNOBEX.NVR.Types.FocusMove;
	using MediaCapabilities = JALNOBEX.NVR.Types.MediaCapabilities;
	using MediaUri = JALNOBEX.NVR.Types.MediaUri;
	using OnvifServicesData = JALNOBEX.NVR.Types.OnvifServicesData;
	using Profile = JALNOBEX.NVR.Types.Profile;
	using PTZConfiguration = JALNOBEX.NVR.Types.PTZConfiguration;
	using PTZConfigurationOptions = JALNOBEX.NVR.Types.PTZConfigurationOptions;
	using PTZNode = JALNOBEX.NVR.Types.PTZNode;
	using Relay = JALNOBEX.NVR.Types.Relay;
	using SuportedServices = JALNOBEX.NVR.Types.SuportedServices;
	using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;
	using VideoEncoderConfigurationOptions = JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions;
	using VideoSource = JALNOBEX.NVR.Types.VideoSource;

	public abstract class DeviceProviderWrapper : IDeviceProvider
	{
		/// <summary>
		/// The inner provider that every forwarding member calls. It is assigned once in the
		/// constructor, and this class disposes it.
		/// </summary>
		private ISlimProvider slimProvider;

		/// <summary>
		/// Only a subclass or caller can set this; the class itself only reads it inside
		/// Initialize. A logger assigned after Initialize is not copied to the inner provider.
		/// </summary>
		public ILogger log { private get; set; }

		/// <summary>
		/// Called from the base constructor, so it runs before any derived constructor body. An
		/// override can rely on derived field initializers but not on state set in the derived
		/// constructor. It must return a non-null provider, because the constructor reads its
		/// ProviderId at once.
		/// </summary>
		protected abstract ISlimProvider InitProvider();

		/// <summary>
		/// Copied from the inner provider at construction and passed to every profile conversion,
		/// so all converted profiles carry this id.
		/// </summary>
		protected Guid ProviderId { get; }

		public ISuportedServices SuportedServices
		{
			get
			{
				// Builds a new object on each read. Only the PTZ flag depends on the device: it is
				// false when the inner provider reports no PTZ or is null. The other flags and the
				// single Media2 version are constants.
				return new SuportedServices()
				           {
					           IsEventsSupported   = true,
					           IsPtzSupported      = this.slimProvider?.IsPTZSupported ?? false,
					           IsIoSupported       = true,
					           IsImagingSupported  = false,
					           IsMediaSupported    = false,
					           Versions            = new[] { ServiceVersion.Media2 }
				           };
			}
		}

		public DeviceProviderWrapper()
		{
			// Virtual dispatch from a constructor: the derived InitProvider override runs here,
			// before the derived constructor continues.
			slimProvider = InitProvider();
			this.ProviderId = slimProvider.ProviderId;
		}

		public async Task<IConnectionChannel> Initialize(ConnectionData connectionData, bool isBigReceivedMessageSize)
		{
			// The logger is handed over first so the inner provider has it during its own
			// Initialize. The awaited task always yields null, because no connection channel is
			// created here.
			slimProvider.log = this.log;
			await slimProvider.Initialize(connectionData);
			return null;
		}

		/// <summary>
		/// Completes at once without contacting the inner provider.
		/// </summary>
		public Task Refresh()
		{
			return Task.CompletedTask;
		}

		public void Dispose()
		{
			slimProvider.Dispose();
		}

		/// <summary>
		/// The non-async members that throw do so at the moment they are called, not through a
		/// faulted task, because none of them is marked async.
		/// </summary>
		public Task CreateRulesAsync(MotionRule[] rules, string configurationToken)
		{
			throw new NotImplementedException("CreateRulesAsync");
		}

		public async Task<DigitalInput[]> GetDigitalInputsAsync()
		{
			// Awaits the inner provider and maps each slim input to the common DigitalInput type
			// with DigitalIOExtension.ToCommon.
			var sDi = await this.slimProvider.GetDigitalInputs();
			return sDi.ParallelConvert(DigitalIOExtension.ToCommon);
		}

		public async Task<Relay[]> GetRelayOutputsAsync()
		{
			var sRelays = await this.slimProvider.GetRelayOutputs();
			return sRelays.ParallelConvert(DigitalIOExtension.RelayToCommon);
		}

		public Task SetRelayOutputStateAsync(string relayToken, DigitalIOState digitalIOState)
		{
			// Returns the inner task directly without awaiting, so any failure reaches the caller
			// through that same task.
			return this.slimProvider.SetRelayOutputState(relayToken, digitalIOState);
		}

		public async Task<User[]> GetUsersAsync()
		{
			var users = await this.slimProvider.GetUsers();
			return users.ParallelConvert(UserExtension.ToCommonType);
		}

		public Task<DeviceNetworkInterface[]> GetNetworkInterfacesAsync()
		{
			return this.slimProvider.GetNetworkInterfaces();
		}

		public Task<TimeSpan> GetTimeDelta()
		{
            // Always completes with a zero offset, without querying the device.
            return Task.FromResult(TimeSpan.Zero);
		}

		public async Task<DeviceInfo> GetDeviceInformationAsync()
		{
			// Only firmware, model and manufacturer are mapped. Every other DeviceInfo member
			// keeps its default value.
			var devInfo = await this.slimProvider.GetDeviceInformation();
			return new DeviceInfo
						   {
							   Firmware  = devInfo.FirmwareVersion,
							   ModelName = devInfo.Model,
							   VendorName = devInfo.Manufacturer
						   };
		}

		public Task<string[]> GetScopes()
		{
			return this.slimProvider.GetScopes();
		}

		public Task<System.Version> GetIQeyeFirmware()
		{
			throw new NotImplementedException("GetCapabilities");
		}

		public OnvifServicesData GetServices()
		{
			throw new NotImplementedException("GetCapabilities");
		}

		public Task<bool> SetNetworkInterfaceExtAsync(DeviceNetworkInterface networkInterface)
		{
			throw new NotImplementedException("SetNetworkInterfaceExtAsync");
		}

		public Task CreateDeviceUser(User user)
		{
			throw new NotImplementedException("CreateDeviceUser");
		}

		public Task<string[]> GetNTPAsync()
		{
			throw new NotImplementedException("GetNTPAsync");
		}

		public Task SetNTPAsync(string[] ntpServerHostNames)
		{
			throw new NotImplementedException("SetNTPAsync");
		}

		public Task SystemRebootAsync()
		{
			throw new NotImplementedException("SystemRebootAsync");
		}

		public Task SetUserPassword(string username, string newPassword)
		{
			throw new NotImplementedException("SetUserPassword");
		}

		public Task SetRelayOutputSettingsAsync(string token, IOSettings properties)
		{
			throw new NotImplementedException("SetUserPassword");
		}

		public Task DeleteUser(string userName)
		{
			throw new NotImplementedException(nameof(DeleteUser));
		}

		public Task<RelayOutputOptions[]> GetRelayOutputOptionsAsync(string relayToken)
		{
			throw new NotImplementedException("GetRelayOutputOptionsAsync");
		}

		public Task<DigitalInputOptions> GetDigitalInputConfigurationOptions(string diToken)
		{
			throw new NotImplementedException();
		}

		public Task SetDigitalInputConfigurations(IEnumerable<DigitalInput> digitalInputs)
		{
			throw new NotImplementedException();
		}

		public async Task<EventProperties> GetEventPropertiesAsync()
		{
			// The inner provider's topic list is wrapped as it is, with no filtering.
			var eventTop = await this.slimProvider.GetEventTopics();
			return new EventProperties(eventTop);
		}

		public string GetEventsUri()
		{
			// An empty string rather than null is returned, so callers that build on it get an
			// empty address.
			return string.Empty;
		}

		public Task<ImagingOptions> GetImagingOptions(string VideoSourceToken)
		{
			throw new NotImplementedException("GetImagingOptions");
		}

		public Task<ImagingSettings> GetImagingSettings(string VideoSourceToken)
		{
			throw new NotImplementedException("GetImagingSettings");
		}

		public Task SetImagingSettings(string VideoSourceToken, ImagingSettings imgSettings)
		{
			throw new NotImplementedException("SetImagingSettings");
		}

		public Task FocusMove(string VideoSourceToken, FocusMove focusMove)
		{
			throw new NotImplementedException("FocusMove");
		}

		public Task FocusStop(string videoSourceToken)
		{
			throw new NotImplementedException("FocusStop");
		}

		/// <summary>
		/// Each of the six single-configuration lookups below fetches and converts all profiles,
		/// then returns the matching configuration from the first profile whose configuration token
		/// equals the argument. The result is null when the profile list is null, no profile has
		/// that configuration kind, or no token matches.
		/// </summary>
		public async Task<VideoSourceConfiguration> GetVideoSourceConfiguration(string configurationToken)
		{
			var all = await this.GetProfilesWithoutUri();
			// Example: profiles P1 and P2 both hold a video source configuration with token "vs0".
			// Asking for "vs0" returns P1's instance, and asking for "vs9" returns null.
			var requ = all?.FirstOrDefault(x => x.VideoSourceConfiguration?.Token == configurationToken);
			return requ?.VideoSourceConfiguration;
		}

		public async Task<AudioSourceConfiguration> GetAudioSourceConfiguration(string token)
		{
			var all = await this.GetProfilesWithoutUri();
			var requ = all?.FirstOrDefault(x => x.AudioSourceConfiguration?.Token == token);
			return requ?.AudioSourceConfiguration;
		}

		public async Task<AudioOutputConfiguration> GetAudioOutputConfiguration(string token)
		{
			var all = await this.GetProfilesWithoutUri();
			var requ = all?.FirstOrDefault(x => x.AudioOutputConfiguration?.Token == token);
			return requ?.AudioOutputConfiguration;
		}

		public async Task<AudioDecoderConfiguration> GetAudioDecoderConfiguration(string token)
		{
			var all = await this.GetProfilesWithoutUri();
			var requ = all?.FirstOrDefault(x => x.AudioDecoderConfiguration?.Token == token);
			return requ?.AudioDecoderConfiguration;
		}

		public async Task<AudioEncoderConfiguration> GetAudioEncoderConfiguration(string token)
		{
			var all = await this.GetProfilesWithoutUri();
			var requ = all?.FirstOrDefault(x => x.AudioEncoderConfiguration?.Token == token);
			return requ?.AudioEncoderConfiguration;
		}

		public async Task<VideoEncoderConfiguration> GetVideoEncoderConfiguration(string configurationToken)
		{
			var all = await this.GetProfilesWithoutUri();
            var requ = all?.FirstOrDefault(x => x.VideoEncoderConfiguration?.Token == configurationToken);
			return requ?.VideoEncoderConfiguration;
		}

		/// <summary>
		/// devToken has no effect here. The list keeps one entry per profile that holds the
		/// configuration kind, with no de-duplication by token, so two profiles sharing
		/// configuration "vs0" yield an array of length two. The PTZ queries further down
		/// de-duplicate instead.
		/// </summary>
		public async Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.VideoSourceConfiguration != null).Select(y => y.VideoSourceConfiguration).ToArray();
		}

		public async Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.AudioSourceConfiguration != null).Select(y => y.AudioSourceConfiguration).ToArray();
		}

		public async Task<AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.AudioOutputConfiguration != null).Select(y => y.AudioOutputConfiguration).ToArray();
		}

		public async Task<AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.AudioDecoderConfiguration != null).Select(y => y.AudioDecoderConfiguration).ToArray();
		}

		public async Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.AudioEncoderConfiguration != null).Select(y => y.AudioEncoderConfiguration).ToArray();
		}

		public async Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken = null)
		{
			var prof = await this.GetProfilesWithoutUri();
			return prof?.Where(x => x.VideoEncoderConfiguration != null).Select(y => y.VideoEncoderConfiguration).ToArray();
		}

		/// <summary>
		/// Converts each inner profile with ToCommonType, stamping ProviderId. Uris, AudioStreamId
		/// and VideoStreamId are not set, which is why the configuration lookups use this method
		/// instead of GetProfiles.
		/// </summary>
		private async Task<Profile[]> GetProfilesWithoutUri()
		{
			var prof = await this.slimProvider.GetProfiles();
            return prof.ParallelConvert(prof1 => prof1.ToCommonType(this.ProviderId));
		}

		/// <summary>
		/// Mutates and returns the same instance, and a null input is passed back as null. Each
		/// call makes a new Guid, so two reads of the same profile get different stream ids.
		/// </summary>
		private Profile SetStreamId(Profile prof)
		{
			if (prof == null)
				return null;

			// Only a profile whose name equals the JALNOBEX_Audio1 constant gets an audio stream
			// id. Every other profile, including other audio profiles with different names, gets a
			// video stream id.
			if (prof.Name == JALNOBEX.NVR.Types.Constants.JALNOBEX_Audio1)
				prof.AudioStreamId = Guid.NewGuid();
			else
				prof.VideoStreamId = Guid.NewGuid();

			return prof;
		}

		public async Task<Profile> GetProfile(string profileToken)
		{
			// Converts before the null check, so a missing profile returns null without requesting
			// stream URIs.
			var profile = (await this.slimProvider.GetProfile(profileToken)).ToCommonType(this.ProviderId);
			if (profile == null)
				return null;
			// URIs come from the inner provider per profile token; SetStreamId then adds one new
			// stream id.
			profile.Uris = await this.GetStreamUri(profileToken);
			return SetStreamId(profile);
		}

		/// <summary>
		/// devToken has no effect. A null profile list is returned as null, not as an empty array.
		/// </summary>
		public async Task<Profile[]> GetProfiles(string devToken = null)
		{
			var comProfiles = await this.GetProfilesWithoutUri();
			if (comProfiles == null)
				return null;
			// Profiles are handled one after another: each awaits its own stream URI request
			// before the next starts, so N profiles cost N sequential URI calls after the single
			// profile fetch.
			foreach (var profile in comProfiles)
			{
				profile.Uris = await this.GetStreamUri(profile.Token);
				SetStreamId(profile);
			}

			return comProfiles;
		}

        public async Task<AudioSource[]> GetAudioSources(string devToken = null)
		{
			// Same fetch-then-convert pattern as the other source queries, each item mapped by its
			// own ToCommonType extension.
			var sources = await this.slimProvider.GetAudioSources();
            return sources.ParallelConvert(AudioSourceExtension.ToCommonType);
		}

		public async Task<JALNOBEX.NVR.Types.VideoSource[]> GetVideoSources(string devToken = null)
        {
			var sources = await this.slimProvider.GetVideoSources();
            return sources.ParallelConvert(VideoSourceExtension.ToCommonType);
        }

		public async Task<AudioOutput[]> GetAudioOutputs(string devToken = null)
        {
            var sources = await this.slimProvider.GetAudioOutputs();
            return sources.ParallelConvert(AudioOutputExtension.ToCommonType);
        }

		public Task<StreamingUris> GetStreamUri(string profileToken)
        {
            // Also used by GetProfile and GetProfiles to fill Profile.Uris.
            return this.slimProvider.GetStreamUri(profileToken);
        }

		public Task SetSynchronizationPoint(string profileToken)
        {
            // Forwards the request unchanged and returns the inner task.
            return this.slimProvider.SetSynchronizationPoint(profileToken);
        }

		public Task<MediaCapabilities> GetMediaCapabilities()
		{
			throw new NotImplementedException("GetMediaCapabilitiesAsync");
		}

		public Task<VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string sourceConfigToken)
		{
			// Completes with a default-constructed object for any token, without querying the
			// device.
			return Task.FromResult(new VideoSourceCapabilities());
		}

		/// <summary>
		/// This and the other five configuration-options members return a new default instance
		/// whatever tokens are passed, and they never reach the inner provider.
		/// </summary>
		public Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken)
		{
			return Task.FromResult(new AudioEncoderConfigurationOptions());
		}

		public Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken)
		{
			return Task.FromResult(new AudioDecoderConfigurationOptions());
		}

		public Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken)
		{
			return Task.FromResult(new AudioSourceConfigurationOptions());
		}

		public Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken)
		{
			return Task.FromResult(new AudioOutputConfigurationOptions());
		}

		public Task<VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken, System.Version iqMinFirmware = null)
		{
			return Task.FromResult(new VideoEncoderConfigurationOptions());
		}

		public Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken)
		{
			return Task.FromResult(new VideoSourceConfigurationOptions());
		}

		public Task SetVideoEncoderConfiguration(VideoEncoderConfiguration conf)
		{
			throw new NotImplementedException("SetVideoEncoderConfiguration");
		}

		public Task SetVideoSourceConfiguration(VideoSourceConfiguration conf)
		{
			throw new NotImplementedException("SetVideoSourceConfiguration");
		}

		public Task SetAudioSourceConfiguration(AudioSourceConfiguration conf)
		{
			throw new NotImplementedException("SetAudioSourceConfiguration");
		}

		public Task SetAudioDecoderConfiguration(AudioDecoderConfiguration conf)
		{
			throw new NotImplementedException("SetAudioDecoderConfiguration");
		}

		public Task SetAudioEncoderConfiguration(AudioEncoderConfiguration conf)
		{
			throw new NotImplementedException("SetAudioEncoderConfiguration");
		}

		public Task SetAudioOutputConfiguration(AudioOutputConfiguration conf)
		{
			throw new NotImplementedException("SetAudioOutputConfiguration");
		}

		public Task AddAudioEncoderConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddAudioEncoderConfiguration");
		}

		public Task AddVideoSourceConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddVideoSourceConfiguration");
		}

		public Task AddAudioSourceConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddAudioSourceConfiguration");
		}

		public Task AddVideoEncoderConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddVideoEncoderConfiguration");
		}

		public Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddUnusedVideoEncoderConfiguration");
		}

		public Task AddAudioOutputConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddAudioOutputConfiguration");
		}

		public Task AddAudioDecoderConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddAudioDecoderConfiguration");
		}

		public Task AddPTZConfiguration(string profileToken, string configurationToken)
		{
			throw new NotImplementedException("AddPTZConfiguration");
		}

		public Task RemoveVideoEncoderConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveVideoEncoderConfiguration");
		}

		public Task RemoveVideoSourceConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveVideoSourceConfiguration");
		}

		public Task RemoveAudioEncoderConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveAudioEncoderConfiguration");
		}

		public Task RemoveAudioSourceConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveAudioSourceConfiguration");
		}

		public Task RemoveAudioOutputConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveAudioOutputConfiguration");
		}

		public Task RemoveAudioDecoderConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemoveAudioDecoderConfiguration");
		}

		public Task RemovePTZConfiguration(string profileToken)
		{
			throw new NotImplementedException("RemovePTZConfiguration");
		}

		public Task<VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken)
		{
			throw new NotImplementedException("GetCompatibleVideoEncoderConfigurations");
		}

		public Task<VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken)
		{
			throw new NotImplementedException("GetCompatibleVideoSourceConfigurations");
		}

		public Task<AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken)
		{
			throw new NotImplementedException("GetCompatibleAudioEncoderConfigurations");
		}

		public Task<AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken)
		{
			throw new NotImplementedException("GetCompatibleAudioSourceConfigurations");
		}

		public Task<Profile> CreateProfile(string name, string token)
		{
			throw new NotImplementedException("CreateProfile");
		}

		public Task DeleteProfile(string profileToken)
		{
			throw new NotImplementedException("DeleteProfile");
		}

		public Task<MediaUri> GetSnapshotUri(string profileToken)
		{
			throw new NotImplementedException("GetSnapshotUri");
		}

		public string GetPTZUri()
		{
			return string.Empty;
		}

		public async Task<PTZNode[]> GetNodes()
		{
			// Nodes are taken from the PTZ configurations of all profiles. Every such
			// configuration needs a non-null NodeConfig with a non-null Token, or the loop below
			// throws.
			var profiles = await this.GetProfilesWithoutUri();
			var nodes = profiles?.Where(x => x.PTZConfiguration != null).Select(y => y.PTZConfiguration.NodeConfig);
			// This is null only when the profile list itself was null; a profile list with no PTZ
			// profiles gives an empty sequence and so an empty array.
			if (nodes == null)
				return null;
			var dict = new Dictionary<string, PTZNode>();
			// The first node seen for each token is kept. Example: P1 and P2 carry node "n1" and
			// P3 carries "n2", so the result holds two nodes, P1's "n1" and P3's "n2".
			foreach (var node in nodes)
			{
				if (!dict.ContainsKey(node.Token))
					dict.Add(node.Token, node);
			}
			return dict.Values.ToArray();
		}

		public async Task<PTZConfiguration[]> GetPTZConfigurations()
		{
			var profiles = await this.GetProfilesWithoutUri();
			var configs = profiles?.Where(x => x.PTZConfiguration != null);
			if (configs == null)
				return null;
			var dict = new Dictionary<string, PTZConfiguration>();
			// De-duplicates by ConfigToken, keeping the first profile's instance. Three profiles
			// sharing "ptz0" give one entry, and a null ConfigToken makes ContainsKey throw
			// ArgumentNullException.
			foreach (var config in configs.Select(x => x.PTZConfiguration))
			{
				if (!dict.ContainsKey(config.ConfigToken))
					dict.Add(config.ConfigToken, config);
			}
			return dict.Values.ToArray();
		}

		public async Task<PTZConfiguration> GetPTZConfiguration(string token)
		{
			var profs = await this.GetProfilesWithoutUri();
			// Returns the configuration from the first profile whose PTZ ConfigToken matches, or
			// null when there is no profile list or no match.
			return profs?.FirstOrDefault(x => x.PTZConfiguration != null && x.PTZConfiguration.ConfigToken == token)?.PTZConfiguration;
		}

		public Task<PTZConfiguration[]> GetCompatiblePTZConfigurations(string profileToken)
		{
			// Completes with null rather than an empty array for any profile token, so callers
			// must check for null.
			return Task.FromResult((PTZConfiguration[])null);
		}

		public Task SendAuxiliaryCommand(string profileToken, string command)
		{
			throw new NotImplementedException();
		}

		public Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeConfigToken)
		{
			throw new NotImplementedException();
		}

		public Task<PTZConfigurationOptions> GetPTZConfigurationOptions(string configurationToken)
		{
			// The only PTZ options source; it forwards the token unchanged to the inner provider.
			return this.slimProvider.GetPTZConfigurationOptions(configurationToken);
		}

		public Task<RecordingStorageData> GetRecordingStorageAsync()
		{
			// This and the remaining recording-storage and search members throw synchronously when
			// called.
			throw new NotImplementedException("RecordingStorageData");
		}

		public Task SetExpectedRetention(TimeSpan expectedRetention)
		{
			throw new NotImplementedException("SetExpectedRetention");
		}

		public Task AddRecordingStorageAsync(string root, long limitInGB)
		{
			throw new NotImplementedException("AddRecordingStorageAsync");
		}

		public Task UpdateRecordingStorageAsync(Guid volumeId, long limitInGB)
		{
			throw new NotImplementedException("UpdateRecordingStorageAsync");
		}

		public Task RemoveRecordingStorageAsync(Guid volumeId)
		{
			throw new NotImplementedException("RemoveRecordingStorageAsync");
		}

		public Task<string> StartSearch(DateTime? startTime, DateTime? endTime, string minGapPeriod, string sessionTimeOut, string[] sourceTokens)
		{
			throw new NotImplementedException("StartSearch");
		}

		public Task EndSearch(string searchToken)
		{
			throw new NotImplementedException("EndSearch");
		}
	}
}
