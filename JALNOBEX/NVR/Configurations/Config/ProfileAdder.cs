/*
 * Picks or builds the media profiles a networked video device streams from: a high and a low video
 * profile per video source, plus one audio profile per audio source. Start stores the device's
 * configuration arrays, wraps the device's existing profiles, then runs each source through a
 * fallback chain: reuse a profile already named for its role, create a new one, re-point a free
 * one, or adopt one unchanged. A multi-head branch shares one high and one low encoder across all
 * sources when the device lacks enough H264-capable encoders. Each chosen profile is renamed,
 * flagged, stamped with a new stream id and added to a separate selected list, while encoder and
 * source settings are pushed to the device along the way. The wrapper list, the per-source
 * configuration cache and the encoder array are shared state that nearly every method reads or
 * changes, so Start must run before the query methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.NVR.Configurations.Config
{
    /// <summary>
    /// Four members are virtual (GetMultiHeadEncoder, GetProfileName,
    /// SetIQeyeProfileEncoderAndSourceConfiguration, SetProfileEncoderConfig), so a subclass can
    /// change the encoder chosen per role, the profile name, or how an encoder gets attached, while
    /// the selection chains stay here.
    /// </summary>
    public class ProfileAdder
    {
        /// <summary>
        /// Holds every known profile: the device's own profiles from InitProfiles and the ones
        /// created here. A created profile whose setup throws is removed again. The Used and Valid
        /// flags on each wrapper drive most of the filters below, and EditExsitingProfile sets
        /// Valid to false on a profile that failed to edit.
        /// </summary>
        private readonly List<ProfileWrraper> profiles = new List<ProfileWrraper>();
        /// <summary>
        /// Caches the source configuration chosen for each source token. The Video2 profile then
        /// gets the same configuration the Video1 profile got for that source. A null result is
        /// cached as well, so a source without a configuration is not searched again.
        /// </summary>
        private readonly ConcurrentDictionary<string, VideoSourceConfiguration> videoSourceConfigsDic = new ConcurrentDictionary<string, VideoSourceConfiguration>();
        /// <summary>
        /// Profiles chosen for the caller, one entry per profile token even when a profile is
        /// chosen for several roles; GetCreatedProfiles returns this list.
        /// </summary>
        private readonly List<Profile> selectedProfiles = new List<Profile>();

        /// <summary>
        /// Set only by SelectHighLowEncoders for the multi-head branch. Null means no usable second
        /// encoder, and StartMultiHead then builds only Video1 profiles.
        /// </summary>
        private VideoEncoderConfiguration lowVideoEncoder;
        private VideoEncoderConfiguration highVideoEncoder;
        protected readonly DeviceHandler deviceHandler;
        /// <summary>
        /// When true, video profiles go through the fixed-token path in CreateIQeyeProfile first,
        /// but only if the firmware check in IsIQeyeProfile also passes.
        /// </summary>
        private bool isIQeyeDevice;
        protected readonly ILogger log;

        protected VideoEncoderConfiguration videoEncoder;
        /// <summary>
        /// Start copies these arrays and the options map from its arguments before any selection
        /// runs, because the helpers below read them instead of taking parameters.
        /// </summary>
        protected VideoSourceConfiguration[] videoSourceConfigurations;
        protected AudioSourceConfiguration[] audioSourceConfiguration;
        /// <summary>
        /// UpdateVideoEncoderConfig replaces entries in this array with the configuration re-read
        /// from the device, so later scoring and fallback lookups see the values actually applied.
        /// </summary>
        protected VideoEncoderConfiguration[] videoEncoderConfigurations;
        protected AudioEncoderConfiguration[] audioEncoderConfigurations;
        protected PTZConfiguration[] ptzConfiguration;
        /// <summary>
        /// Keyed by encoder configuration token; scoring, the multi-head test and the encoder
        /// update all look options up here by token.
        /// </summary>
        protected Dictionary<string, VideoEncoderConfigurationOptions> videoEncoderOptions;

        public ProfileAdder(DeviceHandler deviceHandler, bool isIQeyeDevice)
        {
            // The log is resolved once under a fixed category, and every message below includes
            // the device endpoint from deviceHandler.
            this.log = TenantLocator.ResolveLog("NVR.Config.Profile");
            this.deviceHandler = deviceHandler;
            this.isIQeyeDevice = isIQeyeDevice;
        }

        /// <summary>
        /// Returns true when the device has too few H264-capable encoders to give every source both
        /// a high and a low encoder. Example: 4 sources, 3 encoders already on H264 and 2 JPEG
        /// encoders, one of which lists an H264 option, gives a count of 4; 4 * 2 = 8 &gt; 4, so
        /// the multi-head branch is taken.
        /// </summary>
        public static bool IsMutiHeadCase(VideoSource[] videoSources, VideoEncoderConfiguration[] videoEncoders, Dictionary<string, VideoEncoderConfigurationOptions> videoEncoderOptions, Guid providerId)
        {
            // This provider is checked before the null test, so for it null arrays return false
            // instead of throwing.
            if (providerId == ProviderIdentifier.ValnebexNet)
                return false;

            if (videoSources == null || videoEncoders == null)
                throw new ArgumentNullException("MultiHeadProfileAdder - IsMutiHeadCase, Error videoSources == null || videoEncoders == null");

            // A single source never takes the multi-head branch, whatever the encoder count.
            if (videoSources.Length == 1)
                return false;

            // Counts encoders currently set to H264, then adds non-H264 encoders whose options
            // entry offers H264. An encoder with no options entry is counted only if it is already
            // on H264.
            int countH264OrH265 = videoEncoders.Count(x => x.VideoEncoding == VideoEncodingType.H264);
            foreach (var encoder in videoEncoders.Where(x => x.VideoEncoding != VideoEncodingType.H264))
            {
                if (videoEncoderOptions.TryGetValue(encoder.Token, out var option))
                {
                    if (option.Options.FirstOrDefault(i => i.Encoding == VideoEncodingType.H264) != null)
                        countH264OrH265++;
                }
            }

            // Each source needs two encoders, high and low, hence the factor of two.
            return videoSources.Length * 2 > countH264OrH265;
        }

        /// <summary>
        /// Chooses the best-scoring encoder as the shared high encoder and the best remaining one
        /// for the low role, then pushes settings to both. The high encoder is updated first
        /// because its resulting resolution is passed to the low encoder's update as a ceiling.
        /// </summary>
        private async Task SelectHighLowEncoders()
        {
            highVideoEncoder = GetVideoEncoderConfigByType(videoEncoderConfigurations, ASEncodingType.JALNOBEX_Video1);
            // The filter drops the high encoder's token. With no other encoder left there is no
            // low encoder.
            var lowCandidates = videoEncoderConfigurations.Where(e => highVideoEncoder != null && e.Token != highVideoEncoder.Token);
            lowVideoEncoder = lowCandidates.Any() ? GetVideoEncoderConfigByType(lowCandidates, ASEncodingType.JALNOBEX_Video2) : null;

            // A null low encoder, or one with the same token as the high encoder, is dropped. From
            // then on only Video1 profiles are built per source.
            if (lowVideoEncoder == null || lowVideoEncoder.Token == highVideoEncoder.Token)
            {
                log.Warn($"MultiHeadProfileAdder - SelectHighLowEncoders, Error low encoder and high encoder are the same, low encoder will be ignored, encoders count:{videoEncoderConfigurations.Length}");
                lowVideoEncoder = null;
            }

            // The returned configuration replaces the field because UpdateVideoEncoderConfig hands
            // back the device's re-read copy when the read succeeds.
            highVideoEncoder = await UpdateVideoEncoderConfig(ASEncodingType.JALNOBEX_Video1, highVideoEncoder);
            if (lowVideoEncoder != null)
                lowVideoEncoder = await UpdateVideoEncoderConfig(ASEncodingType.JALNOBEX_Video2, lowVideoEncoder, highVideoEncoder.VideoResolution);
        }

        /// <summary>
        /// Both encoders are chosen once, then every source gets a Video1 profile and, if a low
        /// encoder exists, a Video2 profile. All sources therefore share the same two encoder
        /// configurations. A failure for one source or role is only logged, and the loop moves on.
        /// </summary>
        private async Task StartMultiHead(VideoSource[] videoSources)
        {
            await SelectHighLowEncoders();

            foreach (var source in videoSources)
            {
                if (!await CreateMultiHeadProfile(source, ASEncodingType.JALNOBEX_Video1))
                    log.Warn($"MultiHeadProfileAdder - Start, Error cannot create, find or modify profile for source token:{source.Token} source type:{ASEncodingType.JALNOBEX_Video1} host:{deviceHandler.ConnectionData.EndPoint}");

                if (lowVideoEncoder != null)
                {
                    if (!await CreateMultiHeadProfile(source, ASEncodingType.JALNOBEX_Video2))
                        log.Warn($"MultiHeadProfileAdder - Start, Error cannot create, find or modify profile for source token:{source.Token} source type:{ASEncodingType.JALNOBEX_Video2} host:{deviceHandler.ConnectionData.EndPoint}");
                }
            }
        }

        /// <summary>
        /// Tries four strategies in order and stops at the first that yields a profile. (1) A
        /// profile already named for this role that has stream URIs and the same source and
        /// encoder. (2) Any free, valid profile with the same encoder and source. (3) A newly
        /// created device profile. (4) Any free, valid profile re-pointed to this source and
        /// encoder. The winner is recorded through AddSelectedProfile; false means all four failed.
        /// </summary>
        protected async Task<bool> CreateMultiHeadProfile(VideoSource source, ASEncodingType encodingType)
        {
            VideoEncoderConfiguration encoder = GetMultiHeadEncoder(encodingType);

            ProfileWrraper selectedProfW = FindASProfile(source.Token, encodingType, encoder);
            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, SourceType.VideoSource);
                return true;
            }

            selectedProfW = await TrySelectExsitingProfile(source, encoder);
            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, SourceType.VideoSource);
                return true;
            }

            selectedProfW = await CreatNewASMultiHeadProfile(source.Token, encodingType, encoder);
            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, SourceType.VideoSource);
                return true;
            }

            selectedProfW = await EditExsitingProfile(source.Token, encodingType, encoder);
            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, SourceType.VideoSource);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Video2, and any other value, maps to the low encoder, which can be null when
        /// SelectHighLowEncoders dropped it.
        /// </summary>
        protected virtual VideoEncoderConfiguration GetMultiHeadEncoder(ASEncodingType encodingType)
        {
            switch (encodingType)
            {
                case ASEncodingType.JALNOBEX_Video1:
                    return highVideoEncoder;

                case ASEncodingType.JALNOBEX_Video2:
                default:
                    return lowVideoEncoder;
            }
        }

        /// <summary>
        /// Walks the free, valid profiles and returns the first that UpdateVideoProfile finishes
        /// without throwing. A null result (no source configuration for the token) is returned at
        /// once and ends the loop. A profile that throws is marked invalid, so later searches in
        /// this run skip it.
        /// </summary>
        private async Task<ProfileWrraper> EditExsitingProfile(string sourceToken, ASEncodingType encodingType, VideoEncoderConfiguration encoder)
        {
            var profs = profiles.Where(p => !p.Used && p.Valid);

            foreach (var selectedProfW in profs)
            {
                try
                {
                    return await UpdateVideoProfile(sourceToken, encoder, selectedProfW);
                }
                catch (Exception e)
                {
                    log.Warn($"MultiHeadProfileAdder - EditExsitingProfile, Error editing exsiting profile, profile token:{selectedProfW.profile.Token}, source token:{sourceToken} type:{encodingType} host:{deviceHandler.ConnectionData.EndPoint}\n\rex:{e.Message}");
                    selectedProfW.Valid = false;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a device profile named for the role and adds its wrapper before configuring, so
        /// lookups made during setup see it. If anything throws, the device profile is deleted
        /// best-effort, the wrapper is removed and null is returned. A failed delete is only
        /// logged.
        /// </summary>
        private async Task<ProfileWrraper> CreatNewASMultiHeadProfile(string sourceToken, ASEncodingType encodingType, VideoEncoderConfiguration encoder)
        {
            Profile prof = null;
            ProfileWrraper profWrraper = null;
            try
            {
                prof = await deviceHandler.DeviceProvider.CreateProfile(GetProfileName(encodingType), null);
                profWrraper = new ProfileWrraper(prof);
                profiles.Add(profWrraper);

                return await UpdateVideoProfile(sourceToken, encoder, profWrraper);
            }
            catch (Exception ex)
            {
                log.Verbose($"MultiHeadProfileAdder - CreatNewASMultiHeadProfile, Error create profile host:{deviceHandler.ConnectionData.EndPoint} ex:{ex.Message}");
            }

            if (prof != null)
            {
                try
                {
                    await deviceHandler.DeviceProvider.DeleteProfile(prof.Token);
                }
                catch (Exception ex)
                {
                    log.Verbose($"MultiHeadProfileAdder - CreatNewASMultiHeadProfile, Error deleting disposed profile host:{deviceHandler.ConnectionData.EndPoint} ex:{ex.Message}");
                }
            }

            if (profWrraper != null)
                profiles.Remove(profWrraper);

            return null;
        }

        /// <summary>
        /// Attaches the source configuration only when the profile points at a different source,
        /// resets the source bounds and attaches the encoder only when its token differs. It then
        /// adds PTZ and fetches stream URIs. Empty URIs throw, so callers treat the profile as
        /// unusable. Null means no source configuration exists for the token.
        /// </summary>
        private async Task<ProfileWrraper> UpdateVideoProfile(string sourceToken, VideoEncoderConfiguration encoder, ProfileWrraper profWrraper)
        {
            var prof = profWrraper.profile;

            // A profile with no source configuration compares null against the token, so it also
            // takes the attach branch.
            if (prof.VideoSourceConfiguration?.SourceToken != sourceToken)
            {
                VideoSourceConfiguration sourceConfig = await GetVideoSourceConfig(sourceToken);
                if (sourceConfig == null)
                    return null;

                await deviceHandler.DeviceProvider.AddVideoSourceConfiguration(prof.Token, sourceConfig.Token);
                prof.VideoSourceConfiguration = sourceConfig;
            }

            await UpdateVideoSourceConfig(prof.VideoSourceConfiguration);

            // Only the attachment is changed here; the encoder's own settings were already pushed
            // by SelectHighLowEncoders.
            if (prof.VideoEncoderConfiguration?.Token != encoder.Token)
            {
                await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(prof.Token, encoder.Token);
                prof.VideoEncoderConfiguration = encoder;
            }

            await AddPtzCapabilities(prof);

            prof.Uris = await deviceHandler.DeviceProvider.GetStreamUri(prof.Token);
            if (prof.Uris.IsEmpty())
                throw new Exception("Stream uris are empty.");

            return profWrraper;
        }

        /// <summary>
        /// Multi-head lookup: a profile matches only if its name is the enum's own name (not
        /// GetProfileName), it has URIs, it is valid and free, and both its source token and its
        /// encoder token equal the requested ones.
        /// </summary>
        private ProfileWrraper FindASProfile(string sourceToken, ASEncodingType encodingType, VideoEncoderConfiguration encoder)
        {
            return profiles.FirstOrDefault(profileW =>
            {
                if (profileW.profile.Name == encodingType.ToString())
                {
                    if (!profileW.profile.Uris.IsEmpty() && profileW.Valid && !profileW.Used)
                    {
                        if (profileW.profile.VideoSourceConfiguration?.SourceToken == sourceToken)
                        {
                            return profileW.profile.VideoEncoderConfiguration?.Token == encoder.Token;
                        }
                    }
                }

                return false;
            });
        }

        /// <summary>
        /// Unlike FindASProfile, this ignores the profile name and URIs and needs only a free,
        /// valid profile with the same encoder and source. The chosen profile's bounds and PTZ are
        /// refreshed; its URIs are not fetched here.
        /// </summary>
        private async Task<ProfileWrraper> TrySelectExsitingProfile(VideoSource source, VideoEncoderConfiguration encoder)
        {
            var prof = profiles.FirstOrDefault(x =>
            {
                if (!x.Used && x.Valid)
                {
                    if (x.profile.VideoEncoderConfiguration?.Token == encoder.Token)
                    {
                        return x.profile.VideoSourceConfiguration?.SourceToken == source.Token;
                    }
                }

                return false;
            });

            if(prof != null)
            {
                await UpdateVideoSourceConfig(prof.profile.VideoSourceConfiguration);
                await AddPtzCapabilities(prof.profile);
            }

            return prof;
        }

        /// <summary>
        /// Order matters: the arrays are stored first because every helper reads them. Video runs
        /// only when sources, source configurations and encoder configurations are all non-null. On
        /// the normal branch every source gets its Video1 profile before any Video2 profile is
        /// chosen, so encoder-usage checks and the Video1 resolution lookup see the earlier picks.
        /// Audio comes last, then a final pass over the selected profiles.
        /// </summary>
        public async Task Start(Profile[] devProfiles,
            VideoSource[] videoSorces, 
            AudioSource[] audioSorces,

            VideoSourceConfiguration[] videoSourceConfigurations,
            AudioSourceConfiguration[] audioSourceConfiguration,
            VideoEncoderConfiguration[] videoEncoderConfigurations,

            Dictionary<string, VideoEncoderConfigurationOptions> videoEncoderOptions,

            AudioEncoderConfiguration[] audioEncoderConfigurations,
            PTZConfiguration[] ptzConfiguration,
            Guid providerId)
        {
            this.videoEncoderConfigurations = videoEncoderConfigurations;
            this.videoSourceConfigurations = videoSourceConfigurations;
            this.audioEncoderConfigurations = audioEncoderConfigurations;
            this.audioSourceConfiguration = audioSourceConfiguration;
            this.ptzConfiguration = ptzConfiguration;
            this.videoEncoderOptions = videoEncoderOptions;
            
            // The wrappers must exist before any lookup, since every strategy searches this list.
            InitProfiles(devProfiles);

            if (videoSorces != null && videoSourceConfigurations != null && videoEncoderConfigurations != null)
            {
                if (IsMutiHeadCase(videoSorces, videoEncoderConfigurations, videoEncoderOptions, providerId))
                {
                    await StartMultiHead(videoSorces);
                }
                else
                {
                    // A missing video profile is logged at Error level, a missing audio profile
                    // below only at Info.
                    foreach (var source in videoSorces)
                    {
                        if (!await CreateProfile(source.Token, SourceType.VideoSource, ASEncodingType.JALNOBEX_Video1))
                            log.Write(LogLevel.Error, $"ProfileAdder - CreateSourceProfiles, Error cannot create, find or modify profile for source token:{source.Token} source type:{ASEncodingType.JALNOBEX_Video1} host:{deviceHandler.ConnectionData.EndPoint}");
                    }

                    foreach (var source in videoSorces)
                    {
                        if (!await CreateProfile(source.Token, SourceType.VideoSource, ASEncodingType.JALNOBEX_Video2))
                            log.Write(LogLevel.Error, $"ProfileAdder - CreateSourceProfiles, Error cannot create, find or modify profile for source token:{source.Token} source type:{ASEncodingType.JALNOBEX_Video2} host:{deviceHandler.ConnectionData.EndPoint}");
                    }
                }
            }

            if (audioSorces != null)
            {
                foreach (var source in audioSorces)
                {
                    if (!await CreateProfile(source.Token, SourceType.AudioSource, ASEncodingType.JALNOBEX_Audio1))
                        log.Write(LogLevel.Info, $"ProfileAdder - CreateSourceProfiles, Error Cannot create, find or modify profile for source token:{source.Token} source type:{ASEncodingType.JALNOBEX_Audio1}");
                }
            }

            // Lazy query over every profile flagged by AddSelectedProfile. An exception thrown by
            // GetStreamUri in this loop is not caught and ends Start.
            var asProfiles = profiles.Where(x => x.profile.AsProfile);
            foreach (var profW in asProfiles)
            {
                if (profW.profile.Uris.IsEmpty())
                    profW.profile.Uris = await deviceHandler.DeviceProvider.GetStreamUri(profW.profile.Token);

                if (profW.profile.Uris.IsEmpty())
                {
                    // Clearing the flag marks the profile as not selected, but it stays in
                    // selectedProfiles and is still returned by GetCreatedProfiles.
                    profW.profile.AsProfile = false;
                    log.Write(LogLevel.Error, $"ProfileAdder - CreateSourceProfiles, Error profile ({profW.profile.Name}) have empty stream uris profile token:{profW.profile.Token} host:{deviceHandler.ConnectionData.EndPoint}");
                }
            }
        }

        /// <summary>
        /// Reads the minimum firmware from configuration (default "4.3") and returns true when the
        /// device firmware is lower. Example: device 4.2 &lt; 4.3 gives true, and the fixed-token
        /// path is used. It queries the device on every video CreateProfile call.
        /// </summary>
        private async Task<bool> IsIQeyeProfile()
        {
            string minFileVersion = JALNOBEX.Configurations.Configuration.Get<string>("Configuration/NVR/Devices/IQeyeVersion", "4.3");
            System.Version minIQFirmware = new System.Version(minFileVersion);
            return await deviceHandler.DeviceProvider.GetIQeyeFirmware() < minIQFirmware;
        }

        /// <summary>
        /// Fallback chain for one source and role. It first tries the fixed-token path for
        /// old-firmware IQeye video, then an existing profile named for the role, then a new
        /// profile (accepted only with stream URIs), then an existing profile re-pointed to this
        /// source, and finally an existing profile adopted unchanged. Failures in the IQeye path
        /// are not caught here; its OperationFaultException leaves CreateProfile and Start.
        /// </summary>
        protected async Task<bool> CreateProfile(string sourceToken, SourceType sourceType, ASEncodingType encodingType)
        {
            ProfileWrraper selectedProfW;
            if (isIQeyeDevice && sourceType == SourceType.VideoSource)
            {
                if (await IsIQeyeProfile())
                {
                    // CreateIQeyeProfile either returns a profile or throws, so this branch never
                    // falls through to the generic chain.
                    selectedProfW = await CreateIQeyeProfile(sourceToken, encodingType);
                    if (selectedProfW != null)
                    {
                        AddSelectedProfile(selectedProfW, encodingType, sourceType);
                        return true;
                    }
                }
            }

            #region Find AS Profile

            try
            {
                selectedProfW = FindASProfile(sourceToken, sourceType, encodingType);

                if (selectedProfW != null)
                {
                    AddSelectedProfile(selectedProfW, encodingType, sourceType);
                    return true;
                }
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"ProfileAdder - FindASProfile fail source token:{sourceToken} type:{encodingType} host:{deviceHandler.ConnectionData.EndPoint}\n\r ex:{e.Message}");
            }

            #endregion

            #region Try create new AS Profile

            try
            {
                // CreatNewAsProfile rethrows after its own cleanup, and the exception is logged
                // here so the chain can go on.
                selectedProfW = await CreatNewAsProfile(sourceToken, sourceType, encodingType);
                if (selectedProfW != null)
                {
                    // A new profile without stream URIs is not selected but stays in the wrapper
                    // list, so the edit step below can still pick it up.
                    if (!selectedProfW.profile.Uris.IsEmpty())
                    {
                        AddSelectedProfile(selectedProfW, encodingType, sourceType);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"ProfileAdder - CreatNewASProfile fail source token:{sourceToken} type:{encodingType} host:{deviceHandler.ConnectionData.EndPoint}\n\r ex:{e.Message}");
            }

            #endregion

            #region Edit exsisting profile

            selectedProfW = await EditExsitingProfile(sourceToken, sourceType, encodingType);
            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, sourceType);
                return true;
            }

            #endregion

           // Last resort: adopts a profile as it is, without changing its configuration on the
           // device.
           return SelectExsistingProfile(sourceToken, sourceType, encodingType);
        }

        /// <summary>
        /// The default name is the enum member's name, e.g. JALNOBEX_Video1. FindASProfile and
        /// CreateIQeyeProfile rely on this name to recognise profiles from earlier runs.
        /// </summary>
        protected virtual string GetProfileName(ASEncodingType encodingType)
        {
            return encodingType.ToString();
        }

        /// <summary>
        /// Reuses any wrapper already named for the role, whatever its source or flags, or creates
        /// one. It then attaches the encoder and source configurations that carry fixed tokens. Any
        /// failure is logged as Critical and rethrown as OperationFaultException with the
        /// factory-default error code, telling the user to factory-reset the camera.
        /// </summary>
        private async Task<ProfileWrraper> CreateIQeyeProfile(string sourceToken, ASEncodingType encodingType)
        {
            try
            {
                var selectedProf = profiles.FirstOrDefault(x => x.profile.Name == GetProfileName(encodingType));
                if (selectedProf == null)
                {
                    var prof = await deviceHandler.DeviceProvider.CreateProfile(GetProfileName(encodingType), null);
                    selectedProf = new ProfileWrraper(prof);
                    profiles.Add(selectedProf);
                }

                // The virtual hook may return a different encoding type, and the returned value
                // picks the source token below.
                encodingType = await SetIQeyeProfileEncoderAndSourceConfiguration(sourceToken, selectedProf, encodingType);

                // Video1 gets the high token; every other type gets the low one.
                string vSourceTokenPrefix = (encodingType == ASEncodingType.JALNOBEX_Video1) ? $"16_9_high" : $"16_9_low";

                if (selectedProf.profile.VideoSourceConfiguration?.Token != vSourceTokenPrefix)
                {
                    // The configuration must match both the source and the fixed token; one for
                    // another source does not count.
                    var videoSourceConf = videoSourceConfigurations.FirstOrDefault(x => x.SourceToken == sourceToken && x.Token == vSourceTokenPrefix);

                    if (videoSourceConf == null)
                        throw new Exception($"canno't find video source configuration with token:{vSourceTokenPrefix}");

                    await deviceHandler.DeviceProvider.AddVideoSourceConfiguration(selectedProf.profile.Token, videoSourceConf.Token);
                    selectedProf.profile.VideoSourceConfiguration = videoSourceConf;

                    await UpdateVideoSourceConfig(videoSourceConf);
                }

                await AddPtzCapabilities(selectedProf.profile);
                return selectedProf;
            }
            catch (Exception e)
            {
                var errMsg = $"ProfileAdder - SelectIQeyeProfile fail, You must factory default the camera {deviceHandler.ConnectionData.EndPoint}, source token:{sourceToken} type:{encodingType}\n\r ex:{e.Message}";
                log.Write(LogLevel.Critical, errMsg);
                throw new OperationFaultException(errMsg, JALNOBEX.Common.Errors.ErrorCodes.IQeyeFactoryDefaultError);
            }
        }

        /// <summary>
        /// Default hook: if the profile does not yet hold the fixed-token encoder, it is found
        /// among the known encoders, attached and has its settings pushed. The encoding type is
        /// returned unchanged.
        /// </summary>
        protected virtual async Task<ASEncodingType> SetIQeyeProfileEncoderAndSourceConfiguration(string sourceToken, ProfileWrraper selectedProf, ASEncodingType encodingType)
        {
            string vEncoderTokenPrefix = (encodingType == ASEncodingType.JALNOBEX_Video1) ? $"custom_16_9_high" : $"custom_16_9_low";
            if (selectedProf.profile.VideoEncoderConfiguration?.Token != vEncoderTokenPrefix)
            {
                var videoEncoderConfig = videoEncoderConfigurations.FirstOrDefault(x => x.Token == vEncoderTokenPrefix);
                if (videoEncoderConfig == null)
                    throw new Exception($"canno't find video encoder configuration with token:{vEncoderTokenPrefix}");

                await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(selectedProf.profile.Token, videoEncoderConfig.Token);
                selectedProf.profile.VideoEncoderConfiguration = videoEncoderConfig;

                // This is the Profile overload, which skips the push when another used profile
                // shares the encoder.
                await UpdateVideoEncoderConfig(encodingType, selectedProf.profile);
            }

            return encodingType;
        }

        /// <summary>
        /// Picks a profile that already fits, without reconfiguring it. Audio needs a profile with
        /// URIs, the matching audio source, an audio encoder and no video encoder. Video needs a
        /// free profile with URIs, the matching source and a free H264, JPEG or H265 encoder that
        /// has a resolution. Among video candidates, the encoder is chosen by scoring.
        /// </summary>
        private bool SelectExsistingProfile(string sourceToken, SourceType sourceType, ASEncodingType encodingType)
        { 
            if(profiles == null)
                return false;

            IEnumerable<ProfileWrraper> profs = null;

            if (encodingType == ASEncodingType.JALNOBEX_Audio1)
            {
                profs = profiles.Where(profileW =>
                    {
                        if (!profileW.profile.Uris.IsEmpty())
                        {
                            if (profileW.profile.AudioSourceConfiguration?.SourceToken == sourceToken)
                            {
                                if ((profileW.profile.AudioEncoderConfiguration != null) && (profileW.profile.VideoEncoderConfiguration == null))
                                    return true;
                            }
                        }

                        return false;
                    });

                // Narrows to free profiles only when one exists, so a used profile can still be
                // shared for audio; AddSelectedProfile then marks it MixProfile.
                if (profs.Any(x => !x.Used))
                    profs = profs.Where(x => !x.Used);

                if (profs.Any(x => x.profile.VideoEncoderConfiguration == null))
                    profs = profs.Where(x => x.profile.VideoEncoderConfiguration == null);
            }
            else
            {
                profs = profiles.Where(profileW =>
                {
                    if (!profileW.Used)
                    {
                        if (!profileW.profile.Uris.IsEmpty())
                        {
                            if (profileW.profile.VideoSourceConfiguration?.SourceToken == sourceToken)
                            {
                                if (profileW.profile.VideoEncoderConfiguration?.VideoResolution != null)
                                {
                                    if (profileW.profile.VideoEncoderConfiguration.VideoEncoding == VideoEncodingType.H264 ||
                                        profileW.profile.VideoEncoderConfiguration.VideoEncoding == VideoEncodingType.JPEG ||
                                        profileW.profile.VideoEncoderConfiguration.VideoEncoding == VideoEncodingType.H265)
                                        return !IsVideoEncoderIsUsed(profileW.profile.VideoEncoderConfiguration);
                                }
                            }
                        }
                    }

                    return false;
                });

                // Profiles without an audio encoder are preferred, falling back to all candidates
                // when every one carries audio.
                if (profs.Any(x => x.profile.AudioEncoderConfiguration == null))
                    profs = profs.Where(x => x.profile.AudioEncoderConfiguration == null);

            }

            if (!profs.Any())
                return false;

            ProfileWrraper selectedProfW = null;

            switch (encodingType)
            {
                case ASEncodingType.JALNOBEX_Video1:
                case ASEncodingType.JALNOBEX_Video2:
                    var nonUsedEncoders = profs.Where(y => y.profile.VideoEncoderConfiguration != null).Select(x => x.profile.VideoEncoderConfiguration);

                    // The helper filters out encoders held by used profiles a second time and
                    // returns null when none are left, which leaves this method returning false.
                    VideoEncoderConfiguration selectedConfig = GetVideoEncoderConfigHelper(nonUsedEncoders, encodingType);
                    if(selectedConfig == null)
                    {
                        log.Write(LogLevel.Error, $"ProfileAdder - SelectExsistingProfile fail source token:{sourceToken} type:{encodingType} host:{deviceHandler.ConnectionData.EndPoint}, No free video encodings");
                        break;
                    }

                    // First cannot fail here, because the selected encoder came from these same
                    // profiles.
                    selectedProfW = profs.First(x => x.profile.VideoEncoderConfiguration?.Token == selectedConfig.Token);
                    break;

                case ASEncodingType.JALNOBEX_Audio1:
                    selectedProfW = profs.FirstOrDefault();
                    break;
            }

            if (selectedProfW != null)
            {
                AddSelectedProfile(selectedProfW, encodingType, sourceType);
            }

            return selectedProfW != null;
        }

        /// <summary>
        /// A free profile is renamed for its role, while a profile already in use keeps its name
        /// and gets MixProfile set. Each call stamps a new audio or video stream id, and the
        /// profile joins the selected list once per token. Example: the same profile picked for
        /// Video1 and then Audio1 gets both ids and one list entry.
        /// </summary>
        private void AddSelectedProfile(ProfileWrraper prof, ASEncodingType encodingType, SourceType sourceType)
        {
            if (!prof.Used)
                prof.profile.Name = GetProfileName(encodingType);

            prof.profile.MixProfile = prof.Used;
            prof.profile.AsProfile = true;

            if (selectedProfiles.All(x => x.Token != prof.profile.Token))
                selectedProfiles.Add(prof.profile);

            if (sourceType == SourceType.AudioSource)
                prof.profile.AudioStreamId = Guid.NewGuid();
            else if (sourceType == SourceType.VideoSource)
                prof.profile.VideoStreamId = Guid.NewGuid();
        }

        /// <summary>
        /// Skips devices without PTZ and profiles that already hold PTZ. It first tries the first
        /// configuration the device reports as compatible. If that fails, it tries each known PTZ
        /// configuration in order until one attaches. Device errors are logged, never thrown.
        /// </summary>
        private async Task AddPtzCapabilities(Profile prof)
        {
            if (!deviceHandler.DeviceProvider.SuportedServices.IsPtzSupported)
                return;

            if (prof.PTZConfiguration != null)
                return;

            try
            {
                var compatibles = await deviceHandler.DeviceProvider.GetCompatiblePTZConfigurations(prof.Token);
                var selectedPtz = compatibles?.FirstOrDefault();

                // Throwing sends an empty compatible list into the same fallback as a failed call.
                if (selectedPtz == null)
                    throw new Exception("GetCompatiblePTZConfigurationsdidnt return any PTZCOnfigurations.");

                await deviceHandler.DeviceProvider.AddPTZConfiguration(prof.Token, selectedPtz.ConfigToken);
                prof.PTZConfiguration = selectedPtz;
                return;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Verbose, $"ProfileAdder - GetCompatiblePTZConfigurations fail profile token:{prof.Token} host:{deviceHandler.ConnectionData.EndPoint} ex:{e.Message}");
            }

            if(ptzConfiguration == null || ptzConfiguration.Any() == false)
                return;

            foreach (var selectedPtz in ptzConfiguration)
            {
                try
                {
                    await deviceHandler.DeviceProvider.AddPTZConfiguration(prof.Token, selectedPtz.ConfigToken);
                    prof.PTZConfiguration = selectedPtz;
                    return;
                }
                catch
                {
                    continue;
                }
            }

            log.Write(LogLevel.Info, $"ProfileAdder - AddPtzCapabilities fail profile token:{prof.Token} host:{deviceHandler.ConnectionData.EndPoint}");
        }

        /// <summary>
        /// Re-points an existing profile to this source. Video candidates are free, valid profiles
        /// whose encoder is absent or not held by a used profile. Audio candidates are all valid
        /// profiles. Each candidate is removed from the working list before it is configured, so a
        /// failure never retries it. The first profile that ends with stream URIs is returned;
        /// failures are logged, and unlike the multi-head overload they do not mark the profile
        /// invalid.
        /// </summary>
        private async Task<ProfileWrraper> EditExsitingProfile(string sourceToken, SourceType sourceType, ASEncodingType encodingType)
        {
            // OrderByDescending on a bool puts true first, so audio tries profiles already in use
            // (such as one carrying a video stream) before free ones.
            var profs = (sourceType == SourceType.VideoSource) ?
                            profiles.Where(p => !p.Used && p.Valid && (p.profile.VideoEncoderConfiguration == null || !IsVideoEncoderIsUsed(p.profile.VideoEncoderConfiguration))) :
                            profiles.Where(p => p.Valid).OrderByDescending(x => x.Used);
            
            // A separate copy, so removals while looping leave the shared list untouched.
            List<ProfileWrraper> profsList = new List<ProfileWrraper>(profs);
            bool stop = false;
            while (profsList.Any() && !stop)
            {
                Profile prof = null;
                ProfileWrraper selectedProfW = null;
                try
                {
                    switch (sourceType)
                    {
                        case SourceType.VideoSource:
                            // A profile with no encoder is taken first because the encoder can
                            // then be chosen freely in SetProfileEncoderConfig.
                            selectedProfW = profsList.FirstOrDefault(x => x.profile.VideoEncoderConfiguration == null);
                            if (selectedProfW == null)
                            {
                                var nonUsedEncoders = profsList.Where(y => y.profile.VideoEncoderConfiguration != null).Select(x => x.profile.VideoEncoderConfiguration);
                                VideoEncoderConfiguration selectedConfig = GetVideoEncoderConfigHelper(nonUsedEncoders, encodingType);
                                if (selectedConfig == null)
                                {
                                    // Setting stop before throwing lets the catch log the error
                                    // and then end the loop. Once no free encoder remains, no
                                    // later candidate can supply one.
                                    stop = true;
                                    throw new Exception($"No free video encodings");
                                }

                                selectedProfW = profsList.First(x => x.profile.VideoEncoderConfiguration?.Token == selectedConfig.Token);
                            }

                            profsList.Remove(selectedProfW);
                            prof = await ConfigVideoProfile(selectedProfW.profile, sourceToken, encodingType);
                            break;

                        case SourceType.AudioSource:
                            // Audio has no scoring; it takes the head of the ordered list.
                            selectedProfW = profsList[0];
                            profsList.RemoveAt(0);
                            prof = await ConfigAudioProfile(selectedProfW.profile, sourceToken);
                            break;
                    }

                    // A null result (no source, audio source or audio encoder configuration) skips
                    // this block, and the loop moves on to the next candidate.
                    if (prof != null)
                    {
                        selectedProfW.profile.Uris = await deviceHandler.DeviceProvider.GetStreamUri(selectedProfW.profile.Token);
                        if (selectedProfW.profile.Uris.IsEmpty())
                            throw new Exception("Stream uris are empty.");

                        await AddPtzCapabilities(prof);
                        return selectedProfW;
                    }
                }
                catch (Exception e)
                {
                    if (selectedProfW != null)
                        log.Write(LogLevel.Error, $"ProfileAdder - EditExsitingProfile, Error editing exsiting profile, profile token:{selectedProfW.profile.Token}, source token:{sourceToken} type:{encodingType} host:{deviceHandler.ConnectionData.EndPoint}\n\rex:{e.Message}");
                    else
                        log.Write(LogLevel.Error, $"ProfileAdder - EditExsitingProfile, Error host:{deviceHandler.ConnectionData.EndPoint} ex:{e.Message}");
                }
                prof = null;
                selectedProfW = null;
            }

            return null;
        }

        /// <summary>
        /// An encoder counts as used only when a profile flagged Used holds it; profiles chosen
        /// earlier in this run are counted only if their wrapper is flagged Used.
        /// </summary>
        private bool IsVideoEncoderIsUsed(VideoEncoderConfiguration encoder)
        {
            return profiles.Any(x => x.Used && x.profile.VideoEncoderConfiguration != null && x.profile.VideoEncoderConfiguration.Token == encoder.Token);
        }

        /// <summary>
        /// Creates a device profile named for the role and adds its wrapper first, so the encoder
        /// and source lookups during setup count it. It then configures it by source type, adds PTZ
        /// and fetches URIs; empty URIs are left for the caller to reject. On failure the device
        /// profile is deleted best-effort, the wrapper removed and the exception rethrown to
        /// CreateProfile.
        /// </summary>
        private async Task<ProfileWrraper> CreatNewAsProfile(string sourceToken, SourceType sourceType, ASEncodingType encodingType)
        {
            Profile prof = null;
            ProfileWrraper profWrraper = null;
            try
            {
                prof = await deviceHandler.DeviceProvider.CreateProfile(GetProfileName(encodingType), null);
                profWrraper = new ProfileWrraper(prof);
                profiles.Add(profWrraper);

                switch (sourceType)
                {
                    case SourceType.VideoSource:
                        if (await ConfigVideoProfile(prof, sourceToken, encodingType) == null)
                            throw new Exception("CreatNewASProfile - Error ConfigVideoProfile");
                        break;
                    case SourceType.AudioSource:
                        if (await ConfigAudioProfile(prof, sourceToken) == null)
                            throw new Exception("CreatNewASProfile - Error ConfigAudioProfile");
                        break;
                }

                await AddPtzCapabilities(prof);
                prof.Uris = await deviceHandler.DeviceProvider.GetStreamUri(prof.Token);
                return profWrraper;
            }
            catch (Exception e)
            {
                if (prof != null)
                {
                    try
                    {
                        await deviceHandler.DeviceProvider.DeleteProfile(prof.Token);
                    }
                    catch (Exception ex)
                    {
                        log.Write(LogLevel.Warn, $"ProfileAdder - CreatNewASProfile, Error deleting disposed profile host:{deviceHandler.ConnectionData.EndPoint} ex:{ex.Message}");
                    }
                }

                if (profWrraper != null)
                    profiles.Remove(profWrraper);

                throw e;
            }
        }

        /// <summary>
        /// Null means no source configuration exists for the token. Bounds are reset even when the
        /// configuration was already attached, and the encoder hook runs last because it needs the
        /// source token for the Video2 resolution lookup.
        /// </summary>
        private async Task<Profile> ConfigVideoProfile(Profile prof, string sourceToken, ASEncodingType encodingType)
        {
            VideoSourceConfiguration sourceConfig = await GetVideoSourceConfig(sourceToken);
            if (sourceConfig == null)
                return null;

            if (prof.VideoSourceConfiguration == null || prof.VideoSourceConfiguration.SourceToken != sourceToken)
            {
                await deviceHandler.DeviceProvider.AddVideoSourceConfiguration(prof.Token, sourceConfig.Token);
                prof.VideoSourceConfiguration = sourceConfig;
            }
            await UpdateVideoSourceConfig(sourceConfig);

            await SetProfileEncoderConfig(prof, encodingType);
            return prof;
        }

        /// <summary>
        /// Attaches a freshly chosen encoder only when the profile has none; an existing encoder is
        /// kept as it is. Settings are always pushed through the Profile overload, which does
        /// nothing if a used profile shares that encoder.
        /// </summary>
        protected virtual async Task SetProfileEncoderConfig(Profile prof, ASEncodingType encodingType)
        {
            if (prof.VideoEncoderConfiguration == null)
            {
                VideoEncoderConfiguration videoEncoder = await GetVideoEncoderConfig(prof.Token, encodingType);
                if (videoEncoder == null)
                    throw new Exception("No free video encoder config");

                await deviceHandler.DeviceProvider.AddVideoEncoderConfiguration(prof.Token, videoEncoder.Token);
                prof.VideoEncoderConfiguration = videoEncoder;
            }

            await UpdateVideoEncoderConfig(encodingType, prof);
        }

        /// <summary>
        /// Widens the source bounds to the full range the device allows: minimum X and Y, maximum
        /// width and height. Example: X and Y ranges starting at 0, width up to 1920 and height up
        /// to 1080 give the bounds (0, 0, 1920, 1080). It returns early when the options or any
        /// range are missing, or when the bounds already match.
        /// </summary>
        private async Task UpdateVideoSourceConfig(VideoSourceConfiguration sourceConfig)
        {
            VideoSourceConfigurationOptions configurationOptions = null;
            var oldBounds = sourceConfig?.Bounds;
            try
            {
                configurationOptions = await deviceHandler.DeviceProvider.GetVideoSourceConfigurationOptions(sourceConfig.Token, null);
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Warn, $"ProfileAdder - UpdateVideoSourceConfig, Error get video source options config token:{sourceConfig.Token}, ex:{e.Message}");
            }

            if (configurationOptions?.BoundsRange == null || configurationOptions.BoundsRange.HeightRange == null || configurationOptions.BoundsRange.WidthRange == null || configurationOptions.BoundsRange.XRange == null || configurationOptions.BoundsRange.YRange == null)
                return;

            if (sourceConfig.Bounds != null && configurationOptions.BoundsRange.HeightRange.Max == sourceConfig.Bounds.Height &&
                configurationOptions.BoundsRange.WidthRange.Max == sourceConfig.Bounds.Width &&
                configurationOptions.BoundsRange.XRange.Min == sourceConfig.Bounds.X &&
                configurationOptions.BoundsRange.YRange.Min == sourceConfig.Bounds.Y)
            {
                return;
            }

            sourceConfig.Bounds = new IntRectangle(configurationOptions.BoundsRange.XRange.Min, configurationOptions.BoundsRange.YRange.Min, configurationOptions.BoundsRange.WidthRange.Max, configurationOptions.BoundsRange.HeightRange.Max);

            try
            {
                await deviceHandler.DeviceProvider.SetVideoSourceConfiguration(sourceConfig);
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Warn, $"ProfileAdder - UpdateVideoSourceConfig, Error set video source config token:{sourceConfig.Token}, host:{deviceHandler.ConnectionData.EndPoint} ex:{e.Message}");
                // Restoring the old bounds keeps the local object in step with the device after a
                // rejected update.
                sourceConfig.Bounds = oldBounds;
            }
        }

        private VideoEncoderConfiguration GetVideoEncoderConfigHelper(IEnumerable<VideoEncoderConfiguration> configs, ASEncodingType encodingType)
        {
            // Drops every encoder held by a used profile before scoring; null means all candidates
            // are taken.
            IEnumerable<VideoEncoderConfiguration> nonUsedConfigurations = configs.Where(nConf => !profiles.Any(x => x.Used && x.profile.VideoEncoderConfiguration != null && x.profile.VideoEncoderConfiguration.Token == nConf.Token));
            if (nonUsedConfigurations.Any())
                return GetVideoEncoderConfigByType(nonUsedConfigurations, encodingType);

            return null;
        }

        /// <summary>
        /// Ranks the encoders by the largest H264 resolution they offer, dropping encoders with
        /// none, with ties broken by encoding score. If none offer H264 it tries H265 the same way,
        /// and then JPEG, where zero scores are kept. Video1 takes the top entry. Any other role
        /// takes the smallest entry that still reaches D1's pixel count, or the top entry if none
        /// does. Example: offers of 2,073,600 pixels, exactly D1, and below D1 pick the exact D1
        /// one.
        /// </summary>
        private VideoEncoderConfiguration GetVideoEncoderConfigByType(IEnumerable<VideoEncoderConfiguration> configs,
            ASEncodingType encodingType)
        {
            var resolutionsByEncoding = configs.Select(x => new { Config = x, HighestResolution = GetResolutionScore(x, VideoEncodingType.H264), EncodingScore = GetEncodeingScore(x) }).Where(y=> y.HighestResolution != 0).OrderByDescending(z=>z.HighestResolution).ThenByDescending(y=>y.EncodingScore).ToArray();

            if (!resolutionsByEncoding.Any())
            {
                resolutionsByEncoding = configs.Select(x => new { Config = x, HighestResolution = GetResolutionScore(x, VideoEncodingType.H265), EncodingScore = GetEncodeingScore(x) }).Where(y => y.HighestResolution != 0).OrderByDescending(z => z.HighestResolution).ThenByDescending(y => y.EncodingScore).ToArray();

                if (!resolutionsByEncoding.Any())
                    resolutionsByEncoding = configs.Select(x => new { Config = x, HighestResolution = GetResolutionScore(x, VideoEncodingType.JPEG), EncodingScore = 0}).OrderByDescending(z => z.HighestResolution).ToArray();
            }

            if (encodingType == ASEncodingType.JALNOBEX_Video1)
                return resolutionsByEncoding.First().Config;

            // The re-sort puts lower encoding scores first within equal resolutions, so scanning
            // from the end meets the best-scoring tie first.
            var highestResolutionsByEncoding = resolutionsByEncoding.OrderByDescending(z => z.HighestResolution).ThenBy(y => y.EncodingScore).ToArray();

            int targetResoluation = VideoResolution.D1.Width * VideoResolution.D1.Height;
            for (int i = (highestResolutionsByEncoding.Length - 1); i >= 0; i--)
            {
                if (highestResolutionsByEncoding[i].HighestResolution >= targetResoluation)
                    return highestResolutionsByEncoding[i].Config;
            }

            return highestResolutionsByEncoding.First().Config;
        }

        /// <summary>
        /// Adds up the weights of every encoding the encoder offers. Example: H264 and JPEG options
        /// give 10 + 1 = 11; H265 alone gives 5. Without an options entry, the encoder's current
        /// encoding is scored alone.
        /// </summary>
        private int GetEncodeingScore(VideoEncoderConfiguration config)
        {
            if (!videoEncoderOptions.TryGetValue(config.Token, out var options) || options.Options == null)
            {
                log.Warn($"ProfileAdder - GetEncodeingScore, Warnning cannot find options for video encoder token:{config.Token} device:{deviceHandler.ConnectionData.EndPoint}");
                return GetEncodingScore(config.VideoEncoding);
            }

            var score = 0;
            foreach (var item in options.Options)
                score += GetEncodingScore(item.Encoding);

            return score;
        }

        /// <summary>
        /// Weights: H264 10, H265 5, JPEG 1, MPEG4 0; any other value is logged and scores 0.
        /// </summary>
        private int GetEncodingScore(VideoEncodingType videoEncoding)
        {
            switch (videoEncoding)
            {
                case VideoEncodingType.JPEG: return 1;
                case VideoEncodingType.MPEG4: return 0;
                case VideoEncodingType.H264: return 10;
                case VideoEncodingType.H265: return 5;
            }

            log.Error($"ProfileAdder - GetEncodingScore, Error unknown encoding:{videoEncoding}");
            return 0;
        }

        /// <summary>
        /// Returns the pixel count of the largest resolution offered for the given encoding, e.g.
        /// 1920 x 1080 = 2,073,600. Without an options entry it uses the current resolution, but
        /// only if the current encoding matches. An options entry that lacks the encoding gives 0.
        /// </summary>
        private int GetResolutionScore(VideoEncoderConfiguration config, VideoEncodingType encodingType)
        {
            if (!videoEncoderOptions.TryGetValue(config.Token, out var options))
            {
                log.Warn($"ProfileAdder - GetVideoEncoderConfigByType, Warnning cannot find options for video encoder token:{config.Token} device:{deviceHandler.ConnectionData.EndPoint}");
                if (config.VideoEncoding == encodingType)
                    return config.VideoResolution.Width * config.VideoResolution.Height;

                return 0;
            }

            var resolutionsByEncoding = options.Options?.FirstOrDefault(i => i.Encoding == encodingType);
            if (resolutionsByEncoding?.ResolutionsAvailable != null && resolutionsByEncoding.ResolutionsAvailable.Any())
            {
                return resolutionsByEncoding.ResolutionsAvailable.Select(x => x.Width * x.Height).Max();
            }

            return 0;
        }

        /// <summary>
        /// Prefers the device's compatible list for this profile. It falls back to all known
        /// encoders only when that call throws or returns nothing. A non-empty compatible list
        /// returns the helper's result as it is, even null, with no fallback.
        /// </summary>
        private async Task<VideoEncoderConfiguration> GetVideoEncoderConfig(string profileToken, ASEncodingType encodingType)
        {
            try
            {
                try
                {
                    VideoEncoderConfiguration[] configs = await deviceHandler.DeviceProvider.GetCompatibleVideoEncoderConfigurations(profileToken);
                    if (configs != null && configs.Any())
                    {
                        return GetVideoEncoderConfigHelper(configs, encodingType);
                    }
                }
                catch (Exception e)
                {
                    log.Write(LogLevel.Warn, $"ProfileAdder - GetVideoEncoderConfig, Error get GetCompatibleVideoEncoderConfigurations host:{deviceHandler.ConnectionData.EndPoint} profile token:" + profileToken + " ex:" + e.Message);
                }

                if (videoEncoderConfigurations != null && videoEncoderConfigurations.Any())
                {
                    return GetVideoEncoderConfigHelper(videoEncoderConfigurations, encodingType);
                }

                return null;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Warn, $"ProfileAdder - GetVideoEncoderConfig, Error get GetVideoEncoderConfigurationshost:{deviceHandler.ConnectionData.EndPoint} profile token:" + profileToken + " ex:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds and pushes new encoder settings. It keeps H264 with the first profile found in
        /// the order High, Baseline, Main, Extended. Otherwise it takes H265 with the order Main,
        /// Main10, Rext, Main12. With no options entry, an H264 encoder is returned untouched and
        /// anything else throws ConfigurationException. The device copy is then re-read. The result
        /// is that copy, or the original encoder if the read fails.
        /// </summary>
        private async Task<VideoEncoderConfiguration> UpdateVideoEncoderConfig(ASEncodingType encodingType, VideoEncoderConfiguration encoder, VideoResolution videoResolution = null)
        {
            VideoEncoderConfigurationOptions videoEncoderOptions = null;
            try
            {
                // The local variable shadows the field, so this explicitly reads the shared
                // options map.
                this.videoEncoderOptions.TryGetValue(encoder.Token, out videoEncoderOptions);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Warn, $"ProfileAdder - UpdateVideoEncoderConfig, Error get encoder options encoder token:{encoder.Token} host:{deviceHandler.ConnectionData.EndPoint} ex:{ex.Message}");
            }

            if (videoEncoderOptions == null && encoder.VideoEncoding == VideoEncodingType.H264)
                return encoder;
            else if (videoEncoderOptions == null && encoder.VideoEncoding != VideoEncodingType.H264)
                throw new ConfigurationException($"UpdateVideoEncoderConfig, VideoEncoderConfiguration token:{encoder.Token} is not support H264");

            int compressionProfile = 0;
            var encodingOptions = videoEncoderOptions?.Options.FirstOrDefault(i => i.Encoding == VideoEncodingType.H264);
            VideoEncodingType encoding = VideoEncodingType.H264;

            if (encodingOptions?.Profiles != null)       //if H264  have specfic profile
            {
                HashSet<EncodingProfiles> profs = new HashSet<EncodingProfiles>(encodingOptions.Profiles);
                if (profs.Contains(EncodingProfiles.High))
                    compressionProfile = (int)EncodingProfiles.High;
                else if(profs.Contains(EncodingProfiles.Baseline))
                    compressionProfile = (int)EncodingProfiles.Baseline;
                else if (profs.Contains(EncodingProfiles.Main))
                    compressionProfile = (int)EncodingProfiles.Main;
                else if (profs.Contains(EncodingProfiles.Extended))
                    compressionProfile = (int)EncodingProfiles.Extended;
                else
                    throw new Exception($"UpdateVideoEncoderConfig, Error VideoEncoderConfiguration token:{encoder.Token} have empty H264 encoding profiles");
            }
            else                                        //if H264  dont have profile take from H265 
            {
                encodingOptions = videoEncoderOptions?.Options.FirstOrDefault(i => i.Encoding == VideoEncodingType.H265);
                if (encodingOptions != null)
                {
                    encoding = VideoEncodingType.H265;
                    if (encodingOptions.Profiles == null)
                        throw new Exception($"UpdateVideoEncoderConfig, Error VideoEncoderConfiguration token:{encoder.Token} have empty H265 encoding profiles");

                    HashSet<EncodingProfiles> profs = new HashSet<EncodingProfiles>(encodingOptions.Profiles);
                    if (profs.Contains(EncodingProfiles.Main))
                        compressionProfile = (int)EncodingProfiles.Main;
                    else if (profs.Contains(EncodingProfiles.Main10))
                        compressionProfile = (int)EncodingProfiles.Main10;
                    else if (profs.Contains(EncodingProfiles.Rext))
                        compressionProfile = (int)EncodingProfiles.Rext;
                    else if (profs.Contains(EncodingProfiles.Main12))
                        compressionProfile = (int)EncodingProfiles.Main12;
                    else
                        throw new Exception($"UpdateVideoEncoderConfig, Error VideoEncoderConfiguration token:{encoder.Token} have empty H265 encoding profiles");
                }
                else
                    throw new ConfigurationException($"UpdateVideoEncoderConfig, VideoEncoderConfiguration token:{encoder.Token} is not support H264 or H265");
            }


            // Sorted by pixel count, largest first; GetResolution relies on index 0 being the
            // largest and the last index the smallest.
            VideoResolution[] resolutions = encodingOptions.ResolutionsAvailable.OrderByDescending(resolution => resolution.Width * resolution.Height).ToArray();
            // Quality, multicast settings, TTL, auto start and constant bitrate are carried over
            // unchanged from the current configuration.
            float quality = encoder.Quality;

            VideoEncoderConfiguration selectedConfig = new VideoEncoderConfiguration()
            {
                VideoResolution = GetResolution(resolutions, encodingType, videoResolution),
                FPS = Math.Min(encodingOptions.FrameRates.Max(), 30),
                GopSize = Math.Min((int)encodingOptions.FrameRates.Max(), 30),
                Name = GetProfileName(encodingType),
                CompressionProfile = compressionProfile,
                Quality = quality,
                Token = encoder.Token,
                VideoEncoding = encoding,
                AutoStart = encoder.AutoStart,
                MulticastAddress = encoder.MulticastAddress,
                MulticastPort = encoder.MulticastPort,
                TTL = encoder.TTL,
                ConstantBitRate = encoder.ConstantBitRate
            };

            // The bitrate from the translator is clamped into the device's range. Example: 8000
            // with a range of 100..6000 becomes 6000.
            selectedConfig.Bitrate = BitrateTranslator.GetBitrateLimit(selectedConfig.VideoEncoding, selectedConfig.VideoResolution, (int)selectedConfig.FPS);
            if (encodingOptions.BitrateRange != null)
            {
                int bitrate = Math.Min(selectedConfig.Bitrate, encodingOptions.BitrateRange.Max);
                selectedConfig.Bitrate = Math.Max(bitrate, encodingOptions.BitrateRange.Min);
            }

            try
            {
                // A rejected set is only logged; the re-read below then returns whatever the
                // device currently holds.
                await deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(selectedConfig);
            }
            catch (Exception e)
            {
                log.Verbose($"ProfileAdder - SetVideoEncoderConfiguration, Error setting video encoder configuration config token:{selectedConfig.Token} host:{deviceHandler.ConnectionData.EndPoint}\n\rex:{e.Message}");
            }

            try
            {
                selectedConfig = await deviceHandler.DeviceProvider.GetVideoEncoderConfiguration(selectedConfig.Token);
                encoder = selectedConfig;
                // Keeps the shared array's entry equal to the device copy, so later scoring and
                // fallbacks use the applied values.
                videoEncoderConfigurations.ReplaceItem(selectedConfig, nConf => selectedConfig.Token == nConf.Token);
            }
            catch (Exception e)
            {
                log.Verbose($"ProfileAdder - UpdateVideoEncoderConfig, Error getting video encoder configuration config token:{selectedConfig.Token} host:{deviceHandler.ConnectionData.EndPoint}\n\rex:{e.Message}");
            }

            return encoder;
        }

        /// <summary>
        /// Skips the update when another used profile holds the same encoder, so its stream
        /// settings are not changed. For Video2, the Video1 resolution of the same source caps the
        /// choice, and the result replaces the profile's encoder object.
        /// </summary>
        private async Task UpdateVideoEncoderConfig(ASEncodingType encodingType, Profile profile)
        {
            if (profiles.Exists(x => x.profile.Token != profile.Token && x.Used && x.profile.VideoEncoderConfiguration != null && x.profile.VideoEncoderConfiguration.Token == profile.VideoEncoderConfiguration.Token))
                return;

            VideoResolution videoResolution = null;
            if (encodingType == ASEncodingType.JALNOBEX_Video2)
                videoResolution = GetJALNOBEX_Video1Resolution(profile.VideoSourceConfiguration.SourceToken);

            var selectedConfig = await UpdateVideoEncoderConfig(encodingType, profile.VideoEncoderConfiguration, videoResolution);

            profile.VideoEncoderConfiguration = selectedConfig;
        }

        /// <summary>
        /// Looks for a used profile, selected as an AS profile, named with the Video1 enum name, on
        /// the same source; null when there is none, which makes GetResolution fall back to the CIF
        /// cap.
        /// </summary>
        private VideoResolution GetJALNOBEX_Video1Resolution(string sourceToken)
        {
            return profiles.FirstOrDefault(x => x.Used && x.profile.AsProfile && x.profile.Name == ASEncodingType.JALNOBEX_Video1.ToString() && sourceToken == x.profile.VideoSourceConfiguration?.SourceToken)?.profile.VideoEncoderConfiguration.VideoResolution;
        }

        /// <summary>
        /// Video1 takes the largest offered resolution, and any other unnamed type takes the
        /// smallest. Video2 takes the smallest when even that reaches D1. Otherwise it aims at the
        /// smaller of CIF and the Video1 resolution and asks FindNextLowerOrEqual for that target.
        /// </summary>
        private VideoResolution GetResolution(VideoResolution[] resolutions, ASEncodingType encodingType, VideoResolution videoResolution)
        {
            switch (encodingType)
            {
                case ASEncodingType.JALNOBEX_Video2:

                    // Example: if every offered resolution is D1 or above, nothing lower is
                    // possible, so the smallest is used.
                    if (resolutions[resolutions.Length - 1] >= VideoResolution.D1)
                        return resolutions[resolutions.Length - 1];

                    bool isJALNOBEXLowerOrEqualD1;
                    var EqualOrLower = GetLowerJALNOBEX_Profile1OrD1Resolution(videoResolution, out isJALNOBEXLowerOrEqualD1);
                    // The last argument is true when the target is the CIF cap and false when it
                    // came from the Video1 resolution.
                    return VideoResolution.FindNextLowerOrEqual(resolutions, EqualOrLower, !isJALNOBEXLowerOrEqualD1);

                case ASEncodingType.JALNOBEX_Video1:
                    return resolutions[0];

                default:
                    return resolutions[resolutions.Length - 1];
            }
        }

        /// <summary>
        /// The cap is CIF. A null or larger Video1 resolution yields CIF with the flag false, while
        /// a Video1 resolution at or below CIF is returned as is with the flag true.
        /// </summary>
        private VideoResolution GetLowerJALNOBEX_Profile1OrD1Resolution(VideoResolution jalnobex1VideoResolution, out bool isJALNOBEXLowerOrEqualD1)
        {
            var maxResolution = VideoResolution.Create(VideoResolutionType.CIF);
            var resolution = (jalnobex1VideoResolution == null || jalnobex1VideoResolution > maxResolution) ? maxResolution :
                                                                                            jalnobex1VideoResolution;
            isJALNOBEXLowerOrEqualD1 = jalnobex1VideoResolution != null && jalnobex1VideoResolution <= maxResolution;
            return resolution;
        }

        /// <summary>
        /// Returns the cached configuration for the source when present. Otherwise, among
        /// configurations for that source, it prefers one not held by a used, valid profile, falls
        /// back to the first one, and caches the result, null included. The Task wrapper is already
        /// completed; there is no device call.
        /// </summary>
        private Task<VideoSourceConfiguration> GetVideoSourceConfig(string sourceToken)
        {
            VideoSourceConfiguration configuration;
            if (!videoSourceConfigsDic.TryGetValue(sourceToken, out configuration))
            {
                if (videoSourceConfigurations == null || videoSourceConfigurations.Any() == false)
                    return Task.FromResult<VideoSourceConfiguration>(null);

                VideoSourceConfiguration[] configs = videoSourceConfigurations.Where(vsc => vsc.SourceToken == sourceToken).ToArray();

                configuration = configs.FirstOrDefault(x =>
                    profiles.All(y => !y.Used ||      //If unUsed profile
                                          !y.Valid || //or non valid profile
                                          y.profile?.VideoSourceConfiguration?.Token != x.Token)); //And not uses this VSC
                
                if (configuration == null)
                    configuration = configs.FirstOrDefault();

                videoSourceConfigsDic[sourceToken] = configuration;
            }

            return Task.FromResult(configuration);
        }

        /// <summary>
        /// Attaches an audio source configuration only when the profile points at another source,
        /// and an audio encoder only when it has none. Null means either lookup found nothing,
        /// which callers treat as failure.
        /// </summary>
        private async Task<Profile> ConfigAudioProfile(Profile prof, string sourceToken)
        {
            if (prof.AudioSourceConfiguration == null || prof.AudioSourceConfiguration.SourceToken != sourceToken)
            {
                AudioSourceConfiguration sourceConfig = await GetaudioSourceConfig(sourceToken);
                if (sourceConfig == null)
                    return null;

                await deviceHandler.DeviceProvider.AddAudioSourceConfiguration(prof.Token, sourceConfig.Token);
                prof.AudioSourceConfiguration = sourceConfig;
            }

            if (prof.AudioEncoderConfiguration == null)
            {
                AudioEncoderConfiguration encodingConfig = await GetAudioEncoderConfig(prof.Token);
                if (encodingConfig == null)
                    return null;

                await deviceHandler.DeviceProvider.AddAudioEncoderConfiguration(prof.Token, encodingConfig.Token);
                prof.AudioEncoderConfiguration = encodingConfig;
            }

            return prof;
        }

        /// <summary>
        /// Prefers the compatible list for this profile. Unlike the video version, it also falls
        /// back to all known audio encoders when every compatible one is taken.
        /// </summary>
        private async Task<AudioEncoderConfiguration> GetAudioEncoderConfig(string profileToken)
        {
            try
            {
                try
                {
                    var configs = await deviceHandler.DeviceProvider.GetCompatibleAudioEncoderConfigurations(profileToken);
                    if (configs != null && configs.Any())
                    {
                        var configuration = GetAudioEncoderConfigHelper(configs);
                        if (configuration != null)
                            return configuration;
                    }
                }
                catch (Exception e)
                {
                    log.Write(LogLevel.Warn, $"ProfileAdder - GetVideoEncoderConfig, Error get GetCompatibleVideoEncoderConfigurations host:{deviceHandler.ConnectionData.EndPoint} profile token:" + profileToken + " ex:" + e.Message);
                }

                if (audioEncoderConfigurations != null && audioEncoderConfigurations.Any())
                {
                    return GetAudioEncoderConfigHelper(audioEncoderConfigurations);
                }

                return null;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Warn, $"ProfileAdder - GetAudioEncoderConfig, Error get GetAudioEncoderConfigurations host:{deviceHandler.ConnectionData.EndPoint} profile token:" + profileToken + " ex:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Takes the first audio encoder not held by a used profile, or null.
        /// </summary>
        private AudioEncoderConfiguration GetAudioEncoderConfigHelper(AudioEncoderConfiguration[] configs)
        {
            return configs.Where(nConf => !profiles.Any(x => x.Used && x.profile.AudioEncoderConfiguration != null && x.profile.AudioEncoderConfiguration.Token == nConf.Token)).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first audio source configuration for the token, or null; the Task is already
        /// completed.
        /// </summary>
        private Task<AudioSourceConfiguration> GetaudioSourceConfig(string sourceToken)
        {
            if(audioSourceConfiguration.Any() == false)
                return Task.FromResult<AudioSourceConfiguration>(null);

            return Task.FromResult(audioSourceConfiguration.FirstOrDefault(x => x.SourceToken == sourceToken));
        }

        /// <summary>
        /// Finds a profile created earlier for this role by its GetProfileName name. It must have
        /// URIs, be valid and free, and have the matching source and an encoder. For video, no used
        /// profile may hold the encoder. For audio, only a used profile that also carries an audio
        /// stream id blocks it.
        /// </summary>
        private ProfileWrraper FindASProfile(string sourceToken, SourceType sourceType, ASEncodingType encodingType)
        {
            if(profiles == null)
                return null;

            return profiles.Where(profileW =>
            {
                if (profileW.profile.Name == GetProfileName(encodingType))
                {
                    if (!profileW.profile.Uris.IsEmpty() && profileW.Valid && !profileW.Used)
                    {
                        switch (sourceType)
                        {
                            case SourceType.VideoSource:
                                     return (profileW.profile.VideoSourceConfiguration?.SourceToken == sourceToken) && 
                                            (profileW.profile.VideoEncoderConfiguration != null) &&
                                            !profiles.Any(x => x.Used && x.profile.VideoEncoderConfiguration != null && x.profile.VideoEncoderConfiguration.Token == profileW.profile.VideoEncoderConfiguration.Token);

                            case SourceType.AudioSource:
                                     return (profileW.profile.AudioSourceConfiguration?.SourceToken == sourceToken) &&
                                            (profileW.profile.AudioEncoderConfiguration != null) &&
                                            !profiles.Any(x => x.Used && x.profile.AudioEncoderConfiguration != null && x.profile.AudioEncoderConfiguration.Token == profileW.profile.AudioEncoderConfiguration.Token && x.profile.AudioStreamId.HasValue);
                        }
                    }
                }

                return false;
            }).FirstOrDefault();
        }

        /// <summary>
        /// Called from Start before any lookup; a null array leaves the list unchanged.
        /// </summary>
        protected void InitProfiles(Profile[] deviceProfiles)
        {
            if (deviceProfiles == null)
                return;

            foreach (var prof in deviceProfiles)
            {
                profiles.Add(new ProfileWrraper(prof));
            }
        }

        /// <summary>
        /// Returns every known profile, selected or not, including ones created during this run.
        /// </summary>
        public Profile[] GetProfiles()
        {
            List<Profile> list = new List<Profile>();

            foreach (var prof in profiles)
                list.Add(prof.profile);

            return list.ToArray();
        }

        /// <summary>
        /// Returns a copy of the selected list, so later changes to the list do not affect the
        /// caller's array.
        /// </summary>
        public Profile[] GetCreatedProfiles()
        {
            return selectedProfiles.ToArray();
        }
    }
}
