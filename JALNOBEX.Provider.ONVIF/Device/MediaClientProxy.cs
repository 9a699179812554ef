namespace JALNOBEX.Provider.ONVIF.Device
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using JALNOBEX.Common.Collections;
    using JALNOBEX.Common.Net;
    using JALNOBEX.Common.Types;
    using JALNOBEX.Common.Types.Options;
    using JALNOBEX.Common.Utilities;
    using JALNOBEX.Log;
    using JALNOBEX.NVR.Types;
    using JALNOBEX.NVR.Types.Extensions.Onvif;
    using JALNOBEX.Onvif.Contract.Media;
    using JALNOBEX.Onvif.Contract.Types;
using MediaCapabilities = JALNOBEX.NVR.Types.MediaCapabilities;
    using JALNOBEX.Utilities;

    using AudioEncoderConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.AudioEncoderConfigurationOptionsExtension;
    using AudioEncoderConfigurationOptions = JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions;
    using AudioDecoderConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.AudioDecoderConfigurationOptionsExtension;
    using AudioSourceConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.AudioSourceConfigurationOptionsExtension;
    using AudioOutputConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.AudioOutputConfigurationOptionsExtension;
    using VideoEncoderConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.VideoEncoderConfigurationOptionsExtension;
    using VideoEncoderConfiguration = JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration;
    using VideoEncoderConfigurationExtension = JALNOBEX.NVR.Types.Extensions.Onvif.VideoEncoderConfigurationExtension;
    using VideoSourceConfigurationOptionsExtension = JALNOBEX.NVR.Types.Extensions.Onvif.VideoSourceConfigurationOptionsExtension;
    using AudioDecoderConfiguration = JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration;
    using AudioEncoderConfiguration = JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration;
    using AudioSourceConfiguration = JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration;
    using AudioSourceConfigurationExtension = JALNOBEX.NVR.Types.Extensions.Onvif.AudioSourceConfigurationExtension;
    using AudioOutputConfiguration = JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration;
    using VideoSourceConfiguration = JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration;
    using VideoSourceConfigurationExtension = JALNOBEX.NVR.Types.Extensions.Onvif.VideoSourceConfigurationExtension;

    #region Class MediaClientProxy

    /// <summary>
    /// The media client proxy.
    /// </summary>
    internal class MediaClientProxy : IMediaClientProxy
    {
        #region Fields

        /// <summary>
        /// The <see cref="ILogger"/> instance.
        /// </summary>
        private readonly ILogger log;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The media client proxy.
        /// </summary>
        /// <param name="wcfClient">
        /// The WcfClient.
        /// </param>
        /// <param name="log">the <see cref="ILogger"/> instance</param>
        public MediaClientProxy(DeviceWCFClient wcfClient, ILogger log)
        {
            // The proxy keeps no device state of its own. Every call is forwarded through the
            // media dispatcher of this WCF client.
            this.WcfClient = wcfClient;
            // Used only for warnings: profiles dropped for an empty token, and stream address
            // lookups that failed.
            this.log = log;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// The type Delegate.
        /// </summary>
        /// <param name="func">
        /// The function.
        /// </param>
        /// <param name="ExMsg">
        /// The exception Message.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public delegate Task DlgDispatch(Func<MediaClient, Task> func, string ExMsg);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the dispatch media.
        /// </summary>
        private DlgDispatch DispatchMedia => new DlgDispatch(this.WcfClient.MediaDispatchAsync);

        /// <summary>
        /// Gets or sets the wcf client.
        /// </summary>
        private DeviceWCFClient WcfClient { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The add audio decoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddAudioDecoderConfiguration(string profileToken, string configurationToken)
        {
            // Each of the add, remove and delete methods below hands the dispatcher its own
            // operation name. The dispatcher reports errors under that name, so keep the name in
            // step with the call it wraps.
            return this.DispatchMedia(dispatcher => dispatcher.AddAudioDecoderConfiguration(profileToken, configurationToken), "AddAudioDecoderConfiguration");
        }

        /// <summary>
        /// The add audio encoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddAudioEncoderConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddAudioEncoderConfiguration(profileToken, configurationToken), "AddAudioEncoderConfiguration");
        }

        /// <summary>
        /// The add audio output configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddAudioOutputConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddAudioOutputConfiguration(profileToken, configurationToken), "AddAudioOutputConfiguration");
        }

        /// <summary>
        /// The add audio source configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddAudioSourceConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddAudioSourceConfiguration(profileToken, configurationToken), "AddAudioSourceConfiguration");
        }

        /// <summary>
        /// The add ptz configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddPTZConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddPTZConfiguration(profileToken, configurationToken), "AddPTZConfiguration");
        }

        /// <summary>
        /// The add video encoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddVideoEncoderConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddVideoEncoderConfiguration(profileToken, configurationToken), "AddVideoEncoderConfiguration");
        }

        /// <summary>
        /// The add video source configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task AddVideoSourceConfiguration(string profileToken, string configurationToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.AddVideoSourceConfiguration(profileToken, configurationToken), "AddVideoSourceConfiguration");
        }

        /// <summary>
        /// The create profile.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.Profile> CreateProfile(string name, string token)
        {
            // Written from inside the dispatched lambda. It stays null if the lambda never gets to
            // finish the assignment.
            JALNOBEX.NVR.Types.Profile retVal = null;
            // The profile the device returns is converted to the common type and tagged as coming
            // from the Onvif provider.
            await this.DispatchMedia(
                async dispatcher => { retVal = (await dispatcher.CreateProfile(name, token)).ToCommonType(ProviderIdentifier.Onvif); },
                "CreateProfile");
            return retVal;
        }

        /// <summary>
        /// The delete profile.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task DeleteProfile(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.DeleteProfile(profileToken), "DeleteProfile");
        }

        /// <summary>
        /// The get audio decoder configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken)
        {
            // Stays null when the device gives back no options, so callers must handle a null
            // result.
            JALNOBEX.NVR.Types.AudioDecoderConfigurationOptions conf = null;
            Onvif.Contract.Types.AudioDecoderConfigurationOptions configurations = null;
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        configurations = await dispatcher.GetAudioDecoderConfigurationOptions(configurationToken, profileToken);
                    },
                "GetAudioDecoderConfigurationOptions");

            if (configurations != null)
            {
                conf = AudioDecoderConfigurationOptionsExtension.ToCommonType(configurations);
            }

            return conf;
        }

        /// <summary>
        /// The get audio decoder configurations.
        /// </summary>
        /// <param name="devToken">
        /// The Device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken, string configurationToken)
        {
            // A null configuration token means "list them all", filtered by device token when one
            // is given. Any other token fetches that single configuration and wraps it in a
            // one-element array.
            if (configurationToken == null)
            {
                GetAudioDecoderConfigurationsResponse configurations = null;

                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            // A null device token sends the parameterless request rather than a
                            // request carrying a null token.
                            configurations = await dispatcher.GetAudioDecoderConfigurations(devToken == null ? new GetAudioDecoderConfigurationsRequest() : new GetAudioDecoderConfigurationsRequest(devToken));
                        },
                    "GetAudioDecoderConfigurations");

                // A missing response gives an empty array, never null.
                if (configurations == null)
                {
                    return new JALNOBEX.NVR.Types.AudioDecoderConfiguration[0];
                }

                return configurations.Configurations.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioDecoderConfigurationExtension.ToCommonType);
            }
            {
                // Single-configuration path: the result is always either an empty array or an
                // array of exactly one.
                AudioDecoderConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetAudioDecoderConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new JALNOBEX.NVR.Types.AudioDecoderConfiguration[0];
                }

                return new JALNOBEX.NVR.Types.AudioDecoderConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get audio encoder configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.Types.Options.AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken)
        {
            Common.Types.Options.AudioEncoderConfigurationOptions conf = null;
            var configurations = default(AudioEncoderConfigurationOptions);
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        configurations = await dispatcher.GetAudioEncoderConfigurationOptions(configurationToken, profileToken);
                    },
                "GetAudioEncoderConfigurationOptions");

            if (configurations != null)
            {
                conf = AudioEncoderConfigurationOptionsExtension.ToCommonType(configurations);
            }

            return conf;
        }

        /// <summary>
        /// The get audio encoder configurations.
        /// </summary>
        /// <param name="devToken">
        /// The device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken, string configurationToken)
        {
            // Same rule as the audio decoder lookup: a null configuration token lists all,
            // anything else fetches that one configuration.
            if (configurationToken == null)
            {
                GetAudioEncoderConfigurationsResponse configurations = null;

                // Results come back through a captured local, so the dispatcher itself only has to
                // return a plain Task.
                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            configurations = await dispatcher.GetAudioEncoderConfigurations(devToken == null ? new GetAudioEncoderConfigurationsRequest() : new GetAudioEncoderConfigurationsRequest(devToken));
                        },
                    "GetAudioEncoderConfigurations");

                if (configurations == null)
                {
                    return new JALNOBEX.NVR.Types.AudioEncoderConfiguration[0];
                }

                return configurations.Configurations.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioEncoderConfigurationExtension.ToCommonType);
            }
            {
                // Single-configuration path. A null reply gives an empty array.
                AudioEncoderConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetAudioEncoderConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new JALNOBEX.NVR.Types.AudioEncoderConfiguration[0];
                }

                return new JALNOBEX.NVR.Types.AudioEncoderConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get audio output configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken)
        {
            // Converted as it comes, without a null check of its own.
            Onvif.Contract.Types.AudioOutputConfigurationOptions audOutOpt = null;
            await this.DispatchMedia(
                async dispatcher => { audOutOpt = await dispatcher.GetAudioOutputConfigurationOptions(configurationToken, profileToken); },
                "GetAudioOutputConfigurationOptions");

            return AudioOutputConfigurationOptionsExtension.ToCommonType(audOutOpt);
        }

        /// <summary>
        /// The get audio output configurations.
        /// </summary>
        /// <param name="devToken">
        /// The device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken, string configurationToken)
        {
            // A null configuration token lists every audio output configuration. Otherwise only
            // the named one is fetched.
            if (configurationToken == null)
            {
                GetAudioOutputConfigurationsResponse configurations = null;

                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            configurations = await dispatcher.GetAudioOutputConfigurations(devToken == null ? new GetAudioOutputConfigurationsRequest() : new GetAudioOutputConfigurationsRequest(devToken));
                        },
                    "GetAudioOutputConfigurations");

                if (configurations == null)
                {
                    return new JALNOBEX.NVR.Types.AudioOutputConfiguration[0];
                }

                return configurations.Configurations.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioOutputConfigurationExtension.ToCommonType);
            }
            {
                AudioOutputConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetAudioOutputConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new JALNOBEX.NVR.Types.AudioOutputConfiguration[0];
                }

                return new JALNOBEX.NVR.Types.AudioOutputConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get audio source configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken)
        {
            // Null is returned when the device sends no options.
            JALNOBEX.NVR.Types.AudioSourceConfigurationOptions conf = null;
            Onvif.Contract.Types.AudioSourceConfigurationOptions audSrcConfOpt = null;
            await this.DispatchMedia(
                async dispatcher => { audSrcConfOpt = await dispatcher.GetAudioSourceConfigurationOptions(configurationToken, profileToken); },
                "GetAudioSourceConfigurationOptions");

            if (audSrcConfOpt != null)
            {
                conf = AudioSourceConfigurationOptionsExtension.ToCommonType(audSrcConfOpt);
            }

            return conf;
        }

        /// <summary>
        /// The get audio source configurations.
        /// </summary>
        /// <param name="devToken">
        /// The device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken, string configurationToken)
        {
            // A null configuration token lists every audio source configuration. Otherwise only
            // the named one is fetched.
            if (configurationToken == null)
            {
                GetAudioSourceConfigurationsResponse configurations = null;

                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            configurations = await dispatcher.GetAudioSourceConfigurations(devToken == null ? new GetAudioSourceConfigurationsRequest() : new GetAudioSourceConfigurationsRequest(devToken));
                        },
                    "GetAudioSourceConfigurations");

                if (configurations == null)
                {
                    return new JALNOBEX.NVR.Types.AudioSourceConfiguration[0];
                }

                return configurations.Configurations.ParallelConvert(AudioSourceConfigurationExtension.ToCommonType);
            }
            {
                AudioSourceConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetAudioSourceConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new JALNOBEX.NVR.Types.AudioSourceConfiguration[0];
                }

                return new JALNOBEX.NVR.Types.AudioSourceConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get audio outputs.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioOutput[]> GetAudioOutputs()
        {
            // The "1" request and response types are the generated wrappers for this operation.
            GetAudioOutputsResponse1 outs = null;
            await this.DispatchMedia(
                async dispatcher => { outs = await dispatcher.GetAudioOutputs(new GetAudioOutputsRequest1()); },
                "GetAudioOutputs");

            // Sanity check
            if (outs == null)
            {
                // A null reply gives an empty array rather than null.
                return new JALNOBEX.NVR.Types.AudioOutput[0];
            }

            // Parallel convert the result.
            return outs.AudioOutputs.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioOutputExtension.ToCommonType);
        }

        /// <summary>
        /// The get audio sources.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioSource[]> GetAudioSources()
        {
            // Unlike the other list methods, this one has no null check on the reply before
            // conversion.
            GetAudioSourcesResponse1 sources = null;
            await this.DispatchMedia(
                async dispatcher => { sources = await dispatcher.GetAudioSources(new GetAudioSourcesRequest1()); },
                "GetAudioSources");

            // Parallel convert the result.
            return sources.AudioSources.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioSourceExtension.ToCommonType);
        }

        /// <summary>
        /// The get compatible audio encoder configurations.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken)
        {
            // Both a null reply and a reply with no configuration list give an empty array.
            GetCompatibleAudioEncoderConfigurationsResponse res = null;
            await this.DispatchMedia(
                async dispatcher => { res = await dispatcher.GetCompatibleAudioEncoderConfigurations(new GetCompatibleAudioEncoderConfigurationsRequest(profileToken)); },
                "GetCompatibleAudioEncoderConfigurations");

            // Sanity Check
            if (res == null || res.Configurations == null)
            {
                return new JALNOBEX.NVR.Types.AudioEncoderConfiguration[0];
            }

            // Parallel convert the result.
            return res.Configurations.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.AudioEncoderConfigurationExtension.ToCommonType);
        }

        /// <summary>
        /// The get compatible audio source configurations.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken)
        {
            // Both a null reply and a null list give an empty array.
            GetCompatibleAudioSourceConfigurationsResponse res = null;
            await this.DispatchMedia(
                async dispatcher => { res = await dispatcher.GetCompatibleAudioSourceConfigurations(new GetCompatibleAudioSourceConfigurationsRequest(profileToken)); },
                "GetCompatibleAudioSourceConfigurations");

            // Sanity Check
            if (res == null || res.Configurations == null)
            {
                return new JALNOBEX.NVR.Types.AudioSourceConfiguration[0];
            }

            // Parallel convert the result.
            return res.Configurations.ParallelConvert(AudioSourceConfigurationExtension.ToCommonType);
        }

        /// <summary>
        /// The get compatible video encoder configurations.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken)
        {
            // Both a null reply and a null list give an empty array.
            GetCompatibleVideoEncoderConfigurationsResponse res = null;
            await this.DispatchMedia(
                async dispatcher => { res = await dispatcher.GetCompatibleVideoEncoderConfigurations(new GetCompatibleVideoEncoderConfigurationsRequest(profileToken)); },
                "GetCompatibleVideoEncoderConfigurations");

            // Sanity Check
            if (res == null || res.Configurations == null)
            {
                return new JALNOBEX.NVR.Types.VideoEncoderConfiguration[0];
            }

            // Parallel convert the result.
            return res.Configurations.ParallelConvert(VideoEncoderConfigurationExtension.ToCommonType);
        }

        /// <summary>
        /// The get compatible video source configurations.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.Types.VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken)
        {
            // Both a null reply and a null list give an empty array.
            GetCompatibleVideoSourceConfigurationsResponse res = null;
            await this.DispatchMedia(
                async dispatcher => { res = await dispatcher.GetCompatibleVideoSourceConfigurations(new GetCompatibleVideoSourceConfigurationsRequest(profileToken)); },
                "GetCompatibleVideoSourceConfigurations");

            // Sanity Check
            if (res == null || res.Configurations == null)
            {
                return new Common.Types.VideoSourceConfiguration[0];
            }

            // Parallel convert the result.
            return res.Configurations.ParallelConvert(VideoSourceConfigurationExtension.ToCommonType);
        }

        /// <summary>
        /// The get guaranteed number of video encoder instances.
        /// </summary>
        /// <param name="sourceConfigToken">
        /// The source config token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string sourceConfigToken)
        {
            // The token here names a video source configuration, not a profile.
            GetGuaranteedNumberOfVideoEncoderInstancesResponse res = null;
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        res = await dispatcher.GetGuaranteedNumberOfVideoEncoderInstances(new GetGuaranteedNumberOfVideoEncoderInstancesRequest { ConfigurationToken = sourceConfigToken });
                    },
                "GetGuaranteedNumberOfVideoEncoderInstances");

            // Null here means the device sent nothing. It is not a capability count of zero.
            if (res == null)
            {
                return null;
            }

            // The per-codec limits and the total are copied one to one from the device reply.
            return new VideoSourceCapabilities
                       {
                           MaxH264Streams = res.H264,
                           MaxJPEGStreams = res.JPEG,
                           MaxMPEG4Streams = res.MPEG4,
                           TotalNumberOfStreams = res.TotalNumber
                       };
        }

        /// <summary>
        /// The get media capabilities.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<MediaCapabilities> GetMediaCapabilities()
        {
            // The media capabilities are read from the service capabilities operation, which is
            // the operation name given to the dispatcher.
            JALNOBEX.Onvif.Contract.Media.Capabilities serviceCapRes = null;
            await this.DispatchMedia(
                async dispatcher => { serviceCapRes = await dispatcher.GetServiceCapabilities(); },
                "GetServiceCapabilities");

            if (serviceCapRes == null)
            {
                return null;
            }

            // Anything the device leaves out reads as "not supported". A missing profile count
            // becomes null, and each missing flag or missing block becomes false.
            return new MediaCapabilities
                       {
                           MaximumNumberOfProfiles =
                               serviceCapRes.ProfileCapabilities?.MaximumNumberOfProfilesSpecified == true
                                   ? serviceCapRes.ProfileCapabilities.MaximumNumberOfProfiles
                                   : (int?)null,
                           Rotation = serviceCapRes.RotationSpecified && serviceCapRes.Rotation,
                           RTP_RTSP_TCP = serviceCapRes.StreamingCapabilities?.RTP_RTSP_TCP == true,
                           RTP_TCP = serviceCapRes.StreamingCapabilities?.RTP_TCP == true,
                           RTPMulticast = serviceCapRes.StreamingCapabilities?.RTPMulticast == true
                       };
        }

        /// <summary>
        /// The get profile.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.Profile> GetProfile(string profileToken)
        {
            // The profile is fetched first. Its stream addresses are then read with three more
            // calls, one per transport.
            Onvif.Contract.Types.Profile mediaProfile = null;
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        mediaProfile = await dispatcher.GetProfile(profileToken);
                    },
                "GetProfile");
            // Stream addresses are attached only when conversion yields a profile.
            JALNOBEX.NVR.Types.Profile profile = mediaProfile.ToCommonType(ProviderIdentifier.Onvif);
            if (profile != null)
            {
                profile.Uris = await this.GetStreamUri(mediaProfile.token);
            }

            return profile;
        }

        /// <summary>
        /// The get profiles.
        /// </summary>
        /// <param name="devToken">
        /// The dev token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.Profile[]> GetProfiles(string devToken)
        {
            // The device token is passed straight into the request, with no null branch as in the
            // configuration lookups.
            GetProfilesResponse res = null;
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        res = await dispatcher.GetProfiles(new GetProfilesRequest(devToken));
                    },
                "GetProfiles");

            // A null reply, a missing or an empty profile list all give an empty array.
            if (res?.Profiles == null || !res.Profiles.Any())
            {
                return new JALNOBEX.NVR.Types.Profile[0];
            }

            // Profiles without a token cannot be addressed by any later call, so they are dropped.
            // One warning per call notes that some were skipped.
            Onvif.Contract.Types.Profile[] profs = res.Profiles.Where(p => !string.IsNullOrEmpty(p.token)).ToArray();
            if (profs.Length != res.Profiles.Length)
            {
                this.log.Write(LogLevel.Warn, "MediaClient - GetProfiles, Contains profile with empty token, the profile will be ignore. host:{0}", this.WcfClient.EndPoint);
            }

            // The profiles are converted first. Their stream addresses are then filled in one
            // profile at a time.
            JALNOBEX.NVR.Types.Profile[] retVal = profs.ParallelConvert(prof => prof.ToCommonType(ProviderIdentifier.Onvif));

            // The profiles are awaited in turn, and each one costs three stream address calls.
            foreach (JALNOBEX.NVR.Types.Profile profile in retVal)
            {
                // Get the stream URI
                try
                {
                    // A failure here leaves that profile's Uris unset. It does not fail the whole
                    // list.
                    profile.Uris = await this.GetStreamUri(profile.Token);
                }
                catch (Exception ex)
                {
                    // Ignored in case it will throw an exception that happen in the second time. this require some more in depth check on why.
                }
            }

            return retVal;
        }

        /// <summary>
        /// The get snapshot uri.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.MediaUri> GetSnapshotUri(string profileToken)
        {
            // A null reply gives a null result rather than an empty address.
            JALNOBEX.Onvif.Contract.Types.MediaUri configuration = null;
            await this.DispatchMedia(
                async dispatcher => { configuration = await dispatcher.GetSnapshotUri(profileToken); },
                "GetSnapshotUri");
            if (configuration == null)
            {
                return null;
            }

            // The timeout and the two validity flags are copied as given. Only the address is
            // rewritten.
            return new JALNOBEX.NVR.Types.MediaUri
                       {
                           Timeout = configuration.Timeout,
                           InvalidAfterConnect = configuration.InvalidAfterConnect,
                           InvalidAfterReboot = configuration.InvalidAfterReboot,
                           URI = IPAddressExtension.RemoveUrlIpv6ScopeId(configuration.Uri)
                       };
        }

        /// <summary>
        /// The get stream uri.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.StreamingUris> GetStreamUri(string profileToken)
        {
            // http://www.onvif.org/onvif/ver10/streaming/rtsp-streams.html
            string udpUri = await this.GetStreamUri(profileToken, CommunicationProtocol.UDP);
            // Fetched in the order UDP, TCP, HTTP. A null or empty result for a transport leaves
            // that address null. A non-empty string that is not a valid URI makes the Uri
            // constructor throw.
            string tcpUri = await this.GetStreamUri(profileToken, CommunicationProtocol.TCP);
            // The RTSP address is the one requested with the RTSP transport, which the TCP case
            // selects.
            var uri = new Common.StreamingUris
                          {
                              udpUri = string.IsNullOrEmpty(udpUri) ? null : new Uri(udpUri),
                              rtspUri = string.IsNullOrEmpty(tcpUri) ? null : new Uri(tcpUri)
                          };

            // The HTTP lookup runs last. An empty result returns early with only the UDP and RTSP
            // addresses set.
            string httpUri = await this.GetStreamUri(profileToken, CommunicationProtocol.HTTP);
            if (string.IsNullOrEmpty(httpUri))
            {
                return uri;
            }

            // One HTTP lookup fills either the https or the http slot, never both, depending on
            // the scheme of the reported address.
            if (httpUri.IsHttps())
            {
                uri.httpsUri = string.IsNullOrEmpty(httpUri) ? null : new Uri(httpUri);
            }
            else
            {
                uri.httpUri = string.IsNullOrEmpty(httpUri) ? null : new Uri(httpUri);
            }

            return uri;
        }

        /// <summary>
        /// The get stream uri.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <param name="protocol">the communication protocol</param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<string> GetStreamUri(string profileToken, CommunicationProtocol protocol)
        {
            // Every request asks for RTP unicast with no tunnel. Only the transport protocol
            // changes with the argument.
            var streamSetup = new StreamSetup();
            streamSetup.Stream = StreamType.RTPUnicast;
            streamSetup.Transport = new Transport();
            streamSetup.Transport.Tunnel = null;

            JALNOBEX.Onvif.Contract.Types.MediaUri mediaUri = null;
            // A protocol value with no case here leaves Transport.Protocol at its default value.
            switch (protocol)
            {
                case CommunicationProtocol.TCP:
                    streamSetup.Transport.Protocol = TransportProtocol.RTSP;
                    break;
                case CommunicationProtocol.HTTP:
                    streamSetup.Transport.Protocol = TransportProtocol.HTTP;
                    break;
                case CommunicationProtocol.UDP:
                    streamSetup.Transport.Protocol = TransportProtocol.UDP;
                    break;
            }

            // Failures are caught and logged here, so callers see a string and never an exception.
            try
            {
                await this.DispatchMedia(
                    async dispatcher => { mediaUri = await dispatcher.GetStreamUri(streamSetup, profileToken); },
                    "GetStreamUri");
                // Two different results: empty when the device replied with nothing, null when the
                // call threw. The caller above treats both as "no address".
                if (mediaUri == null)
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack, together with the endpoint of the
                // device.
                this.log.Warn($"MediaClient - GetStreamUri, Error host:{this.WcfClient.EndPoint} ex:{ex.Message}");
                return null;
            }

            // The same scope id removal as for snapshot addresses, applied to the address the
            // device returned.
            return mediaUri.Uri.RemoveUrlIpv6ScopeId();
        }

        /// <summary>
        /// The get video encoder configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.Types.Options.VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken)
        {
            JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions vidEncConfOpt = null;
            await this.DispatchMedia(
                async dispatcher => { vidEncConfOpt = await dispatcher.GetVideoEncoderConfigurationOptions(configurationToken, profileToken); },
                "GetVideoEncoderConfigurationOptions");

            // Null is passed through instead of being converted.
            return vidEncConfOpt == null ? null : VideoEncoderConfigurationOptionsExtension.ToCommonType(vidEncConfOpt);
        }

        /// <summary>
        /// The get video encoder configurations.
        /// </summary>
        /// <param name="devToken">
        /// The device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken, string configurationToken)
        {
            // A null configuration token lists every video encoder configuration, filtered by
            // device token when one is given. Otherwise only the named one is fetched.
            if (configurationToken == null)
            {
                GetVideoEncoderConfigurationsResponse configurations = null;

                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            configurations = await dispatcher.GetVideoEncoderConfigurations(devToken == null ? new GetVideoEncoderConfigurationsRequest() : new GetVideoEncoderConfigurationsRequest(devToken));
                        },
                    "GetVideoEncoderConfigurations");

                if (configurations == null)
                {
                    return new JALNOBEX.NVR.Types.VideoEncoderConfiguration[0];
                }

                // The Onvif encoder configurations are turned into the common type through the
                // extension alias imported above.
                return configurations.Configurations.ParallelConvert(VideoEncoderConfigurationExtension.ToCommonType);
            }
            {
                // Single-configuration path. The result is either an empty array or an array of
                // one.
                VideoEncoderConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetVideoEncoderConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new JALNOBEX.NVR.Types.VideoEncoderConfiguration[0];
                }

                return new JALNOBEX.NVR.Types.VideoEncoderConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get video source configuration options.
        /// </summary>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.Types.VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken)
        {
            // Null is returned when the device sends no options.
            Common.Types.VideoSourceConfigurationOptions conf = null;
            JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions vidSrcConfOpt = null;
            await this.DispatchMedia(
                async dispatcher => { vidSrcConfOpt = await dispatcher.GetVideoSourceConfigurationOptions(configurationToken, profileToken); },
                "GetVideoSourceConfigurationOptions");

            if (vidSrcConfOpt != null)
            {
                conf = VideoSourceConfigurationOptionsExtension.ToCommonType(vidSrcConfOpt);
            }

            return conf;
        }

        /// <summary>
        /// The get video source configurations.
        /// </summary>
        /// <param name="devToken">
        /// The device token.
        /// </param>
        /// <param name="configurationToken">
        /// The configuration token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<Common.Types.VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken, string configurationToken)
        {
            // A null configuration token lists every video source configuration. Otherwise only
            // the named one is fetched.
            if (configurationToken == null)
            {
                GetVideoSourceConfigurationsResponse configurations = null;

                await this.DispatchMedia(
                    async dispatcher =>
                        {
                            configurations = await dispatcher.GetVideoSourceConfigurations(devToken == null ? new GetVideoSourceConfigurationsRequest() : new GetVideoSourceConfigurationsRequest(devToken));
                        },
                    "GetVideoSourceConfigurations");

                if (configurations == null)
                {
                    return new Common.Types.VideoSourceConfiguration[0];
                }

                return configurations.Configurations.ParallelConvert(VideoSourceConfigurationExtension.ToCommonType);
            }
            {
                // Single-configuration path. The result is either an empty array or an array of
                // one.
                VideoSourceConfiguration configuration = null;
                await this.DispatchMedia(
                    async dispatcher => { configuration = await dispatcher.GetVideoSourceConfiguration(configurationToken); },
                    "GetVideoSourceConfigurations");

                if (configuration == null)
                {
                    return new Common.Types.VideoSourceConfiguration[0];
                }

                return new Common.Types.VideoSourceConfiguration[] { configuration.ToCommonType() };
            }
        }

        /// <summary>
        /// The get video sources.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<JALNOBEX.NVR.Types.VideoSource[]> GetVideoSources()
        {
            // The "1" request and response types are the generated wrappers for this operation.
            GetVideoSourcesResponse1 sources = null;
            await this.DispatchMedia(
                async dispatcher => { sources = await dispatcher.GetVideoSources(new GetVideoSourcesRequest1()); },
                "GetVideoSources");

            // Sanity Check
            if (sources == null)
            {
                // A null reply gives an empty array rather than null.
                return new JALNOBEX.NVR.Types.VideoSource[0];
            }

            // Parallel convert the result.
            return sources.VideoSources.ParallelConvert(JALNOBEX.NVR.Types.Extensions.Onvif.VideoSourceExtension.ToCommonType);
        }

        /// <summary>
        /// The remove audio decoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveAudioDecoderConfiguration(string profileToken)
        {
            // Removal is by profile token alone, since a profile holds at most one configuration
            // of each kind.
            return this.DispatchMedia(dispatcher => dispatcher.RemoveAudioDecoderConfiguration(profileToken), "RemoveAudioDecoderConfiguration");
        }

        /// <summary>
        /// The remove audio encoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveAudioEncoderConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemoveAudioEncoderConfiguration(profileToken), "RemoveAudioEncoderConfiguration");
        }

        /// <summary>
        /// The remove audio output configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveAudioOutputConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemoveAudioOutputConfiguration(profileToken), "RemoveAudioOutputConfiguration");
        }

        /// <summary>
        /// The remove audio source configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveAudioSourceConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemoveAudioSourceConfiguration(profileToken), "RemoveAudioSourceConfiguration");
        }

        /// <summary>
        /// The remove ptz configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemovePTZConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemovePTZConfiguration(profileToken), "RemovePTZConfiguration");
        }

        /// <summary>
        /// The remove video encoder configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveVideoEncoderConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemoveVideoEncoderConfiguration(profileToken), "RemoveVideoEncoderConfiguration");
        }

        /// <summary>
        /// The remove video source configuration.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task RemoveVideoSourceConfiguration(string profileToken)
        {
            return this.DispatchMedia(dispatcher => dispatcher.RemoveVideoSourceConfiguration(profileToken), "RemoveVideoSourceConfiguration");
        }

        /// <summary>
        /// The set audio decoder configuration.
        /// </summary>
        /// <param name="adConf">
        /// The <see cref="JALNOBEX.NVR.Types.AudioDecoderConfiguration"/>.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task SetAudioDecoderConfiguration(JALNOBEX.NVR.Types.AudioDecoderConfiguration adConf)
        {
            // Read, merge and write all run inside one dispatch, so any failure is reported under
            // the set operation's name.
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        // The device's current copy is read first. Name and UseCount are then
                        // taken from it, so the caller's values for those fields never reach the
                        // device.
                        AudioDecoderConfiguration conf = adConf.ToOnvif();
                        AudioDecoderConfiguration tmpConf = await dispatcher.GetAudioDecoderConfiguration(conf.token);
                        conf.Name = tmpConf.Name;
                        conf.UseCount = tmpConf.UseCount;
                        // The second argument is ForcePersistence. It asks the device to keep the
                        // change across reboots.
                        await dispatcher.SetAudioDecoderConfiguration(conf, true);
                    },
                "SetAudioDecoderConfiguration");
        }

        /// <summary>
        /// The set audio encoder configuration.
        /// </summary>
        /// <param name="aeConf">
        /// The ae conf.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task SetAudioEncoderConfiguration(JALNOBEX.NVR.Types.AudioEncoderConfiguration aeConf)
        {
            // Read, merge and write all run inside one dispatch.
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        // The false flag is passed to the conversion as given.
                        AudioEncoderConfiguration conf = aeConf.ToOnvif(false);
                        // SessionTimeout, Multicast and UseCount are kept from the device's own
                        // copy. Changing them through this method has no effect.
                        AudioEncoderConfiguration tmpConf = await dispatcher.GetAudioEncoderConfiguration(conf.token);
                        conf.SessionTimeout = tmpConf.SessionTimeout;
                        conf.Multicast = tmpConf.Multicast;

                        conf.UseCount = tmpConf.UseCount;
                        await dispatcher.SetAudioEncoderConfiguration(conf, true);
                    },
                "SetAudioEncoderConfiguration");
        }

        /// <summary>
        /// The set audio output configuration.
        /// </summary>
        /// <param name="aoConf">
        /// The ao conf.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task SetAudioOutputConfiguration(JALNOBEX.NVR.Types.AudioOutputConfiguration aoConf)
        {
            // Read, merge and write all run inside one dispatch.
            await this.DispatchMedia(
                async dispatcher =>
                    {
                        AudioOutputConfiguration conf = aoConf.ToOnvif();
                        // Name, UseCount and SendPrimacy are kept from the device. Only the
                        // remaining fields come from the caller.
                        AudioOutputConfiguration tmpConf = await dispatcher.GetAudioOutputConfiguration(conf.token);
                        conf.Name = tmpConf.Name;
                        conf.UseCount = tmpConf.UseCount;
                        conf.SendPrimacy = tmpConf.SendPrimacy;
                        await dispatcher.SetAudioOutputConfiguration(conf, true);
                    },
                "SetAudioOutputConfiguration");
        }

        /// <summary>
        /// The set audio source configuration.
        /// </summary>
        /// <param name="asConf">
        /// The as conf.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task SetAudioSourceConfiguration(JALNOBEX.NVR.Types.AudioSourceConfiguration asConf)
        {
            // Converted before dispatch, with no read back from the device. Every field is sent as
            // the caller gave it, and a conversion error throws before the dispatcher is reached.
            AudioSourceConfiguration conf = asConf.ToOnvif(false);
            return this.DispatchMedia(dispatcher => dispatcher.SetAudioSourceConfiguration(conf, true), "SetAudioSourceConfiguration");
        }

        /// <summary>
        /// The set synchronization point.
        /// </summary>
        /// <param name="profileToken">
        /// The profile token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task SetSynchronizationPoint(string profileToken)
        {
            // The profile token is passed through to the device unchanged.
            return this.DispatchMedia(dispatcher => dispatcher.SetSynchronizationPoint(profileToken), "SetSynchronizationPoint");
        }

        /// <summary>
        /// The set video encoder configuration.
        /// </summary>
        /// <param name="veConf">
        /// The ve conf.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task SetVideoEncoderConfiguration(JALNOBEX.NVR.Types.VideoEncoderConfiguration veConf)
        {
            // The task from the dispatcher is returned without awaiting it here, so failures
            // surface to whoever awaits the result.
            return this.DispatchMedia(
                async dispatcher =>
                    {
                        // SessionTimeout, RateControl.EncodingInterval and Multicast are kept from
                        // the device's copy. This needs RateControl to be present on both the
                        // converted and the fetched configuration.
                        VideoEncoderConfiguration conf = veConf.ToOnvif(false);
                        VideoEncoderConfiguration tmpConf = await dispatcher.GetVideoEncoderConfiguration(conf.token);
                        conf.SessionTimeout = tmpConf.SessionTimeout;
                        conf.RateControl.EncodingInterval = tmpConf.RateControl.EncodingInterval;
                        conf.Multicast = tmpConf.Multicast;
                        // ForcePersistence is always set to true.
                        await dispatcher.SetVideoEncoderConfiguration(conf, true);
                    },
                "SetVideoEncoderConfiguration");
        }

        /// <summary>
        /// The set video source configuration.
        /// </summary>
        /// <param name="vsConf">
        /// The <see cref="Common.Types.VideoSourceConfiguration"/>.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task SetVideoSourceConfiguration(Common.Types.VideoSourceConfiguration vsConf)
        {
            // Converted before dispatch, and sent without merging anything from the device.
            VideoSourceConfiguration conf = vsConf.ToOnvif(false);
            return this.DispatchMedia(dispatcher => dispatcher.SetVideoSourceConfiguration(conf, true), "SetVideoSourceConfiguration");
        }

        #endregion
    }

    #endregion
}
