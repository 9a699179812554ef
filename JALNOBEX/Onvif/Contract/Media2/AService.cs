/*
 * Wraps the Media2 service contract in a WCF client and provides stateless conversions between
 * encoding and profile names and the integer values of the Common enums. Media2Client forwards
 * every call unchanged to its channel and returns the channel's Task, keeping no state of its own
 * beyond ClientBase. StreamEncoding and EncodingProfiles each pair a ToOnvif2 method, which turns
 * an enum value cast to int into one of the name constants, with a ToCommon method that does the
 * reverse using a case-insensitive match. Converting a value one way and then back usually gives
 * the starting value; the exceptions are G711, which comes back as PCMU, and an empty profile
 * name, which becomes None, which ToOnvif2 rejects.
 */
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.Onvif.Contract.Media2
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    /// <summary>
    /// Implements AsyncMedia2Contract itself, so code typed against the contract can use this proxy
    /// or any other implementation.
    /// </summary>
    public class Media2Client : ClientBase<AsyncMedia2Contract>, AsyncMedia2Contract
    {
        /// <summary>
        /// Reads the default endpoint for AsyncMedia2Contract from the application configuration
        /// file.
        /// </summary>
        public Media2Client()
        {
        }
        
        public Media2Client(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// The remoteAddress string overrides only the address of the named endpoint; the binding
        /// and behaviors still come from configuration.
        /// </summary>
        public Media2Client(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public Media2Client(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Builds the endpoint from the given binding and address alone, with no configuration
        /// file.
        /// </summary>
        public Media2Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        
        public Task<Capabilities21> GetServiceCapabilities()
        {
            // The first access to Channel opens the channel factory, so Endpoint and
            // ClientCredentials settings must be in place before the first call. Once the channel
            // faults, later calls on this client fail.
            return Channel.GetServiceCapabilities();
        }
        
        public Task<CreateProfileResponse> CreateProfile(CreateProfileRequest request)
        {
            // Operations that take a request object and return a response object pass both through
            // untouched; the wrapper types are not unpacked here.
            return Channel.CreateProfile(request);
        }
        
        public Task<GetProfilesResponse1> GetProfiles(GetProfilesRequest1 request)
        {
            return Channel.GetProfiles(request);
        }
        
        public Task<AddConfigurationResponse> AddConfiguration(AddConfigurationRequest request)
        {
            return Channel.AddConfiguration(request);
        }
        
        public Task<RemoveConfigurationResponse> RemoveConfiguration(RemoveConfigurationRequest request)
        {
            return Channel.RemoveConfiguration(request);
        }
        
        public Task DeleteProfile(string profileToken)
        {
            // Only the token is sent, and the returned Task carries no value: it completes or
            // faults as the service replies.
            return Channel.DeleteProfile(profileToken);
        }
        
        public Task<GetVideoSourceConfigurationsResponse1> GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest1 request)
        {
            return Channel.GetVideoSourceConfigurations(request);
        }
        
        public Task<GetVideoEncoderConfigurationsResponse1> GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest1 request)
        {
            return Channel.GetVideoEncoderConfigurations(request);
        }
        
        public Task<GetAudioSourceConfigurationsResponse1> GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest1 request)
        {
            return Channel.GetAudioSourceConfigurations(request);
        }
        
        public Task<GetAudioEncoderConfigurationsResponse1> GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest1 request)
        {
            return Channel.GetAudioEncoderConfigurations(request);
        }
        
        public Task<GetAnalyticsConfigurationsResponse> GetAnalyticsConfigurations(GetAnalyticsConfigurationsRequest request)
        {
            return Channel.GetAnalyticsConfigurations(request);
        }
        
        public Task<GetMetadataConfigurationsResponse1> GetMetadataConfigurations(GetMetadataConfigurationsRequest1 request)
        {
            return Channel.GetMetadataConfigurations(request);
        }
        
        public Task<GetAudioOutputConfigurationsResponse1> GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest1 request)
        {
            return Channel.GetAudioOutputConfigurations(request);
        }
        
        public Task<GetAudioDecoderConfigurationsResponse1> GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest1 request)
        {
            return Channel.GetAudioDecoderConfigurations(request);
        }
        
        public Task SetVideoSourceConfiguration(VideoSourceConfiguration Configuration)
        {
            // Each Set method sends the whole configuration object it is given; nothing is merged
            // here with the device's current settings.
            return Channel.SetVideoSourceConfiguration(Configuration);
        }
        
        public Task SetVideoEncoderConfiguration(VideoEncoder2Configuration Configuration)
        {
            return Channel.SetVideoEncoderConfiguration(Configuration);
        }
        
        public Task SetAudioSourceConfiguration(AudioSourceConfiguration Configuration)
        {
            return Channel.SetAudioSourceConfiguration(Configuration);
        }
        
        public Task SetAudioEncoderConfiguration(AudioEncoder2Configuration Configuration)
        {
            return Channel.SetAudioEncoderConfiguration(Configuration);
        }
        
        public Task SetMetadataConfiguration(MetadataConfiguration Configuration)
        {
            return Channel.SetMetadataConfiguration(Configuration);
        }
        
        public Task SetAudioOutputConfiguration(AudioOutputConfiguration Configuration)
        {
            return Channel.SetAudioOutputConfiguration(Configuration);
        }
        
        public Task SetAudioDecoderConfiguration(AudioDecoderConfiguration Configuration)
        {
            return Channel.SetAudioDecoderConfiguration(Configuration);
        }
        
        public Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            // Both tokens are forwarded as given, including null.
            return Channel.GetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public Task<GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request)
        {
            return Channel.GetVideoEncoderConfigurationOptions(request);
        }
        
        public Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            return Channel.GetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public Task<GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request)
        {
            return Channel.GetAudioEncoderConfigurationOptions(request);
        }
        
        public Task<MetadataConfigurationOptions> GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            return Channel.GetMetadataConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            return Channel.GetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public Task<GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request)
        {
            return Channel.GetAudioDecoderConfigurationOptions(request);
        }
        
        public Task<EncoderInstanceInfo> GetVideoEncoderInstances(string ConfigurationToken)
        {
            return Channel.GetVideoEncoderInstances(ConfigurationToken);
        }
        
        public Task<GetStreamUriResponse> GetStreamUri(GetStreamUriRequest request)
        {
            return Channel.GetStreamUri(request);
        }
        
        public Task StartMulticastStreaming(string ProfileToken)
        {
            return Channel.StartMulticastStreaming(ProfileToken);
        }
        
        public Task StopMulticastStreaming(string ProfileToken)
        {
            return Channel.StopMulticastStreaming(ProfileToken);
        }
        
        public Task SetSynchronizationPoint(string ProfileToken)
        {
            return Channel.SetSynchronizationPoint(ProfileToken);
        }
        
        public Task<GetSnapshotUriResponse> GetSnapshotUri(GetSnapshotUriRequest request)
        {
            return Channel.GetSnapshotUri(request);
        }
        
        public Task<GetVideoSourceModesResponse1> GetVideoSourceModes(GetVideoSourceModesRequest1 request)
        {
            return Channel.GetVideoSourceModes(request);
        }
        
        public Task<bool> SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken)
        {
            // Returns the service's bool unchanged.
            return Channel.SetVideoSourceMode(VideoSourceToken, VideoSourceModeToken);
        }

        public Task<GetOSDsResponse1> GetOSDs(GetOSDsRequest1 request)
        {
            return Channel.GetOSDs(request);
        }
        
        public Task<OSDConfigurationOptions> GetOSDOptions(string ConfigurationToken)
        {
            return Channel.GetOSDOptions(ConfigurationToken);
        }
        
        public Task SetOSD(OSDConfiguration OSD)
        {
            return Channel.SetOSD(OSD);
        }
        
        public Task<string> CreateOSD(OSDConfiguration OSD)
        {
            // Returns the string the service sends back, without checking it.
            return Channel.CreateOSD(OSD);
        }
        
        public Task DeleteOSD(string OSDToken)
        {
            return Channel.DeleteOSD(OSDToken);
        }
        
        public Task<GetMasksResponse> GetMasks(GetMasksRequest request)
        {
            return Channel.GetMasks(request);
        }
        
        public Task<MaskOptions> GetMaskOptions(string ConfigurationToken)
        {
            return Channel.GetMaskOptions(ConfigurationToken);
        }
        
        public Task SetMask(Mask Mask)
        {
            return Channel.SetMask(Mask);
        }
        
        public Task<string> CreateMask(Mask Mask)
        {
            // Returns the service's string unchanged, as CreateOSD does.
            return Channel.CreateMask(Mask);
        }
        
        public Task DeleteMask(string Token)
        {
            return Channel.DeleteMask(Token);
        }
    }

    /// <summary>
    /// Maps integer values of VideoEncodingType and AudioEncodingType to the names below and back.
    /// Because one switch holds values from both enums and C# requires distinct case labels, no
    /// video value listed here can equal an audio value.
    /// </summary>
    public static class StreamEncoding
    {
        public const string JPEG = "JPEG";
        /// <summary>
        /// This value differs from the constant's name, and ToCommon compares against the value.
        /// For example, ToCommon("MPEG4") throws, while ToCommon("mpv4-es") returns the MPEG4
        /// value.
        /// </summary>
        public const string MPEG4 = "MPV4-ES";
        public const string H264 = "H264";
        public const string H265 = "H265";
        public const string PCMU = "PCMU";
        /// <summary>
        /// Only ToCommon accepts G711, and it maps it to PCMU. ToOnvif2 never returns G711, so
        /// ToCommon("G711") followed by ToOnvif2 gives "PCMU".
        /// </summary>
        public const string G711 = "G711";
        public const string G726 = "G726";
        public const string AAC = "AAC";

        /// <summary>
        /// Takes the int form of either enum. For example, (int)VideoEncodingType.H265 yields
        /// "H265" and (int)AudioEncodingType.AAC yields "AAC".
        /// </summary>
        public static string ToOnvif2(int encoding)
        {
            switch (encoding)
            {
                case (int)JALNOBEX.Common.Types.VideoEncodingType.MPEG4:
                    return MPEG4;
                case (int)JALNOBEX.Common.Types.VideoEncodingType.H264:
                    return H264;
                case (int)JALNOBEX.Common.Types.VideoEncodingType.H265:
                    return H265;
                case (int)JALNOBEX.Common.Types.VideoEncodingType.JPEG:
                    return JPEG;
                case (int)JALNOBEX.Common.Types.AudioEncodingType.PCMU:
                    return PCMU;
                case (int)JALNOBEX.Common.Types.AudioEncodingType.G726:
                    return G726;
                case (int)JALNOBEX.Common.Types.AudioEncodingType.AAC:
                    return AAC;
                default:
                    // Any other number, including enum members with no case here, ends in a plain
                    // Exception whose message includes the number.
                    throw new Exception($"invalid Encoding, Convert enum {encoding} not found");
            }
        }

        /// <summary>
        /// Compares using the invariant culture and ignoring case, so "h264" and "H264" both return
        /// (int)VideoEncodingType.H264. A null argument throws NullReferenceException at the first
        /// Equals call, and an empty string falls through every check to the final throw.
        /// </summary>
        public static int ToCommon(string encoding)
        {
            // The checks run in order and the first match wins; since every name differs from the
            // others and Equals compares whole strings, the order does not change the result.
            if (encoding.Equals(H265, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.VideoEncodingType.H265;

            if (encoding.Equals(H264, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.VideoEncodingType.H264;

            if (encoding.Equals(MPEG4, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.VideoEncodingType.MPEG4;

            if (encoding.Equals(JPEG, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.VideoEncodingType.JPEG;

            // PCMU and G711 both produce the same integer.
            if (encoding.Equals(PCMU, StringComparison.InvariantCultureIgnoreCase) ||
                encoding.Equals(G711, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.AudioEncodingType.PCMU;

            if (encoding.Equals(G726, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.AudioEncodingType.G726;

            if (encoding.Equals(AAC, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.AudioEncodingType.AAC;

            // An unknown name ends in a plain Exception, whereas EncodingProfiles.ToCommon throws
            // ArgumentException.
            throw new Exception($"invalid Encoding, Convert {encoding} not found");
        }
    }

    /// <summary>
    /// Applies the same two-way scheme to encoding profiles. ToOnvif2 turns a
    /// Common.Types.EncodingProfiles value into its name, and ToCommon reverses the mapping.
    /// </summary>
    public static class EncodingProfiles
    {
        public const string Baseline = "Baseline";
        public const string Main = "Main";
        public const string Main10 = "Main10";
        public const string Extended = "Extended";
        public const string High = "High";
        public const string Simple = "Simple";
        public const string AdvancedSimple = "AdvancedSimple";

        
        /// <summary>
        /// For example, (int)EncodingProfiles.Main10 returns "Main10". EncodingProfiles.None has no
        /// case, so it throws.
        /// </summary>
        public static string ToOnvif2(int profile)
        {
            switch (profile)
            {
                case (int)JALNOBEX.Common.Types.EncodingProfiles.Baseline:
                    return Baseline;
                case (int)JALNOBEX.Common.Types.EncodingProfiles.Extended:
                    return Extended;
                case (int)JALNOBEX.Common.Types.EncodingProfiles.Main10:
                    return Main10;
                case (int)JALNOBEX.Common.Types.EncodingProfiles.High:
                    return High;
                case (int)JALNOBEX.Common.Types.EncodingProfiles.Main:
                    return Main;
                case (int)JALNOBEX.Common.Types.EncodingProfiles.AdvancedSimple:
                    return AdvancedSimple;					
                case (int)JALNOBEX.Common.Types.EncodingProfiles.Simple:
                    return Simple;
                default:
                    // Unlisted values end in a plain Exception with the number in its message.
                    throw new Exception($"invalid Encoding-Profile, Convert enum {profile} not found");
            }
        }

        /// <summary>
        /// Unlike StreamEncoding.ToCommon, null and empty strings are accepted and return None.
        /// Passing that None back to ToOnvif2 throws, though.
        /// </summary>
        public static int ToCommon(string profile)
        {
            if (string.IsNullOrEmpty(profile))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.None;

            // Matching ignores case, so "baseline" returns the Baseline value.
            if (profile.Equals(Baseline, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.Baseline;

            if (profile.Equals(Extended, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.Extended;

            if (profile.Equals(High, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.High;

            // Main is tested before Main10, but Equals compares whole strings, so "Main10" does
            // not stop here and goes on to the next check.
            if (profile.Equals(Main, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.Main;

            if (profile.Equals(Main10, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.Main10;            

            if (profile.Equals(AdvancedSimple, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.AdvancedSimple;

            if (profile.Equals(Simple, StringComparison.InvariantCultureIgnoreCase))
                return (int)JALNOBEX.Common.Types.EncodingProfiles.Simple;

			// Any other non-empty name throws ArgumentException with parameter name "profile"; for
			// example, "Main 10" with a space fails every check.
			throw new ArgumentException($"Media2Contract - ToCommon, Error parsing EncodingProfiles value:{profile}", nameof(profile));
        }
    }
}
