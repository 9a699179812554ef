/*
 * Loads a device's configuration into the members inherited from BaseDeviceData by calling the
 * handler's device provider in a fixed order. LoadDeviceData first sets up device info, event
 * topics and media capabilities. GetAllData then fetches profiles and the raw lists of sources,
 * configurations, outputs, PTZ nodes, relays and inputs; most of these fetches only log on failure
 * and the load goes on. The Init steps then merge entries that appear only inside profiles into
 * those lists and drop configurations that point at unknown sources, after which InitDeviceOptions
 * queries option sets per token. Last come optional generated profiles and capability flags on
 * DevInfo.Properties, with one stopwatch timing every stage for debug logs.
 */
#pragma warning disable 1591

namespace JALNOBEX.NVR.Configurations
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using JALNOBEX.Common.Extentions;
    using JALNOBEX.Common.Types;
    using JALNOBEX.Common.Types.Options;
    using JALNOBEX.Configurations;
    using JALNOBEX.Gateway.NVR.Handlers;
    using JALNOBEX.Log;
    using JALNOBEX.NVR.Common;
    using JALNOBEX.NVR.Configurations.Config;
    using JALNOBEX.NVR.Types;
    using JALNOBEX.NVR.Types.Options;

    /// <summary>
    /// Everything loaded here is written into inherited members such as Profiles, VideoSorces,
    /// PTZNodes and DevInfo; the class itself keeps only the handler and a timer.
    /// </summary>
    public class OnvifDeviceData : BaseDeviceData
    {
        /// <summary>
        /// Every device query goes through this handler's DeviceProvider; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private DeviceHandler devHandler;
        /// <summary>
        /// Started in LoadDeviceData and read by GetAllData for its timing logs, so GetAllData must
        /// not run before LoadDeviceData has set it.
        /// </summary>
        private Stopwatch sw;

        /// <summary>
        ///     Ctor.
        /// </summary>
        /// <param name="devHandler">The device handler.</param>
        /// <param name="dnsEndPoint">Device's URI.</param>
        public OnvifDeviceData(DeviceHandler devHandler, EndPoint dnsEndPoint)
            : base(dnsEndPoint)
        {
            // The endpoint goes to the base class, which uses it as dnsEndPoint in every log line
            // written here.
            this.devHandler = devHandler;
        }

        /// <summary>
        /// Runs the whole load in sequence; each step awaits the previous one because later steps
        /// read the lists earlier steps fill. The identity, user, system id, provider strategy and
        /// preferred service version reach only InitDeviceInfo, except providerStrategyId, which is
        /// also used for the multi-head check.
        /// </summary>
        public async Task LoadDeviceData(Guid deviceId, User user, string systemId, bool addASProfiles, Guid providerStrategyId, ServiceVersion preferredServiceVersion)
        {
            // Restarted on each call, so the times in the debug logs are measured from the start
            // of this load.
            this.sw = Stopwatch.StartNew();

            // Must come first: later steps OR flags into DevInfo.Properties, and CreateAsProfiles
            // reads DevInfo.VendorName and DevInfo.ProviderId.
            await this.InitDeviceInfo(deviceId, user, systemId, providerStrategyId, preferredServiceVersion);
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitDeviceInfo {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitEventTopics();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitEventTopics {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitMediaCapabilities();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitMediaCapabilities {dnsEndPoint} time:{sw.Elapsed}");
            // Fills the raw lists that the following Init steps merge with profile data. Its
            // GetProfiles call is not guarded, so a failure there ends the whole load with an
            // exception.
            await this.GetAllData();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAllData {dnsEndPoint} time:{sw.Elapsed}");

            // The merge steps run only after GetAllData has set Profiles, and each of them
            // enumerates Profiles directly.
            await this.InitVideoSurcesAndConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitVideoSurcesAndConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitVideoEncoderConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitVideoEncoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitAudioSurcesAndConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitAudioSurcesAndConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitAudioEncoderConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitAudioEncoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitAudioDecoderConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitAudioDecoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitAudioOutputAndConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitAudioOutputAndConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitPTZNodesAndConfigurations();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitPTZNodesAndConfigurations {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitRelays();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitRelays {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitDigitalInput();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitDigitalInput {dnsEndPoint} time:{sw.Elapsed}");
            // Runs after the merges so that option queries also cover configurations and sources
            // that were found only inside profiles.
            await this.InitDeviceOptions();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitDeviceOptions {dnsEndPoint} time:{sw.Elapsed}");
            await this.InitScopes();
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitScopes {dnsEndPoint} time:{sw.Elapsed}");
            // Generated profiles are optional; when skipped, Profiles keeps what the device
            // returned in GetAllData.
            if (addASProfiles)
            {
                await this.CreateAsProfiles();
            }

            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish InitProfiles {dnsEndPoint} time:{sw.Elapsed}");

            // Checked after profile creation, using the merged video sources, the encoder
            // configurations and VideoEncoderOptions with the caller's provider strategy. Only the
            // flag is added; the other property bits are kept by the OR.
            if (ProfileAdder.IsMutiHeadCase(this.VideoSorces, this.VideoEncoderConfigurations, this.VideoEncoderOptions, providerStrategyId))
            {
                this.DevInfo.Properties |= DeviceProperties.MultiHeadSupport;
            }

            // Runs last because it takes its token from PTZNodes, which the PTZ merge may have
            // extended.
            if (await SupportAuxCommnds())
            {
                DevInfo.Properties |= DeviceProperties.AuxSupported;
            }
        }

        /// <summary>
        /// Stores the device's scope strings as they come. On failure Scopes is left as it was and
        /// only a warning is logged, so the load continues.
        /// </summary>
        private async Task InitScopes()
        {
            try
            {
                this.Scopes = await this.devHandler.DeviceProvider.GetScopes();
            }
            catch (Exception ex)
            {
                this.log.Warn($"{nameof(OnvifDeviceData)} - {nameof(this.InitScopes)}, Error host:{this.dnsEndPoint} ex:{ex.Message}");
            }
        }

        /// <summary>
        /// Reports whether the device lists any auxiliary commands. Any exception yields false, and
        /// so does a null result, because reading Commands on it throws inside the try.
        /// </summary>
        private async Task<bool> SupportAuxCommnds()
        {
            try
            {
                // Uses the token of the first PTZ node, or null when there are no nodes or
                // PTZNodes is null; the provider receives that value as its argument.
                var profileToken = this.PTZNodes?.FirstOrDefault()?.Token;
                var commands = await this.devHandler.DeviceProvider.GetAuxiliaryCommands(profileToken);

                // True only for a non-null, non-empty command list; an empty list counts as no
                // support.
                return commands.Commands != null && commands.Commands.Any();
            }
            catch (Exception ex)
            {
                this.log.Warn($"{nameof(OnvifDeviceData)} - {nameof(this.SupportAuxCommnds)}, Error host:{this.dnsEndPoint} ex:{ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Fetches each kind of device data in its own try block, so one failing call leaves only
        /// that property at its previous value and the remaining fetches still run. Profiles is the
        /// exception: it is fetched outside any try.
        /// </summary>
        private async Task GetAllData()
        {
            // Later merge steps enumerate this value without a null check, so they rely on the
            // provider returning a collection here.
            this.Profiles = await this.devHandler.DeviceProvider.GetProfiles();
            this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.Profiles?.Count() ?? 0} Profiles from device");
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetProfilesAsync {dnsEndPoint} time:{sw.Elapsed}");
            #region Capabilities and scopes

            try
            {
                // These scopes are only used to derive capability flags; InitScopes fetches them
                // again to store in Scopes.
                string[] scopes = await this.devHandler.DeviceProvider.GetScopes();

                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {scopes?.Count() ?? 0} Scopes from device");

                // A null scope array or no matching scope gives null, and the flag is then left
                // untouched; only a match sets PixelSearchData.
                var additionalCapabilities = GetAdditionalCapabilities(scopes);
                if (additionalCapabilities != null && additionalCapabilities.PixelSearchData)
                {
                    this.DevInfo.Properties |= DeviceProperties.PixelSearchData;
                }
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetScopes ex:{ex.Message}");
            }

            #endregion

            #region Video Sources and Configurations

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Video Sources");
                // Raw source list; InitVideoSurcesAndConfigurations later adds sources that appear
                // only in profiles.
                this.VideoSorces = await this.devHandler.DeviceProvider.GetVideoSources();
                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.VideoSorces?.Count() ?? 0} Video sources from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetVideoSources ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetVideoSources {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Video Source Configurations");
                this.VideoSourceConfigurations = await this.devHandler.DeviceProvider.GetVideoSourceConfigurations();
                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.VideoSourceConfigurations?.Count() ?? 0} Video sources configurations from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetVideoSourceConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetVideoSourceConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                // No merge with profile data follows for encoder configurations, so this list is
                // what InitDeviceOptions and CreateAsProfiles see.
                this.VideoEncoderConfigurations = await this.devHandler.DeviceProvider.GetVideoEncoderConfigurations();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - VideoEncoderConfigurations find {this.VideoEncoderConfigurations?.Count() ?? 0} Encoders");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetVideoEncoderConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetVideoEncoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            #endregion

            #region Audio Sources and Configurations

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Audio Sources");
                this.AudioSorces = await this.devHandler.DeviceProvider.GetAudioSources();

                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.AudioSorces?.Count() ?? 0} Audio sources from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetAudioSources ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioSources {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Audio Source Configurations");
                // Note the singular property name; it holds the full array of audio source
                // configurations.
                this.AudioSourceConfiguration = await this.devHandler.DeviceProvider.GetAudioSourceConfigurations();

                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.AudioSourceConfiguration?.Count() ?? 0} Audio sources configurations from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetAudioSourceConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioSourceConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.AudioEncoderConfigurations = await this.devHandler.DeviceProvider.GetAudioEncoderConfigurations();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - AudioEncoderConfigurations find {this.AudioEncoderConfigurations?.Count() ?? 0} Encoders");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetAudioEncoderConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioEncoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.AudioDecoderConfiguration = await this.devHandler.DeviceProvider.GetAudioDecoderConfigurations();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - AudioDecoderConfigurations find {this.AudioDecoderConfiguration?.Count() ?? 0} Encoders");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error AudioDecoderConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioDecoderConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Audio Outputs");
                // Output tokens found only in profile output configurations are added later by
                // InitAudioOutputAndConfigurations.
                this.AudioOutputs = await devHandler.DeviceProvider.GetAudioOutputs();

                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {this.AudioOutputs?.Length ?? 0} Audio Outputs from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetAudioOutputs ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioOutputs {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Audio Output Configurations");
                this.AudioOutputConfigurations = await this.devHandler.DeviceProvider.GetAudioOutputConfigurations();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Get {(this.AudioOutputConfigurations == null ? 0 : this.AudioOutputConfigurations.Count())} Audio Output configurations from device");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetAudioOutputConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetAudioOutputConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            #endregion

            #region PTZ Nodes and Configurations

            try
            {
                // If this fails, PTZNodes keeps its earlier value, and the PTZ merge and later
                // steps start from that.
                this.PTZNodes = await this.devHandler.DeviceProvider.GetNodes();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - GetPTZNodes find {this.PTZNodes?.Count() ?? 0} nodes");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetPTZNodes ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetNodes {dnsEndPoint} time:{sw.Elapsed}");

            try
            {
                this.PTZConfigurations = await this.devHandler.DeviceProvider.GetPTZConfigurations();
                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - GetPTZNodes find {this.PTZConfigurations?.Count() ?? 0} PTZConfigurations");
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error GetPTZConfigurations ex:{ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetPTZConfigurations {dnsEndPoint} time:{sw.Elapsed}");

            #endregion

            #region Relay Outputs

            try
            {
                // Relays and digital inputs are stored as returned; InitRelays and
                // InitDigitalInput do not change them.
                this.Relays = await this.devHandler.DeviceProvider.GetRelayOutputsAsync();
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"AddDevice - InitRelays, GetRelayOutputsAsync Failed {dnsEndPoint.Host}. {ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetRelayOutputsAsync {dnsEndPoint} time:{sw.Elapsed}");

            #endregion

            #region Digital Inputs
            try
            {
                // InitDeviceOptions queries digital-input options only when this list is
                // non-empty.
                this.DigitalInputs = await this.devHandler.DeviceProvider.GetDigitalInputsAsync();
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"AddDevice - GetDigitalInputsAsync, Failed {dnsEndPoint.Host}. {ex.Message}");
            }
            log.Write(LogLevel.Debug, $"GetDataFromDevice - Finish GetDigitalInputsAsync {dnsEndPoint} time:{sw.Elapsed}");
            #endregion
        }

        /// <summary>
        /// Passes the provider's task straight through without awaiting it, so any exception
        /// surfaces wherever the caller awaits it.
        /// </summary>
        public override Task<DeviceInfo> CreateDeviceInfo()
        {
            return this.devHandler.DeviceProvider.GetDeviceInformationAsync();
        }

        #region Device's data trackers

        /// <summary>
        /// A failure is logged as the call being unsupported and leaves EventTopics unset, so the
        /// load goes on without topics.
        /// </summary>
        private async Task InitEventTopics()
        {
            try
            {
                EventProperties eventProperties = await this.devHandler.DeviceProvider.GetEventPropertiesAsync();

                this.log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - SetDeviceTopics find {eventProperties?.Topics?.Length ?? 0} topics");
                // EventTopics is replaced only when properties were returned; a null Topics array
                // on non-null properties is still assigned.
                if (eventProperties != null) this.EventTopics = eventProperties.Topics;
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - GetEventProperties is not supported ex:{ex.Message}");
            }
        }

        private async Task InitMediaCapabilities()
        {
            try
            {
                MediaCapabilities = await devHandler.DeviceProvider.GetMediaCapabilities();
                // A null result is logged the same way as an exception but is still stored, so
                // MediaCapabilities may be null after this step.
                if (MediaCapabilities == null)
                {
                    log.Write(LogLevel.Error, $"ConfigurationMgrEngine - InitMediaCapabilities for host={dnsEndPoint} failed.");
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Error, $"ConfigurationMgrEngine - InitMediaCapabilities for host:{dnsEndPoint} failed. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Replaces Profiles with the set built by ProfileAdder from the merged sources,
        /// configurations, encoder options and PTZ configurations. It is public but depends on
        /// DevInfo and on the lists filled by the earlier steps.
        /// </summary>
        public async Task CreateAsProfiles()
        {
            log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Read All Profiles");

            // Lowercases the vendor name and looks for a fixed marker; an empty or null name gives
            // false, and ProfileAdder receives the result.
            bool isIqeye = !string.IsNullOrEmpty(DevInfo.VendorName) && DevInfo.VendorName.ToLower().Contains("iqeye");

            var profileAdder = new ProfileAdder(this.devHandler, isIqeye);
            // DevInfo.ProviderId is nullable and read with .Value, so it must already be set by
            // device info initialisation or this throws.
            await profileAdder.Start(Profiles,
                                     this.VideoSorces,
                                     this.AudioSorces,
                                     this.VideoSourceConfigurations,
                                     this.AudioSourceConfiguration,
                                     this.VideoEncoderConfigurations,
                                     this.VideoEncoderOptions,
                                     this.AudioEncoderConfigurations,
                                     this.PTZConfigurations,
                                     DevInfo.ProviderId.Value);

            // The adder's output replaces whatever Profiles held before, including profiles read
            // from the device.
            this.Profiles = profileAdder.GetProfiles();
            log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Init {Profiles.Count()} profiles");
        }

        /// <summary>
        /// Makes the video source and configuration lists consistent with the profiles. Example:
        /// the device reports source V1 and config C1 for V1, and a profile uses config C2 for
        /// source V2. C2 is copied in with its name, token and source token, an enabled placeholder
        /// source V2 is added, and the log reports one new configuration. Any configuration whose
        /// source token is still unknown is then dropped.
        /// </summary>
        private async Task InitVideoSurcesAndConfigurations()
        {
            var sourcesList = new List<VideoSource>();
            var sourcesConfigList = new List<VideoSourceConfiguration>();

            // Works on copies in lists so that missing or null arrays from GetAllData act as empty
            // and items can be added and removed freely.
            if (this.VideoSorces != null)
            {
                sourcesList.AddRange(this.VideoSorces);
            }

            if (this.VideoSourceConfigurations != null)
            {
                sourcesConfigList.AddRange(this.VideoSourceConfigurations);
            }

            int newVideoSourceConfigCount = 0;
            foreach (var profile in Profiles)
            {
                // Profiles without a video source configuration add nothing.
                if (profile.VideoSourceConfiguration == null) continue;

                // Only a configuration whose token is not yet known is added, so several profiles
                // sharing one configuration add it once.
                if (!sourcesConfigList.Any(x => string.Equals(x.Token, profile.VideoSourceConfiguration.Token)))
                {
                    // The copy keeps only name, token and source token; other settings of the
                    // profile's configuration are not carried over.
                    var sourceConf = new VideoSourceConfiguration
                    {
                        Name = profile.VideoSourceConfiguration.Name,
                        Token = profile.VideoSourceConfiguration.Token,
                        SourceToken = profile.VideoSourceConfiguration.SourceToken,
                    };
                    sourcesConfigList.Add(sourceConf);
                    newVideoSourceConfigCount++;
                }

                // A source token referenced by a profile but absent from the device's source list
                // gets a placeholder source marked enabled, carrying only its token.
                if (!sourcesList.Any(x => string.Equals(x.Token, profile.VideoSourceConfiguration.SourceToken)))
                {
                    var source = new VideoSource
                    {
                        IsEanbled = 1,
                        Token = profile.VideoSourceConfiguration.SourceToken
                    };
                    sourcesList.Add(source);
                }
            }

            log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Find new {newVideoSourceConfigCount} Video sources configurations from profile");
            // For each source, the first configuration bound to it provides the token used to ask
            // how many encoder instances the device guarantees.
            foreach (var source in sourcesList)
            {
                try
                {
                    var videoSourceConfig = sourcesConfigList.Find(s => s.SourceToken == source.Token);

                    // A source with no configuration cannot be queried; it stays in the list
                    // without stream limits.
                    if (videoSourceConfig == null)
                    {
                        log.Write(LogLevel.Error, $"Add new device {dnsEndPoint.Host} - error in GetGuaranteedNumberOfVideoEncoderInstances cannot find VideoSourceConfig for source token:{source.Token}");
                        continue;
                    }

                    // Failures are caught per source, so one failing query does not stop the
                    // others or the merge.
                    var caps = await devHandler.DeviceProvider.GetGuaranteedNumberOfVideoEncoderInstances(videoSourceConfig.Token);

                    // The stream-limit fields are changed only when the device answers; a null
                    // answer leaves the defaults.
                    if (caps != null)
                    {
                        source.MaxH264Streams = caps.MaxH264Streams;
                        source.MaxJPEGStreams = caps.MaxJPEGStreams;
                        source.MaxMPEG4Streams = caps.MaxMPEG4Streams;
                        source.TotalNumberOfStreams = caps.TotalNumberOfStreams;
                    }
                }
                catch (Exception ex)
                {
                    log.Write(LogLevel.Error,
                       $"Add new device {dnsEndPoint.Host} - error in GetGuaranteedNumberOfVideoEncoderInstances source token:{source.Token}, exception: {ex.Message}");
                }
            }

            // Published before pruning so the loop below can enumerate an array while removing
            // items from the list.
            this.VideoSourceConfigurations = sourcesConfigList.ToArray();

            // After the merge every profile-derived configuration has a source, so only
            // device-reported configurations that point to a missing source can be dropped here.
            foreach (var vidConf in this.VideoSourceConfigurations)
            {
                if (!sourcesList.Any(x => string.Equals(x.Token, vidConf.SourceToken)))
                {
                    log.Write(LogLevel.Error, $"Add new device {dnsEndPoint.Host} - cannot find VidoeSource (token:{vidConf.SourceToken}) for VideoSourceConfiguration(token:{vidConf.Token}) VideoSourceConfiguration wiil be ignore");
                    sourcesConfigList.Remove(vidConf);
                }
            }

            // Both arrays are replaced with the merged and pruned lists, which InitDeviceOptions
            // and CreateAsProfiles then read.
            this.VideoSourceConfigurations = sourcesConfigList.ToArray();
            this.VideoSorces = sourcesList.ToArray();
        }

        private Task InitVideoEncoderConfigurations()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Same merge and prune as for video, for audio sources and their configurations, but
        /// without any stream-limit query. The whole step is in one try block, so an error leaves
        /// both properties as they were before the step.
        /// </summary>
        private Task InitAudioSurcesAndConfigurations()
        {
            try

            {
                var sourcesList = new List<AudioSource>();
                var sourcesConfigList = new List<AudioSourceConfiguration>();

                if (this.AudioSorces != null)
                {
                    sourcesList.AddRange(this.AudioSorces);
                }

                if (this.AudioSourceConfiguration != null)
                {
                    sourcesConfigList.AddRange(this.AudioSourceConfiguration);
                }

                int newAudioSourceConfigCount = 0;
                foreach (var profile in Profiles)
                {
                    if (profile.AudioSourceConfiguration == null)
                    {
                        continue;
                    }

                    // Deduplicates by configuration token; a new entry is a copy with name, token
                    // and source token only.
                    if (!sourcesConfigList.Exists(x => string.Equals(x.Token, profile.AudioSourceConfiguration.Token)))
                    {
                        var sourceConf = new AudioSourceConfiguration
                        {
                            Name = profile.AudioSourceConfiguration.Name,
                            Token = profile.AudioSourceConfiguration.Token,
                            SourceToken = profile.AudioSourceConfiguration.SourceToken
                        };
                        sourcesConfigList.Add(sourceConf);
                        newAudioSourceConfigCount++;
                    }

                    // Unknown source tokens get an enabled placeholder audio source carrying just
                    // the token.
                    if (!sourcesList.Exists(x => string.Equals(x.Token, profile.AudioSourceConfiguration.SourceToken)))
                    {
                        var source = new AudioSource
                        {
                            IsEanbled = true,
                            Token = profile.AudioSourceConfiguration.SourceToken
                        };
                        sourcesList.Add(source);
                    }
                }

                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Set {newAudioSourceConfigCount} Audio sources configurations from profile");
                // Assigned before the prune loop so it can iterate this array while removing from
                // the list.
                AudioSourceConfiguration = sourcesConfigList.ToArray();

                foreach (var sourceConf in AudioSourceConfiguration)
                {
                    // Drops configurations whose source token matches no source; the log line
                    // prints the configuration's own token.
                    if (!sourcesList.Any(x => string.Equals(x.Token, sourceConf.SourceToken)))
                    {
                        log.Write(LogLevel.Error, $"Add new device {dnsEndPoint.Host} - Could not find audio source for source token:{sourceConf.Token}");
                        sourcesConfigList.Remove(sourceConf);
                    }
                }

                // Both arrays are replaced only after the merge and prune have finished without
                // error.
                AudioSorces = sourcesList.ToArray();
                AudioSourceConfiguration = sourcesConfigList.ToArray();
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Error, $"Add new device - GetAudioSurcesAndConfigurations, Error {ex.Message}, Host:{dnsEndPoint.Host}");
            }
            return Task.FromResult(0);
        }
        private Task InitAudioEncoderConfigurations()
        {
            return Task.FromResult(0);
        }

        private Task InitAudioDecoderConfigurations()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Merges audio outputs and their configurations with those referenced by profiles, then
        /// drops configurations whose output token matches no output. Any exception leaves both
        /// properties as they were before the step.
        /// </summary>
        private Task InitAudioOutputAndConfigurations()
        {
            try
            {
                var audioOutputsList = new List<AudioOutput>();
                var audioOutputConfigsList = new List<AudioOutputConfiguration>();
                if (AudioOutputs != null)
                {
                    audioOutputsList.AddRange(this.AudioOutputs);
                }

                if (AudioOutputConfigurations != null)
                {
                    audioOutputConfigsList.AddRange(this.AudioOutputConfigurations);
                }

                int newAudioOutputConfigCount = 0;
                foreach (Profile profile in this.Profiles)
                {
                    if (profile.AudioOutputConfiguration == null)
                    {
                        continue;
                    }

                    if (!audioOutputConfigsList.Exists(x => string.Equals(x.Token, profile.AudioOutputConfiguration.Token)))
                    {
                        // Unlike the source merges, the profile's configuration object itself is
                        // added rather than a reduced copy.
                        audioOutputConfigsList.Add(profile.AudioOutputConfiguration);
                        newAudioOutputConfigCount++;
                    }

                    // Output tokens known only from profiles get an enabled placeholder output
                    // holding just the token.
                    if (!audioOutputsList.Exists(x => string.Equals(x.Token, profile.AudioOutputConfiguration.OutputToken)))
                    {
                        var output = new AudioOutput
                        {
                            IsEanbled = true,
                            Token = profile.AudioOutputConfiguration.OutputToken

                        };
                        audioOutputsList.Add(output);
                    }
                }

                log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint.Host} - Set {newAudioOutputConfigCount} Audio output configurations from profile");
                this.AudioOutputConfigurations = audioOutputConfigsList.ToArray();

                // Enumerates the array published just above while removing from the list, so
                // removal does not disturb the loop.
                foreach (var outputConf in this.AudioOutputConfigurations)
                {
                    if (!audioOutputsList.Any(x => string.Equals(x.Token, outputConf.OutputToken)))
                    {
                        log.Write(LogLevel.Error, $"Add new device {dnsEndPoint.Host} - Could not find Audio output configuration for a source:{outputConf.Token}");
                        audioOutputConfigsList.Remove(outputConf);
                    }
                }

                this.AudioOutputConfigurations = audioOutputConfigsList.ToArray();
                this.AudioOutputs = audioOutputsList.ToArray();
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Error, $"Add new device {dnsEndPoint.Host} - GetAudioOutputAndConfigurationsAndWriteToDB failed:{ex.Message}");
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Adds PTZ nodes and configurations referenced by profiles. Nothing is done when the
        /// provider reports no PTZ service, and in that case the fetched lists stay as they are.
        /// </summary>
        private Task InitPTZNodesAndConfigurations()
        {
            if (!devHandler.DeviceProvider.SuportedServices.IsPtzSupported)
                return Task.FromResult(0);

            log.Write(LogLevel.Trace, $"Add new device {dnsEndPoint} - PTZNodesAndConfigurations");
            try
            {
                var nodesList = new List<PTZNode>();
                var configsList = new List<PTZConfiguration>();

                if (this.PTZNodes != null)
                {
                    nodesList.AddRange(PTZNodes);
                }

                if (this.PTZConfigurations != null)
                {
                    configsList.AddRange(PTZConfigurations);
                }

                int newNodes = 0;

                foreach (var profile in Profiles)
                {
                    // A profile counts only if its PTZ configuration has a node with a non-empty
                    // token.
                    if (profile.PTZConfiguration == null || profile.PTZConfiguration.NodeConfig == null || string.IsNullOrEmpty(profile.PTZConfiguration.NodeConfig.Token))
                    {
                        continue;
                    }

                    // The profile's node object is added as is when its token is new.
                    if (!nodesList.Exists(x => string.Equals(x.Token, profile.PTZConfiguration.NodeConfig.Token)))
                    {
                        nodesList.Add(profile.PTZConfiguration.NodeConfig);
                        newNodes++;
                    }

                    // A configuration token not yet known gets a new entry holding only that token
                    // and a node carrying only the node token.
                    if (profile.PTZConfiguration != null && configsList.Find(x => x.ConfigToken == profile.PTZConfiguration.ConfigToken) == null)
                    {

                        var newConfig = new PTZConfiguration { ConfigToken = profile.PTZConfiguration.ConfigToken };

                        if (profile.PTZConfiguration.NodeConfig != null)
                        {
                            newConfig.NodeConfig = new PTZNode { Token = profile.PTZConfiguration.NodeConfig.Token };
                            configsList.Add(newConfig);
                        }

                        else
                            log.Write(LogLevel.Trace,
                                $"Add new device {dnsEndPoint.Host} - PtzConfiguration from profile don't have nodeConfig, profile token:{profile.Token}");
                    }
                }

                // Both arrays are replaced only when the whole merge succeeds; any exception
                // leaves the previous values.
                PTZNodes = nodesList.ToArray();
                PTZConfigurations = configsList.ToArray();
            }
            catch (Exception ex)
            {
                //Suppress error, could not add node and its O.k
                this.log.Write(LogLevel.Error, $"{dnsEndPoint} - Error InitPTZNodesAndConfigurations ex:{ex.Message}");
            }
            return Task.FromResult(0);
        }

        private Task InitRelays()
        {
            return Task.FromResult(0);
        }

        private Task InitDigitalInput()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Queries option sets after the merges and stores them by token or as single values. Each
        /// query is guarded on its own, so a failure skips only that entry. Device capability flags
        /// found here are ORed into DevInfo.Properties.
        /// </summary>
        private async Task InitDeviceOptions()
        {
            #region Device Options
            // Digital-input options are asked for only when the device has inputs, passing null as
            // the argument.
            if (this.DigitalInputs != null && this.DigitalInputs.Any())
            {
                try
                {
                    var digInOptions = await this.devHandler.DeviceProvider.GetDigitalInputConfigurationOptions(null);

                    // Idle-state support is flagged only when the options list at least one idle
                    // state.
                    if (digInOptions.IdleState != null && digInOptions.IdleState.Any())
                        this.DevInfo.Properties |= DeviceProperties.DigitalInputIdleStateSupported;
                }
                catch (Exception ex)
                {
                    this.log.Write(LogLevel.Error, $"AddDevice - GetDigitalInputConfigurationOptions, Failed {dnsEndPoint.Host} {ex.Message}.");
                }
            }


            // One options query per encoder configuration, each stored under the configuration's
            // token.
            if (this.VideoEncoderConfigurations != null && this.VideoEncoderConfigurations.Any())
            {
                foreach (var vidEncoder in this.VideoEncoderConfigurations)
                {
                    try
                    {
                        // Read from configuration with a default and parsed on each pass; a string
                        // that does not parse as a version throws here, so every encoder fails
                        // into the catch and is logged.
                        System.Version iqeyeVersion = new System.Version(Configuration.Get<string>("Configuration/NVR/Devices/IQeyeVersion", "4.3"));
                        var videoOptions = await devHandler.DeviceProvider.GetVideoEncoderConfigurationOptions(vidEncoder.Token, null, iqeyeVersion);
                        this.VideoOptionsDic.Add(vidEncoder.Token, videoOptions);
                    }
                    catch (Exception ex)
                    {
                        this.log.Write(LogLevel.Error, $"AddDevice - GetVideoEncoderConfigurationOptions, Failed token:{vidEncoder.Token} {dnsEndPoint.Host}. {ex.Message}");
                    }

                }
            }

            try
            {
                // Only the first video source configuration's token is queried, so
                // VideoSourceOptions reflects that single configuration.
                if (this.VideoSourceConfigurations != null && this.VideoSourceConfigurations.Any())
                {
                    VideoSourceOptions = await this.devHandler.DeviceProvider.GetVideoSourceConfigurationOptions(this.VideoSourceConfigurations.First().Token, null);
                }
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"AddDevice - GetVideoSourceConfigurationOptions, Failed {dnsEndPoint.Host}. {ex.Message}");
            }

            // Audio encoder options are gathered per configuration token, like the video ones.
            if (this.AudioEncoderConfigurations != null && this.AudioEncoderConfigurations.Any())
            {
                foreach (var audioEncoder in this.AudioEncoderConfigurations)
                {
                    try
                    {
                        var audioOptions = await devHandler.DeviceProvider.GetAudioEncoderConfigurationOptions(audioEncoder.Token, null);

                        this.AudioOptionsDic.Add(audioEncoder.Token, audioOptions);
                    }
                    catch (Exception ex)
                    {
                        this.log.Write(LogLevel.Error, $"AddDevice - GetAudioEncoderConfigurationOptions, Failed {audioEncoder.Token} {dnsEndPoint.Host}. {ex.Message}");
                    }
                }
            }

            try
            {
                // As with video, only the first audio source configuration is queried.
                if (this.AudioSourceConfiguration != null && this.AudioSourceConfiguration.Any())
                {
                    this.AudioSourceOptions = await devHandler.DeviceProvider.GetAudioSourceConfigurationOptions(this.AudioSourceConfiguration.First().Token, null);
                }
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"AddDevice - GetAudioSourceConfigurationOptions, Failed {dnsEndPoint.Host}. {ex.Message}");
            }

            #endregion

            #region Image Options
            // Imaging options are fetched per video source, including placeholder sources added by
            // the merge, when the provider supports imaging.
            if (this.devHandler.DeviceProvider.SuportedServices.IsImagingSupported && this.VideoSorces != null)
            {
                foreach (var videoSource in this.VideoSorces)
                {
                    try
                    {
                        var imagingOptions = await devHandler.DeviceProvider.GetImagingOptions(videoSource.Token);

                        // Sources that return no imaging options get no entry.
                        if (imagingOptions == null)
                        {
                            continue;
                        }

                        this.ImagingOptionsDic.Add(videoSource.Token, imagingOptions);
                    }
                    catch (Exception ex)
                    {
                        this.log.Write(LogLevel.Error, $"AddDevice - GetImagingOptions, Failed {dnsEndPoint.Host}. VideoSourceToken: {videoSource.Token} ex:{ex.Message}");
                    }
                }
            }
            #endregion

            #region PTZ Options

            // PTZ options are keyed by configuration token. The guard checks PTZNodes, while the
            // loop enumerates PTZConfigurations.
            if (devHandler.DeviceProvider.SuportedServices.IsPtzSupported && this.PTZNodes != null)
            {
                foreach (var node in this.PTZConfigurations)
                {
                    try
                    {
                        var ptzConfigOptions = await devHandler.DeviceProvider.GetPTZConfigurationOptions(node.ConfigToken);

                        // A null options answer adds no entry for that configuration.
                        if (ptzConfigOptions == null)
                        {
                            continue;
                        }

                        this.PTZOptionsDic.Add(node.ConfigToken, ptzConfigOptions);
                    }
                    catch (Exception ex)
                    {
                        this.log.Write(LogLevel.Error, $"AddDevice - GetPTZConfigurationOptions, Failed {dnsEndPoint.Host}. ConfigToken: {node.ConfigToken} ex:{ex.Message}");
                    }
                }
            }


            #endregion
        }

        /// <summary>
        /// Derives extra capabilities from scope strings. Example: a scope containing
        /// "Capability/PixelData" matches, because the comparison ignores case, and the result has
        /// PixelSearchData set.
        /// </summary>
        public static DeviceCapabilitiesOptions GetAdditionalCapabilities(string[] scopes)
        {
            if (scopes != null)
            {
                // A substring test, so the marker may sit anywhere inside a scope string.
                if (scopes.Any(scope => scope.Contains("capability/pixelData", StringComparison.CurrentCultureIgnoreCase)))
                {
                    return new DeviceCapabilitiesOptions()
                    {
                        PixelSearchData = true
                    };
                }

            }
            // Null means no extra capability, both for a null array and for scopes without the
            // marker; callers check for null before reading the flag.
            return null;
        }

        #endregion
    }
}
