/*
 * Declares a WCF service contract for media operations beyond the standard set: protocol selection
 * per source, profile management and lookup, generic video and audio sources, encoder
 * configuration, snapshots and auxiliary commands. Every operation is task-based and has an
 * explicit Action, so incoming messages are matched by that string and not by the method name. The
 * aliases make the unqualified Profile and encoder configuration names resolve to the NVR types
 * rather than to same-named types in other imported namespaces, because a using alias takes
 * precedence over types brought in by namespace imports.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Types;
using JALNOBEX.Onvif.Contract.Types;
using Profile = JALNOBEX.NVR.Types.Profile;
using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;
using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;
using JALNOBEX.WCF.Common.Dispatch;

namespace JALNOBEX.Onvif.Contract.Media
{
    /// <summary>
    /// ConfigurationName is the contract name that configuration files use, so renaming the
    /// interface doesn't break existing endpoint configuration; the namespace is part of each
    /// message's identity and must match the client's.
    /// </summary>
    [ServiceContract(Namespace = "http://www.media-vendor.example/ver1/media/wsdl", ConfigurationName = "IMediaServiceExtension")]
    [DispatchBySoapBody]
    public interface MediaExtensionContract
    {
        #region Protocol

        /// <summary>
        /// None of these operations sets IsOneWay, so even the plain Task methods are request-reply
        /// and the caller waits for completion or a fault.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/SetProtocolType",
            ReplyAction = "")]
        Task SetProtocolTypeAsync(string sourceToken, MediaType mediaType, CommProtocol protocol);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetProtocolType", ReplyAction = "")]
        Task<CommProtocol> GetProtocolTypeAsync(string sourceToken, MediaType mediaType);

        #endregion

        #region Profiles

        /// <summary>
        /// Profile lookup takes a device token and returns all of that device's profiles, while
        /// GetAsProfileAsync takes a single profile token.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetAsProfiles", ReplyAction = "")]
        Task<JALNOBEX.NVR.Types.Profile[]> GetAsProfilesAsync(string deviceToken);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetAsProfile", ReplyAction = "")]
        Task<JALNOBEX.NVR.Types.Profile> GetAsProfileAsync(string profileToken);

        /// <summary>
        /// The generic source token update operations take the existing token and the replacement
        /// token, in that order.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/UpdateGenericVideoSourceToken", ReplyAction = "")]
        Task UpdateGenericVideoSourceToken(string videoSourceToken, string newToken);


        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/UpdateGenericAudioSourceToken", ReplyAction = "")]
        Task UpdateGenericAudioSourceToken(string audioSourceToken, string newToken);


        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/UpdateGenericProfileMediaUri", ReplyAction = "")]
        Task UpdateGenericProfileMediaUri(string profileId, string uri);

        /// <summary>
        /// Width and height are passed through to the service as requested; the reply is the raw
        /// image bytes.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetSnapshotImage", ReplyAction = "")]
        Task<byte[]> GetSnapshotImage(string profileToken, int width, int height);

        /// <summary>
        /// Adding resources is keyed by device Guid, while removal is keyed by a resource Guid;
        /// sourceType tells the service which kind of source each call concerns.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/AddGenericResources", ReplyAction = "")]
        Task AddGenericResources(Guid deviceId, GenericSource[] newResources, SourceType sourceType);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/RemoveGenericResources", ReplyAction = "")]
        Task RemoveGenericResources(Guid resourceId, SourceType sourceType);

        /// <summary>
        /// Creating a profile returns an array of profiles rather than the single created one.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/CreateAsProfile", ReplyAction = "")]
        Task<JALNOBEX.NVR.Types.Profile[]> CreateAsProfile(Guid videoResource, VideoEncoderConfiguration config);

        /// <summary>
        /// The Action ends in RemoveProfile, not the method name, so clients must send that string.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/RemoveProfile", ReplyAction = "")]
        Task RemoveAsProfile(Guid profileId);

        #endregion

        #region Encoder configuration

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetCompatibleVideoEncoderConfigurationOptions", ReplyAction = "")]
        Task<VideoStreamOptions[]> GetCompatibleVideoEncoderConfigurationOptions(string profileToken);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetVideoEncoderConfigurationFromDevice", ReplyAction = "")]
        Task<VideoEncoderConfiguration> GetVideoEncoderConfigurationFromDevice(string videoStreamToken);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetAudioEncoderConfigurationFromDevice", ReplyAction = "")]
        Task<AudioEncoderConfiguration> GetAudioEncoderConfigurationFromDevice(string audioStreamToken);

        /// <summary>
        /// Takes the profile token first, then the configuration token.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/AddUnusedVideoEncoderConfiguration", ReplyAction = "")]
        Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken);

        #endregion

        #region Auxiliary Command

        /// <summary>
        /// The command is a free-form string; GetAuxiliaryCommands returns the options for the same
        /// video source token.
        /// </summary>
        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/SendAuxiliaryCommand", ReplyAction = "")]
        Task SendAuxiliaryCommand(string videoSourceToken, string command);

        [OperationContract(Action = "http://www.media-vendor.example/ver1/media/wsdl/GetAuxiliaryCommands", ReplyAction = "")]
        Task<AuxCommandOptions> GetAuxiliaryCommands(string videoSourceToken);

        #endregion
    }
}
