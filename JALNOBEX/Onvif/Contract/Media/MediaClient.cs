/*
 * Implements AsyncMediaContract as a proxy over the ClientBase<AsyncMediaContract> base class:
 * each public method passes its arguments unchanged to base.Channel and returns that call's Task
 * without awaiting it. The class holds no fields of its own, so all state (binding, endpoint
 * address, channel and its open or faulted condition) lives in ClientBase. The calling pattern is
 * to construct the client through one of the five constructors, then invoke operations. Closing,
 * aborting and disposing come from the inherited ClientBase members, and the caller owns that
 * lifetime. No method validates its arguments, so null or empty tokens and objects reach the
 * channel exactly as given.
 */
namespace JALNOBEX.Onvif.Contract.Media {
    using System.ServiceModel;
    using System.Threading.Tasks;
    using JALNOBEX.Onvif.Contract.Types;
    
    
    /// <summary>
    /// Results arrive in one of two shapes: many operations take and return dedicated
    /// Request/Response wrapper objects, while the rest take plain strings or configuration objects
    /// and return the payload type or a bare Task. A maintainer adding an operation must match the
    /// shape that AsyncMediaContract declares for it.
    /// </summary>
    public class MediaClient : System.ServiceModel.ClientBase<AsyncMediaContract>, AsyncMediaContract {
        
        /// <summary>
        /// Defines no endpoint itself; the inherited ClientBase constructor supplies the endpoint
        /// for AsyncMediaContract from the application's configuration.
        /// </summary>
        public MediaClient() {
        }
        
        /// <summary>
        /// The endpoint configuration name selects which configured endpoint element ClientBase
        /// loads. Both the binding and the address come from that element.
        /// </summary>
        public MediaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// The binding still comes from the named configuration, but the string address given here
        /// replaces the configured address. This lets one configuration entry serve several
        /// devices.
        /// </summary>
        public MediaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, except the address arrives as an EndpointAddress, which can
        /// carry identity and headers that a plain string cannot.
        /// </summary>
        public MediaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// The only constructor shown that reads no configuration: the binding and address are
        /// built in code, so it works in hosts with no endpoint section.
        /// </summary>
        public MediaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The returned Capabilities pairs each boolean attribute with an XmlIgnore'd ...Specified
        /// flag. Under XmlSerializer conventions, a false flag means the attribute was absent, so a
        /// false SnapshotUri or Rotation is only meaningful when its flag is true.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Media.Capabilities> GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        /// <summary>
        /// Like every method in this class, it returns the channel's Task directly, so no
        /// continuation, context capture or exception handling is added here. Any fault surfaces
        /// wherever the caller observes the Task.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourcesResponse1> GetVideoSources(JALNOBEX.Onvif.Contract.Types.GetVideoSourcesRequest1 request) {
            return base.Channel.GetVideoSources(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourcesResponse1> GetAudioSources(JALNOBEX.Onvif.Contract.Types.GetAudioSourcesRequest1 request) {
            return base.Channel.GetAudioSources(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputsResponse1> GetAudioOutputs(JALNOBEX.Onvif.Contract.Types.GetAudioOutputsRequest1 request) {
            return base.Channel.GetAudioOutputs(request);
        }
        
        /// <summary>
        /// Name and Token are forwarded as given, with no null or empty check. The created Profile
        /// comes back as the Task result rather than inside a response wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Profile> CreateProfile(string Name, string Token) {
            return base.Channel.CreateProfile(Name, Token);
        }
        
        /// <summary>
        /// Fetches one profile by token and returns the Profile directly. Compare GetProfiles
        /// below, which goes through a request/response wrapper pair instead.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Profile> GetProfile(string ProfileToken) {
            return base.Channel.GetProfile(ProfileToken);
        }
        
        /// <summary>
        /// Returns every profile inside GetProfilesResponse. The caller must unwrap the response to
        /// reach the profile data.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetProfilesResponse> GetProfiles(JALNOBEX.Onvif.Contract.Types.GetProfilesRequest request) {
            return base.Channel.GetProfiles(request);
        }
        
        /// <summary>
        /// All Add...Configuration methods take ProfileToken first and ConfigurationToken second.
        /// Both are strings, so swapped arguments still compile and reach the channel reversed.
        /// </summary>
        public System.Threading.Tasks.Task AddVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddVideoEncoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        /// <summary>
        /// Same two-token shape as AddVideoEncoderConfiguration and forwarded the same way. The
        /// client does not distinguish the two beyond calling a different channel operation.
        /// </summary>
        public System.Threading.Tasks.Task AddUnusedVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddUnusedVideoEncoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        /// <summary>
        /// The Remove counterparts take only the profile token, with no configuration token, so the
        /// call names no particular configuration to detach.
        /// </summary>
        public System.Threading.Tasks.Task RemoveVideoEncoderConfiguration(string ProfileToken) {
            return base.Channel.RemoveVideoEncoderConfiguration(ProfileToken);
        }
        
