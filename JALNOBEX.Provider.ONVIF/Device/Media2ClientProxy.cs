/*
 * Wraps the Media2 service of one ONVIF device behind IMediaClientProxy, converting between the
 * device's contract types and the program's common types. Each operation builds its request inside
 * a lambda and hands that lambda, with an operation name, to DispatchMedia2, which forwards both
 * to the DeviceWCFClient's Media2DispatchAsync. The lambda stores the reply in a local variable;
 * after the await, the method checks that variable for null and converts it with
 * ToCommonType-style extensions. Profile reads also fill in stream URIs by calling GetStreamUri
 * once per protocol. Setters for the video encoder, audio encoder, audio decoder and audio output
 * first read the current configuration by token, merge the caller's values into it, and send the
 * merged object.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;

using JALNOBEX.Log;

using JALNOBEX.NVR.Types;

using VideoSourceConfiguration = JALNOBEX.Common.Types.VideoSourceConfiguration;
using VideoSourceConfigurationOptions = JALNOBEX.Common.Types.VideoSourceConfigurationOptions;
using JALNOBEX.NVR.Types.Extensions.Onvif;

using Onvif2 = JALNOBEX.Onvif.Contract.Media2;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Common.Utilities;

namespace JALNOBEX.Provider.ONVIF.Device
{
    using Onvif = JALNOBEX.Onvif.Contract.Types;
    using Common = JALNOBEX.Common.Types;

    /// <summary>
    /// Holds only the client and logger given to the constructor and caches nothing, so every read
    /// goes back to the device. Every public member runs through DispatchMedia2.
    /// </summary>
    internal class Media2ClientProxy : IMediaClientProxy
    {
        /// <summary>
        /// The first argument receives the live Media2Client and returns the Task to await. The
        /// second is a label; each caller in this class passes its own operation name.
        /// </summary>
        public delegate Task DlgDispatch(Func<Onvif2.Media2Client, Task> func, string ExMsg);

        /// <summary>
        /// Used only for the warnings in GetProfiles and GetStreamUri(string,
        /// CommunicationProtocol). Neither method rethrows after logging.
        /// </summary>
        private ILogger log;

        /// <summary>
        /// Stores both arguments as given, with no checks. Nothing else is initialised, so the
        /// instance is ready for use right after construction.
        /// </summary>
        public Media2ClientProxy(DeviceWCFClient wcfClient, ILogger log)
        {
            WcfClient = wcfClient;
            this.log = log;
        }

        /// <summary>
        /// Carries out the Media2 calls and also supplies EndPoint, the host text written into
        /// warning messages.
        /// </summary>
        private DeviceWCFClient WcfClient { get; set; }

        /// <summary>
        /// Expression-bodied, so a new delegate bound to WcfClient.Media2DispatchAsync is created
        /// on every read. Each call goes through the client held at that moment.
        /// </summary>
        private DlgDispatch DispatchMedia2 => new DlgDispatch(WcfClient.Media2DispatchAsync);

        #region media2

        /// <summary>
        /// set synchronization point for the profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public Task SetSynchronizationPoint(string profileToken)
        {
            // Returns the dispatch Task without awaiting it here, so any failure surfaces when the
            // caller awaits.
            return DispatchMedia2((Onvif2.Media2Client dispatcher) =>
            {
                return dispatcher.SetSynchronizationPoint(profileToken);
            }, "SetSynchronizationPoint");
        }

        #region Profiles

        /// <summary>
        /// get profil by token (StreamSetup)
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<Profile> GetProfile(string profileToken)
        {
            // Assigned inside the lambda and read after the await. If the lambda never assigns it,
            // it stays null and the method returns null.
            Onvif.GetProfilesResponse1 mediaProfile = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Asks for the one profile matching profileToken, with type "All", so the reply
                // carries the profile's full configuration set.
                var request = new Onvif.GetProfilesRequest1(profileToken, new string[] { "All" });
                mediaProfile = await dispatcher.GetProfiles(request);
            }, "GetProfile");

            // If the reply or its Profiles array is null, profile becomes null. If the device
            // returns several profiles, only the first is converted. First throws on an empty
            // array.
            Profile profile = mediaProfile?.Profiles?.First()?.ToCommonType(ProviderIdentifier.Onvif);

            //Profile Uri
            if (profile != null)
            {
                // Adds the UDP, RTSP and HTTP URIs through three sequential lookups. Unlike in
                // GetProfiles, nothing catches an exception here, so a failure propagates to the
                // caller.
                profile.Uris = await GetStreamUri(profile.Token);
            }
            return profile;
        }

        /// <summary>
        /// get all profiles
        /// </summary>
        /// <returns></returns>
        public async Task<Profile[]> GetProfiles(string devToken)
        {
            // Filled by the lambda; a null value after the await leads to the empty-array return
            // below.
            Onvif.GetProfilesResponse1 res = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // With a null devToken the request carries no token and type "All". Otherwise the
                // one-argument request form is sent with devToken and no type list.
                res = await dispatcher.GetProfiles(devToken == null ? new Onvif.GetProfilesRequest1(null, new string[] { "All" }) : new Onvif.GetProfilesRequest1(devToken));
            }, "GetProfiles");

            // A null response or a missing Profiles array gives an empty array.
            if (res?.Profiles == null || !res.Profiles.Any())
                return Array.Empty<Profile>();

            // Profiles with a null or empty token are dropped. For example, a reply of three
            // profiles where one has token "" leaves two, and the warning below is logged once.
            Onvif.MediaProfile[] profiles = res.Profiles.Where(p => !string.IsNullOrEmpty(p.token)).ToArray();
            if (profiles.Length != res.Profiles.Length)
                log.Warn("MediaClient - GetProfiles, Contains profile with empty token, the profile will be ignore. host:{0}", WcfClient.EndPoint);

            // Converts each kept device profile to the common Profile type through
            // ParallelConvert.
            Profile[] retVal = profiles.ParallelConvert((prof) => prof.ToCommonType(ProviderIdentifier.Onvif));

            // URIs are fetched one profile at a time. Each GetStreamUri(string) makes three
            // protocol lookups, so five profiles cost fifteen dispatched calls.
            foreach (Profile p in retVal)
                try
                {
                    // An exception from the lookup is swallowed. That profile keeps whatever Uris
                    // value the conversion gave it, and the loop moves on to the next profile.
                    p.Uris = await GetStreamUri(p.Token);
                }
                catch { }  //! might onvif not have streaming? ignore it

            // Returns the converted profiles even when some URI lookups failed.
            return retVal;
        }

        #endregion

        #region StreamUris

        /// <summary>
        /// Get stream uri for libvlc (UDP,RTSP or HTTP)
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<StreamingUris> GetStreamUri(string profileToken)
        {
            // UDP is requested first, then RTSP, each awaited in turn. The protocol lookup returns
            // null after a logged failure and "" for a null reply. Both become a null Uri below.
            string udpUri = await GetStreamUri(profileToken, CommunicationProtocol.RTP_UDP);
            string rtspUri = await GetStreamUri(profileToken, CommunicationProtocol.RTSP);
            StreamingUris uri = new StreamingUris()
            {
                udpUri = string.IsNullOrEmpty(udpUri) ? null : new Uri(udpUri),
                rtspUri = string.IsNullOrEmpty(rtspUri) ? null : new Uri(rtspUri),
            };

            // Requested after the UDP/RTSP object is built. An empty or null result returns that
            // object with both HTTP fields left unset.
            string httpUri = await GetStreamUri(profileToken, CommunicationProtocol.HTTP);
            if (String.IsNullOrEmpty(httpUri))
                return uri;

            if (httpUri.IsHttps())
                uri.httpsUri = string.IsNullOrEmpty(httpUri) ? null : new Uri(httpUri);
            else
                uri.httpUri = string.IsNullOrEmpty(httpUri) ? null : new Uri(httpUri);

            // The result may have all four fields null if every lookup failed or came back empty.
            return uri;
        }

        /// <summary>
        /// Get stream uri for libvlc (UDP,RTSP or HTTP)
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<string> GetStreamUri(string profileToken, CommunicationProtocol protocol)
        {
            // Filled by the dispatched lambda. Null after the await is treated as a reply with no
            // URI.
            Onvif.GetStreamUriResponse mediaUri = null;
            // Default protocol string, kept for any enum value not matched in the switch below.
            string stProtocol = "RtspUnicast";
            // Maps the common enum to Media2 protocol strings: RTSP to "RTSP", HTTP to
            // "RtspOverHttp", RTP_UDP to "RtspUnicast" and RTP_MULTICAST to "RtspMulticast".
            switch (protocol)
            {
                case CommunicationProtocol.RTSP:
                    stProtocol = "RTSP";
                    break;
                case CommunicationProtocol.HTTP:
                    stProtocol = "RtspOverHttp";
                    break;
                case CommunicationProtocol.RTP_UDP:
                    stProtocol = "RtspUnicast";
                    break;
                case CommunicationProtocol.RTP_MULTICAST:
                    stProtocol = "RtspMulticast";
                    break;
            }

            // Only this method catches dispatch failures and turns them into a return value. A
            // failed protocol therefore does not stop the other lookups in GetStreamUri(string).
            try
            {
               
                await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
                {
                    // The request takes the protocol string first and the profile token second.
                    var request = new Onvif.GetStreamUriRequest(stProtocol,profileToken);
                    mediaUri = await dispatcher.GetStreamUri(request);
                },"GetStreamUri");

                // A null reply gives an empty string, which differs from the null returned after
                // an exception. GetStreamUri(string) treats both as no URI.
                if (mediaUri == null)
                    return string.Empty;
            }
            catch (Exception ex)
            {
                // Logs the protocol, profile token, host and exception message, then returns null
                // instead of rethrowing.
                log.Warn($"MediaClient - GetStreamUri, {protocol} for profile {profileToken}  - Error host:{WcfClient.EndPoint} ex:{ex.Message}");
                return null;
            }

            // The device's URI text is passed through RemoveUrlIpv6ScopeId before being returned.
            return mediaUri.Uri.RemoveUrlIpv6ScopeId();
        }

        #endregion

        /// <summary>
        /// Reads the Media2 service capabilities and flattens them into MediaCapabilities. Missing
        /// sections give false or null rather than an exception.
        /// </summary>
        public async Task<MediaCapabilities> GetMediaCapabilities()
        {

            Onvif.Capabilities21 serviceCapRes = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                serviceCapRes = await dispatcher.GetServiceCapabilities();
            }, "GetServiceCapabilities");

            
            // A null reply returns null rather than an object filled with defaults, so callers
            // must check for null.
            if (serviceCapRes == null)
                return null;

            MediaCapabilities retVal = new MediaCapabilities();
            // Set only when ProfileCapabilities exists and MaximumNumberOfProfilesSpecified is
            // true. Otherwise it is null, so a device that omits the value differs from one that
            // reports zero.
            retVal.MaximumNumberOfProfiles = serviceCapRes.ProfileCapabilities?.MaximumNumberOfProfilesSpecified == true ? serviceCapRes.ProfileCapabilities.MaximumNumberOfProfiles : (int?)null;
            // True only when the device marks rotation as specified and also sets it true.
            retVal.Rotation = serviceCapRes.RotationSpecified && serviceCapRes.Rotation;
            // Each streaming flag is true only when StreamingCapabilities is present and the flag
            // is true; a missing section makes all three false.
            retVal.RTP_RTSP_TCP = serviceCapRes.StreamingCapabilities?.RTP_RTSP_TCP == true;
            // The common RTP_TCP flag takes its value from the device's RTSPStreaming capability.
            retVal.RTP_TCP = serviceCapRes.StreamingCapabilities?.RTSPStreaming == true;
            retVal.RTPMulticast = serviceCapRes.StreamingCapabilities?.RTPMulticast == true;

            return retVal;
        }

        #region Compatible Configurations (By Profile)


        /// <summary>
        /// get all compatible video sources for the profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken)
        {
            // Filled inside the lambda; null after the await leads to an empty array.
            Onvif.GetVideoSourceConfigurationsResponse1 configurations = null;

            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The two-argument form takes the configuration token first and the profile token
                // second. A null configuration token with a profile token asks for the
                // configurations compatible with that profile.
                configurations = await dispatcher.GetVideoSourceConfigurations(new Onvif.GetVideoSourceConfigurationsRequest1(null, profileToken));
            }, "GetCompatibleVideoSourceConfigurations");

            // An empty array, not null, is returned when the device gives no reply, so callers can
            // iterate without a check.
            if (configurations == null)
                return Array.Empty<VideoSourceConfiguration>();

            // Each device configuration is converted to the common type by ParallelConvert.
            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get all compatible audio encoders for the profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken)
        {
            // Same pattern as the video source lookup, but for audio encoders compatible with
            // profileToken.
            Onvif.GetAudioEncoderConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Configuration token null, profile token set, so the device filters by
                // compatibility with the profile.
                configurations = await dispatcher.GetAudioEncoderConfigurations(new Onvif.GetAudioEncoderConfigurationsRequest1(null, profileToken));
            }, "GetCompatibleAudioEncoderConfigurations");

            // A missing reply yields an empty array.
            if (configurations == null)
                return Array.Empty<AudioEncoderConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get all compatible audio decoders for the profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken)
        {
            // Fetches the audio source configurations compatible with profileToken.
            Onvif.GetAudioSourceConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Compatibility query: no configuration token, profile token only.
                configurations = await dispatcher.GetAudioSourceConfigurations(new Onvif.GetAudioSourceConfigurationsRequest1(null, profileToken));
            }, "GetCompatibleAudioSourceConfigurations");

            // A null reply becomes an empty array.
            if (configurations == null)
                return Array.Empty<AudioSourceConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get all compatible video encoders for the profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken)
        {
            // Fetches the video encoder configurations that can be used with profileToken.
            Onvif.GetVideoEncoderConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The request is built before the call, with the configuration token null and the
                // profile token set.
                var request = new Onvif.GetVideoEncoderConfigurationsRequest1(null, profileToken);
                configurations = await dispatcher.GetVideoEncoderConfigurations(request);
            }, "GetCompatibleVideoEncoderConfigurations");

            // A null reply returns an empty array rather than null.
            if (configurations == null)
                return Array.Empty<VideoEncoderConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        #endregion

        #region Get Configuration

        /// <summary>
        /// get video source configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>VideoSource array</returns>
        public async Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken, string configurationToken)
        {
            // Filled by the lambda below; read only after the dispatch completes.
            Onvif.GetVideoSourceConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // A non-null devToken takes precedence and configurationToken is then ignored.
                // With both null, the two-argument form is sent with neither token set.
                configurations = await dispatcher.GetVideoSourceConfigurations(
                    devToken !=null ?
                    new Onvif.GetVideoSourceConfigurationsRequest1(devToken) :
                    new Onvif.GetVideoSourceConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetVideoSourceConfigurations");


            // No reply gives an empty array.
            if (configurations == null)
                return Array.Empty<VideoSourceConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get Video Encoder Configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>VideoEncoderConfiguration array</returns>
        public async Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken, string configurationToken)
        {
            // Same selection rule as the video source lookup: devToken wins over
            // configurationToken.
            Onvif.GetVideoEncoderConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // devToken goes through the one-argument form; otherwise configurationToken is
                // sent with a null profile token.
                configurations = await dispatcher.GetVideoEncoderConfigurations(
                    devToken != null ?
                    new Onvif.GetVideoEncoderConfigurationsRequest1(devToken) :
                    new Onvif.GetVideoEncoderConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetVideoEncoderConfigurations");


            // A null reply returns an empty array.
            if (configurations == null)
                return Array.Empty<VideoEncoderConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }


        /// <summary>
        /// get Audio source configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>AudioSources array</returns>
        public async Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken, string configurationToken)
        {
            // Audio source lookup by device token or configuration token, devToken taking
            // precedence.
            Onvif.GetAudioSourceConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Selects the request form by whether devToken is null.
                configurations = await dispatcher.GetAudioSourceConfigurations(
                    devToken != null ?
                    new Onvif.GetAudioSourceConfigurationsRequest1(devToken) :
                    new Onvif.GetAudioSourceConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetAudioSourceConfigurations");

            // A null reply returns an empty array.
            if (configurations == null)
                return Array.Empty<AudioSourceConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get Audio out configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>AudioOut array</returns>
        public async Task<AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken, string configurationToken)
        {
            // Audio output lookup; a non-null devToken overrides configurationToken.
            Onvif.GetAudioOutputConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // devToken uses the one-argument form, else configurationToken with no profile
                // token.
                configurations = await dispatcher.GetAudioOutputConfigurations(
                    devToken != null ?
                    new Onvif.GetAudioOutputConfigurationsRequest1(devToken) :
                    new Onvif.GetAudioOutputConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetAudioOutputConfigurations");
            
            // Returns an empty array on a null reply.
            if (configurations == null)
                return Array.Empty<AudioOutputConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get Audio decoder configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>AudioDecoderConfiguration array</returns>
        public async Task<AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken, string configurationToken)
        {
            // Audio decoder lookup, with the same devToken-first selection.
            Onvif.GetAudioDecoderConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The request form is chosen by devToken, as in the other configuration lookups.
                configurations = await dispatcher.GetAudioDecoderConfigurations(
                    devToken != null ?
                    new Onvif.GetAudioDecoderConfigurationsRequest1(devToken) :
                    new Onvif.GetAudioDecoderConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetAudioDecoderConfigurations");


            // A null reply becomes an empty array.
            if (configurations == null)
                return Array.Empty<AudioDecoderConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        /// <summary>
        /// get Audio encoder configurations by dev or config token
        /// </summary>
        /// <param name="token">Device/Config token</param>
        /// <returns>AudioEncoderConfiguration array</returns>
        public async Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken, string configurationToken)
        {
            // Audio encoder lookup by device or configuration token.
            Onvif.GetAudioEncoderConfigurationsResponse1 configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // devToken, when set, overrides configurationToken.
                configurations = await dispatcher.GetAudioEncoderConfigurations(
                    devToken != null ?
                    new Onvif.GetAudioEncoderConfigurationsRequest1(devToken) :
                    new Onvif.GetAudioEncoderConfigurationsRequest1(configurationToken, null)
                    );
            }, "GetAudioEncoderConfigurations");

            // Empty array when the device returns nothing.
            if (configurations == null)
                return Array.Empty<AudioEncoderConfiguration>();

            return configurations.Configurations.ParallelConvert(cfg => cfg.ToCommonType());
        }

        #endregion

        #region Configurations Options


        /// <summary>
        /// get options for the given audio encoder configuration + profile 
        /// </summary>
        /// <param name="configurationToken"></param>
        /// <param name="profileToken"></param>
        /// <returns>AudioEncoderConfigurationOptions</returns>
        public async Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken)
        {
            // Stays null unless the reply and its Options are both present.
            AudioEncoderConfigurationOptions conf = null;
            Onvif.GetAudioEncoderConfigurationOptionsResponse configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The request takes the configuration token first and the profile token second.
                var request = new Onvif.GetAudioEncoderConfigurationOptionsRequest(configurationToken, profileToken);
                configurations = await dispatcher.GetAudioEncoderConfigurationOptions(request);
            }, "GetAudioEncoderConfigurationOptions");

            // The null-conditional on Options also covers a reply without options, so conf stays
            // null in that case too.
            if (configurations != null)
                conf = configurations?.Options?.ToCommonType();

            return conf;
        }
        /// <summary>
        /// Fetches decoder options for the configuration and profile tokens, converting them with
        /// Enc2DecToCommonType; null when the reply or its Options is missing.
        /// </summary>
        public async Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken)
        {
            AudioDecoderConfigurationOptions conf = null;
            Onvif.GetAudioDecoderConfigurationOptionsResponse configurations = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                var request = new Onvif.GetAudioDecoderConfigurationOptionsRequest(configurationToken, profileToken);
                configurations = await dispatcher.GetAudioDecoderConfigurationOptions(request);
            }, "GetAudioDecoderConfigurationOptions");


            // Converted with Enc2DecToCommonType rather than ToCommonType, and only when the reply
            // is present.
            if (configurations != null)
                conf = configurations?.Options?.Enc2DecToCommonType();
            
            return conf;
        }
        /// <summary>
        /// Returns the audio source options for the configuration and profile tokens, or null when
        /// no reply arrives.
        /// </summary>
        public async Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken)
        {
            AudioSourceConfigurationOptions conf = null;
            Onvif.AudioSourceConfigurationOptions audSrcConfOpt = null;

            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // This client overload takes the two tokens directly and returns the options
                // object itself rather than a response wrapper.
                audSrcConfOpt = await dispatcher.GetAudioSourceConfigurationOptions(configurationToken, profileToken);
            }, "GetAudioSourceConfigurationOptions");

            // Converted only when the device returned options; otherwise conf stays null.
            if (audSrcConfOpt != null)
                conf = audSrcConfOpt.ToCommonType();
            
            return conf;
        }

        /// <summary>
        /// Fetches audio output options for the configuration and profile tokens.
        /// </summary>
        public async Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken)
        {
            Onvif.AudioOutputConfigurationOptions audOutOpt = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The typed overload takes both tokens directly and returns the options object.
                audOutOpt = await dispatcher.GetAudioOutputConfigurationOptions(configurationToken, profileToken);
            }, "GetAudioOutputConfigurationOptions");

            // The reply is handed straight to ToCommonType, with no null branch in this method.
            return audOutOpt.ToCommonType();
        }
        /// <summary>
        /// Returns video encoder options for the configuration and profile tokens; null when either
        /// the reply or its Options is absent.
        /// </summary>
        public async Task<VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken)
        {
            Onvif.GetVideoEncoderConfigurationOptionsResponse vidEncConfOpt = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                var request = new Onvif.GetVideoEncoderConfigurationOptionsRequest(configurationToken, profileToken);
                // The reply wraps the options in an Options property, unlike the source and output
                // overloads that return the options object.
                vidEncConfOpt = await dispatcher.GetVideoEncoderConfigurationOptions(request);
            }, "GetVideoEncoderConfigurationOptions");

            // A null reply returns null before any conversion is attempted.
            if (vidEncConfOpt == null)
                return null;

            return vidEncConfOpt?.Options?.ToCommonType();
        }
        
        /// <summary>
        /// Returns video source options for the configuration and profile tokens, or null when the
        /// device returns nothing.
        /// </summary>
        public async Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken)
        {
            VideoSourceConfigurationOptions conf = null;
            Onvif.VideoSourceConfigurationOptions vidSrcConfOpt = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The typed overload takes both tokens and returns the options object directly.
                vidSrcConfOpt = await dispatcher.GetVideoSourceConfigurationOptions(configurationToken, profileToken);
            }, "GetVideoSourceConfigurationOptions");

            // Converted only when present; conf otherwise remains null.
            if (vidSrcConfOpt != null)
                conf = vidSrcConfOpt.ToCommonType();

            return conf;
        }

        #endregion

        #region Setup Configurations

        /// <summary>
        /// set video encoder configuration
        /// </summary>
        /// <param name="configurationToken">Video Encoder Configuration</param>
        /// <returns></returns>
        public async Task SetVideoEncoderConfiguration(VideoEncoderConfiguration veConf)
        {
            // Read, merge and write all run inside one dispatched lambda under one label. If the
            // read throws, nothing is written.
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Looks up the current configuration by veConf.Token alone, with no profile token.
                var e = await dispatcher.GetVideoEncoderConfigurations(new Onvif.GetVideoEncoderConfigurationsRequest1(veConf.Token, null));

                // A null reply or array leaves enc null before the merge. An empty array makes
                // First throw.
                Onvif.VideoEncoder2Configuration enc = e?.Configurations?.First();

                // Marge combines veConf with the device's current encoder configuration, and the
                // merged object is what gets sent.
                Onvif.VideoEncoder2Configuration conf = veConf.Marge(enc, false);

                // Sends the merged configuration, so fields the caller did not set can carry the
                // device's current values instead of defaults.
                await dispatcher.SetVideoEncoderConfiguration(conf);
            }, "SetVideoEncoderConfiguration");
        }

        /// <summary>
        /// set video source configuration
        /// </summary>
        /// <param name="configurationToken">Video Source Configuration</param>
        /// <returns></returns>
        public Task SetVideoSourceConfiguration(VideoSourceConfiguration vsConf)
        {
            // Converted before dispatch, outside any Task, so an exception from ToOnvif is thrown
            // by this call itself. No current configuration is read first, unlike the encoder
            // setters.
            var conf = vsConf.ToOnvif(false);
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Sends the converted object as it is.
                await dispatcher.SetVideoSourceConfiguration(conf);
            }, "SetVideoSourceConfiguration");
        }

        /// <summary>
        /// set audio source configuration
        /// </summary>
        /// <param name="configurationToken">Audio Source Configuration</param>
        /// <returns></returns>
        public Task SetAudioSourceConfiguration(AudioSourceConfiguration asConf)
        {
            // As with the video source, conversion happens eagerly, and there is no read-and-merge
            // step.
            var conf = asConf.ToOnvif(false);
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Sends the converted audio source configuration directly.
                await dispatcher.SetAudioSourceConfiguration(conf);
            }, "SetAudioSourceConfiguration");
        }

        /// <summary>
        /// set audio decoder configuration
        /// </summary>
        /// <param name="configurationToken">Audio Decoder Configuration</param>
        /// <returns></returns>
        public async Task SetAudioDecoderConfiguration(AudioDecoderConfiguration adConf)
        {
            // The read and the write share one dispatched lambda, so a failed read stops the
            // update.
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Current decoder configuration is looked up by adConf.Token only.
                var e = await dispatcher.GetAudioDecoderConfigurations(new Onvif.GetAudioDecoderConfigurationsRequest1(adConf.Token, null));

                // First throws on an empty array; a null reply or array leaves dec null.
                Onvif.AudioDecoderConfiguration dec = e?.Configurations?.First();

                // This Marge overload takes only the device configuration, with no second
                // argument.
                Onvif.AudioDecoderConfiguration conf = adConf.Marge(dec);

                // Writes the merged decoder configuration back to the device.
                await dispatcher.SetAudioDecoderConfiguration(conf);
            }, "SetAudioDecoderConfiguration");
        }

        /// <summary>
        /// set audio encoder configuration
        /// </summary>
        /// <param name="configurationToken">Audio Encoder Configuration</param>
        /// <returns></returns>
        public async Task SetAudioEncoderConfiguration(AudioEncoderConfiguration aeConf)
        {
            // Read-merge-write in one dispatch, matching the video encoder setter.
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Fetches the current encoder configuration by aeConf.Token with no profile token.
                var e = await dispatcher.GetAudioEncoderConfigurations(new Onvif.GetAudioEncoderConfigurationsRequest1(aeConf.Token, null));

                // A null reply or array gives null; an empty array makes First throw.
                Onvif.AudioEncoder2Configuration enc = e?.Configurations?.First();

                // Merges the caller's values over the device's current encoder configuration
                // before writing.
                Onvif.AudioEncoder2Configuration conf = aeConf.Marge(enc, false);

                // Sends the merged configuration.
                await dispatcher.SetAudioEncoderConfiguration(conf);
            }, "SetAudioEncoderConfiguration");
        }


        /// <summary>
        /// set audio output configuration
        /// </summary>
        /// <param name="configurationToken">Audio Out Configuration</param>
        /// <returns></returns>
        public async Task SetAudioOutputConfiguration(AudioOutputConfiguration aoConf)
        {
            // Output update also reads the current configuration first inside the same lambda.
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Looked up by aoConf.Token alone.
                var e = await dispatcher.GetAudioOutputConfigurations(new Onvif.GetAudioOutputConfigurationsRequest1(aoConf.Token, null));

                // Named enc but holds the current audio output configuration; null when the reply
                // or array is null.
                Onvif.AudioOutputConfiguration enc = e?.Configurations?.First();

                // Merged through the single-argument Marge overload.
                Onvif.AudioOutputConfiguration conf = aoConf.Marge(enc);

                // Writes the merged output configuration.
                await dispatcher.SetAudioOutputConfiguration(conf);
            }, "SetAudioOutputConfiguration");
        }

        #endregion

        #region profile

        /// <summary>
        /// create new profile
        /// </summary>
        /// <param name="name"></param>
        /// <param name="token"></param>
        public async Task<Profile> CreateProfile(string name, string token)
        {
            // Stays null when the device returns no reply, so callers must check for null.
            Profile retVal = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The cast selects the constructor overload taking ConfigurationRef[], so the new
                // profile is requested with a name and no configuration references.
                var profile = await dispatcher.CreateProfile(new Onvif.CreateProfileRequest(name, (Onvif.ConfigurationRef[])null));
                // The returned Profile takes its Token from the reply and its Name from the
                // argument. Its Uris and configurations are not fetched.
                if (profile != null)
                    retVal = new Profile() { Token = profile.Token, Name = name };
            }, "CreateProfile");

            return retVal;
        }

        /// <summary>
        /// drop profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task DeleteProfile(string profileToken)
        {
            // Returns the dispatch Task directly; failures surface when the caller awaits.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                await dispatcher.DeleteProfile(profileToken);
            }, "DeleteProfile");
        }


        #endregion

        #region configuration setup


        /// <summary>
        /// add video source to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddVideoSourceConfiguration(string profileToken, string configurationToken)
        {
            // Each Add method sends a single typed reference to one profile. These methods differ
            // only in the Type string and the label.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Profile token first, null second argument, then one reference of type
                // "VideoSource" with the given token.
                await dispatcher.AddConfiguration(new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "VideoSource", Token = configurationToken } }));
            }, "AddVideoSourceConfiguration");
        }

        /// <summary>
        /// add audio source to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddAudioSourceConfiguration(string profileToken, string configurationToken)
        {
            // Attaches the audio source configuration identified by configurationToken.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // One "AudioSource" reference; nothing else in the profile is named in the
                // request.
                await dispatcher.AddConfiguration(new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioSource", Token = configurationToken } }));
            }, "AddAudioSourceConfiguration");
        }

        /// <summary>
        /// add video encoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddVideoEncoderConfiguration(string profileToken, string configurationToken)
        {
            // Attaches a video encoder to the profile.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single "VideoEncoder" reference carrying the configuration token.
                var request = new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "VideoEncoder", Token = configurationToken } });
               await dispatcher.AddConfiguration(request);
            }, "AddVideoEncoderConfiguration");
        }
        
        /// <summary>
        /// Add additional Video encoder configuration to profile
        /// </summary>
        /// <param name="profileToken">ProfileToken</param>
        /// <param name="configurationToken">The Video Encoder Token</param>
        public Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken)
        {
            // Sends the same request as AddVideoEncoderConfiguration; only the dispatch label
            // differs.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // One "VideoEncoder" reference with configurationToken.
                await dispatcher.AddConfiguration(new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "VideoEncoder", Token = configurationToken } }));
            }, "AddUnusedVideoEncoderConfiguration");
        }

        /// <summary>
        /// add audio encoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddAudioEncoderConfiguration(string profileToken, string configurationToken)
        {
            // Attaches an audio encoder configuration.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single "AudioEncoder" reference.
                var request = new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioEncoder", Token = configurationToken } });
                await dispatcher.AddConfiguration(request);
            }, "AddAudioEncoderConfiguration");
        }

        /// <summary>
        /// add audio out to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddAudioOutputConfiguration(string profileToken, string configurationToken)
        {
            // Attaches an audio output configuration.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single "AudioOutput" reference.
                var request = new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioOutput", Token = configurationToken } });
                await dispatcher.AddConfiguration(request);
            }, "AddAudioOutputConfiguration");
        }

        /// <summary>
        /// add audio decoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddAudioDecoderConfiguration(string profileToken, string configurationToken)
        {
            // Attaches an audio decoder configuration.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single "AudioDecoder" reference.
                var request = new Onvif.AddConfigurationRequest(profileToken, null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioDecoder", Token = configurationToken } });
                await dispatcher.AddConfiguration(request);
            }, "AddAudioDecoderConfiguration");
        }

        /// <summary>
        /// add ptz to profile
        /// </summary>
        /// <param name="profileToken"></param>
        /// <param name="configurationToken"></param>
        public Task AddPTZConfiguration(string profileToken, string configurationToken)
        {
            // Attaches a PTZ configuration.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single "PTZ" reference with the configuration token.
                var request = new Onvif.AddConfigurationRequest(profileToken,null, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "PTZ", Token = configurationToken } });
                await dispatcher.AddConfiguration(request);
            }, "AddPTZConfiguration");
        }

        /// <summary>
        /// remove video encoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveVideoEncoderConfiguration(string profileToken)
        {
            // Removals send type-only references with no Token, so the profile token and the Type
            // string decide what is detached.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Removes only the video encoder from the profile.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "VideoEncoder" } });
                await dispatcher.RemoveConfiguration(request);
            }, "RemoveVideoEncoderConfiguration");
        }

        /// <summary>
        /// remove video source to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveVideoSourceConfiguration(string profileToken)
        {
            // Removes the video encoder and the video source in one request.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // "VideoEncoder" is listed before "VideoSource", so a caller removing the source
                // also loses the profile's video encoder.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "VideoEncoder" }, new Onvif.ConfigurationRef() { Type = "VideoSource" } });
               await dispatcher.RemoveConfiguration(request);
            }, "RemoveVideoSourceConfiguration");
        }

        /// <summary>
        /// remove audio encoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveAudioEncoderConfiguration(string profileToken)
        {
            // Removes only the audio encoder from the profile.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single type-only "AudioEncoder" reference.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioEncoder" } });
                await dispatcher.RemoveConfiguration(request);
            }, "RemoveAudioEncoderConfiguration");
        }

        /// <summary>
        /// remove audio source to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveAudioSourceConfiguration(string profileToken)
        {
            // Removes both the audio encoder and the audio source.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The encoder reference comes first, then the source, both in one request.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioEncoder" }, new Onvif.ConfigurationRef() { Type = "AudioSource" } });
                await dispatcher.RemoveConfiguration(request);
            }, "RemoveAudioSourceConfiguration");
        }

        /// <summary>
        /// remove audio out to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveAudioOutputConfiguration(string profileToken)
        {
            // Removes the audio decoder together with the audio output.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // "AudioDecoder" and "AudioOutput" are sent together in one request.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioDecoder" }, new Onvif.ConfigurationRef() { Type = "AudioOutput" } });
                await dispatcher.RemoveConfiguration(request);
            }, "RemoveAudioOutputConfiguration");
        }

        /// <summary>
        /// remove audio decoder to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemoveAudioDecoderConfiguration(string profileToken)
        {
            // Removes only the audio decoder.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single type-only "AudioDecoder" reference.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "AudioDecoder" } });
                await dispatcher.RemoveConfiguration(request);
            }, "RemoveAudioDecoderConfiguration");
        }

        /// <summary>
        /// remove ptz to profile
        /// </summary>
        /// <param name="profileToken"></param>
        public Task RemovePTZConfiguration(string profileToken)
        {
            // Removes the PTZ configuration from the profile.
            return DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Single type-only "PTZ" reference.
                var request = new Onvif.RemoveConfigurationRequest(profileToken, new Onvif.ConfigurationRef[] { new Onvif.ConfigurationRef() { Type = "PTZ" } });
                await dispatcher.RemoveConfiguration(request); 
            }, "RemovePTZConfiguration");
        }

        #endregion

        /// <summary>
        /// Asks the device how many encoder instances the video source configuration supports, in
        /// total and per codec. Returns null when there is no reply.
        /// </summary>
        public async Task<Common.VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string sourceConfigToken)
        {
            Onvif.EncoderInstanceInfo res = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // The overload takes the source configuration token directly and returns the
                // instance info object.
                res = await dispatcher.GetVideoEncoderInstances(sourceConfigToken);
            }, "GetGuaranteedNumberOfVideoEncoderInstances");

            if (res == null)
                return null;

            // Same type as the Common.VideoSourceCapabilities return type, written with its full
            // name. TotalNumberOfStreams is copied from Total.
            JALNOBEX.Common.Types.VideoSourceCapabilities retVal = new JALNOBEX.Common.Types.VideoSourceCapabilities() { TotalNumberOfStreams = res.Total };
            if (res.Codec != null)
            {
                // Each per-codec entry is matched by exact, case-sensitive string, so "h264" is
                // ignored, as are unknown encodings. A repeated encoding overwrites the earlier
                // count. For example, Total 3 with H264=2 and JPEG=1 sets MaxH264Streams 2 and
                // MaxJPEGStreams 1, and leaves H265 and MPEG4 at their defaults.
                foreach (var c in res?.Codec)
                     switch (c.Encoding)
                     {
                         case "H264":
                             retVal.MaxH264Streams = c.Number;
                             break;
                         case "H265":
                             retVal.MaxH265Streams = c.Number;
                             break;
                         case "JPEG":
                             retVal.MaxJPEGStreams = c.Number;
                             break;
                         // The "MPV4-ES" string fills MaxMPEG4Streams.
                         case "MPV4-ES":
                             retVal.MaxMPEG4Streams = c.Number;
                             break;
                     }
            }
            return retVal;
        }

        /// <summary>
        /// get media snapshot uri
        /// </summary>
        /// <param name="profileToken"></param>
        /// <returns></returns>
        public async Task<MediaUri> GetSnapshotUri(string profileToken)
        {
            // Null after the await makes the method return null rather than an empty MediaUri.
            Onvif.GetSnapshotUriResponse configuration = null;
            await DispatchMedia2(async (Onvif2.Media2Client dispatcher) =>
            {
                // Only the profile token is sent.
                configuration = await dispatcher.GetSnapshotUri(new Onvif.GetSnapshotUriRequest(profileToken));
            }, "GetSnapshotUri");

            if (configuration == null)
                return null;
            
            // The URI text passes through RemoveUrlIpv6ScopeId, as the stream URIs do, before
            // being wrapped in MediaUri.
            return new MediaUri() { URI = configuration.Uri.RemoveUrlIpv6ScopeId() };
        }

        #endregion
    }
}