        /// <summary>
        /// Completes with no value. Success is known only when the returned Task finishes without a
        /// fault.
        /// </summary>
        public System.Threading.Tasks.Task AddVideoSourceConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddVideoSourceConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveVideoSourceConfiguration(string ProfileToken) {
            return base.Channel.RemoveVideoSourceConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddAudioEncoderConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddAudioEncoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveAudioEncoderConfiguration(string ProfileToken) {
            return base.Channel.RemoveAudioEncoderConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddAudioSourceConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddAudioSourceConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveAudioSourceConfiguration(string ProfileToken) {
            return base.Channel.RemoveAudioSourceConfiguration(ProfileToken);
        }
        
        /// <summary>
        /// The PTZ add/remove pair follows the same profile-then-configuration argument order as
        /// the media pairs above.
        /// </summary>
        public System.Threading.Tasks.Task AddPTZConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddPTZConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemovePTZConfiguration(string ProfileToken) {
            return base.Channel.RemovePTZConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddVideoAnalyticsConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddVideoAnalyticsConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveVideoAnalyticsConfiguration(string ProfileToken) {
            return base.Channel.RemoveVideoAnalyticsConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddMetadataConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddMetadataConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveMetadataConfiguration(string ProfileToken) {
            return base.Channel.RemoveMetadataConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddAudioOutputConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddAudioOutputConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveAudioOutputConfiguration(string ProfileToken) {
            return base.Channel.RemoveAudioOutputConfiguration(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AddAudioDecoderConfiguration(string ProfileToken, string ConfigurationToken) {
            return base.Channel.AddAudioDecoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task RemoveAudioDecoderConfiguration(string ProfileToken) {
            return base.Channel.RemoveAudioDecoderConfiguration(ProfileToken);
        }
        
        /// <summary>
        /// Returns a bare Task; this client keeps no cache of profiles, so nothing local needs
        /// updating after deletion.
        /// </summary>
        public System.Threading.Tasks.Task DeleteProfile(string ProfileToken) {
            return base.Channel.DeleteProfile(ProfileToken);
        }
        
        /// <summary>
        /// The plural configuration getters all use a Request object in and a Response object out.
        /// This differs from the singular getters further down, which take a bare
        /// ConfigurationToken.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsResponse> GetVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsResponse> GetMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurations(request);
        }
        
        /// <summary>
        /// Singular getters take only a ConfigurationToken and return the configuration type
        /// itself. A token the service does not recognise is not checked here.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration> GetVideoSourceConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoSourceConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration> GetVideoEncoderConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoEncoderConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration> GetAudioSourceConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioSourceConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration> GetAudioEncoderConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioEncoderConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration> GetVideoAnalyticsConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoAnalyticsConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MetadataConfiguration> GetMetadataConfiguration(string ConfigurationToken) {
            return base.Channel.GetMetadataConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration> GetAudioOutputConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioOutputConfiguration(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration> GetAudioDecoderConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioDecoderConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Each GetCompatible... operation uses its own request/response pair. The filtering inputs
        /// live inside the request object rather than in method parameters.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsResponse> GetCompatibleVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsResponse> GetCompatibleVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsResponse> GetCompatibleAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsResponse> GetCompatibleAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsResponse> GetCompatibleVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoAnalyticsConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsResponse> GetCompatibleMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsRequest request) {
            return base.Channel.GetCompatibleMetadataConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsResponse> GetCompatibleAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioOutputConfigurations(request);
        }
        
        /// <summary>
        /// All of the OSD operations, including the set and delete calls, return Response wrappers
        /// rather than a bare Task. Callers should therefore treat them differently from the
        /// Set...Configuration methods.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetOSDResponse> GetOSD(JALNOBEX.Onvif.Contract.Types.GetOSDRequest request) {
            return base.Channel.GetOSD(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetOSDOptionsResponse> GetOSDOptions(JALNOBEX.Onvif.Contract.Types.GetOSDOptionsRequest request) {
            return base.Channel.GetOSDOptions(request);
        }
        
        /// <summary>
        /// SetOSD returns SetOSDResponse, whereas SetVideoSourceConfiguration and its siblings
        /// return a plain Task. Code that handles all setters alike must allow for both shapes.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetOSDResponse> SetOSD(JALNOBEX.Onvif.Contract.Types.SetOSDRequest request) {
            return base.Channel.SetOSD(request);
        }
        
        /// <summary>
        /// CreateOSD and DeleteOSD follow the same wrapper pattern. Whatever identifies the new or
        /// removed OSD travels inside the request and response objects.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateOSDResponse> CreateOSD(JALNOBEX.Onvif.Contract.Types.CreateOSDRequest request) {
            return base.Channel.CreateOSD(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteOSDResponse> DeleteOSD(JALNOBEX.Onvif.Contract.Types.DeleteOSDRequest request) {
            return base.Channel.DeleteOSD(request);
        }
        
        /// <summary>
        /// Sits after the OSD group but works like the other GetCompatible... calls. The order of
        /// members in this class implies no required call order.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsResponse> GetCompatibleAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioDecoderConfigurations(request);
        }
        
        /// <summary>
        /// Both the Configuration object and the ForcePersistence flag are passed straight through.
        /// The caller keeps ownership of the object, and this method makes no copy of it before
        /// handing it to the channel.
        /// </summary>
        public System.Threading.Tasks.Task SetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetVideoSourceConfiguration(Configuration, ForcePersistence);
        }
        
        /// <summary>
        /// Same shape as SetVideoSourceConfiguration, and forwarded the same way.
        /// </summary>
        public System.Threading.Tasks.Task SetVideoEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetVideoEncoderConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetAudioSourceConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetAudioEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetAudioEncoderConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetVideoAnalyticsConfiguration(JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetVideoAnalyticsConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetMetadataConfiguration(JALNOBEX.Onvif.Contract.Types.MetadataConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetMetadataConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetAudioOutputConfiguration(Configuration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task SetAudioDecoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration Configuration, bool ForcePersistence) {
            return base.Channel.SetAudioDecoderConfiguration(Configuration, ForcePersistence);
        }
        
        /// <summary>
        /// The Options getters take ConfigurationToken first and ProfileToken second, the reverse
        /// of the Add... methods. Because both are strings, a swap is not caught at compile time.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <summary>
        /// Returns the options type directly; nothing here merges it with the current configuration
        /// or checks values against it.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoEncoderConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioEncoderConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MetadataConfigurationOptions> GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetMetadataConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioDecoderConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <summary>
        /// Uses a request/response pair like the collection getters; any count it carries must be
        /// read from the response object.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesResponse> GetGuaranteedNumberOfVideoEncoderInstances(JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesRequest request) {
            return base.Channel.GetGuaranteedNumberOfVideoEncoderInstances(request);
        }
        
        /// <summary>
        /// StreamSetup comes before ProfileToken in the parameter list. The MediaUri result is the
        /// same type that GetSnapshotUri returns.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MediaUri> GetStreamUri(JALNOBEX.Onvif.Contract.Types.StreamSetup StreamSetup, string ProfileToken) {
            return base.Channel.GetStreamUri(StreamSetup, ProfileToken);
        }
        
        /// <summary>
        /// Start and stop are independent calls. This client keeps no record of which profiles are
        /// multicasting, so pairing StartMulticastStreaming with StopMulticastStreaming is the
        /// caller's job.
        /// </summary>
        public System.Threading.Tasks.Task StartMulticastStreaming(string ProfileToken) {
            return base.Channel.StartMulticastStreaming(ProfileToken);
        }
        
        /// <summary>
        /// Mirrors StartMulticastStreaming with the same single profile token and a bare Task
        /// result.
        /// </summary>
        public System.Threading.Tasks.Task StopMulticastStreaming(string ProfileToken) {
            return base.Channel.StopMulticastStreaming(ProfileToken);
        }
        
        /// <summary>
        /// Takes only a profile token and returns a bare Task; nothing is returned to confirm the
        /// effect beyond fault-free completion.
        /// </summary>
        public System.Threading.Tasks.Task SetSynchronizationPoint(string ProfileToken) {
            return base.Channel.SetSynchronizationPoint(ProfileToken);
        }
        
        /// <summary>
        /// The SnapshotUri flag on Capabilities is not consulted here before calling. Callers who
        /// check it must do so themselves after GetServiceCapabilities.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MediaUri> GetSnapshotUri(string ProfileToken) {
            return base.Channel.GetSnapshotUri(ProfileToken);
        }
        
        /// <summary>
        /// Returns the modes inside GetVideoSourceModesResponse. The video source is identified
        /// inside the request object rather than as a string parameter.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesResponse> GetVideoSourceModes(JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesRequest request) {
            return base.Channel.GetVideoSourceModes(request);
        }
        
        /// <summary>
        /// The only setter whose result is a bool. This client passes that value back untouched and
        /// gives it no interpretation.
        /// </summary>
        public System.Threading.Tasks.Task<bool> SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken) {
            return base.Channel.SetVideoSourceMode(VideoSourceToken, VideoSourceModeToken);
        }
        
        /// <summary>
        /// GetOSDs uses its own request/response pair, separate from the single-item GetOSD
        /// operation above.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetOSDsResponse> GetOSDs(JALNOBEX.Onvif.Contract.Types.GetOSDsRequest request) {
            return base.Channel.GetOSDs(request);
        }
    }
}
