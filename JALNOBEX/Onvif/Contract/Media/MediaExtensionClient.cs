/*
 * Exposes a media-extension service contract as a WCF client proxy. Every method hands its
 * arguments unchanged to the channel that ClientBase builds from the chosen constructor's endpoint
 * configuration or binding, and returns that call's task without awaiting it. The class keeps no
 * state beyond what ClientBase holds, so results and faults reach callers only through the
 * returned tasks. Profile and the encoder configuration names resolve to the NVR types through the
 * aliases below, not to the contract types.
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

namespace JALNOBEX.Onvif.Contract.Media {
    public class MediaExtensionClient : ClientBase<MediaExtensionContract>, MediaExtensionContract {
        /// <summary>
        /// Relies on the endpoint configured for this contract in the application's configuration,
        /// since no name, binding or address is given.
        /// </summary>
        public MediaExtensionClient() {}

        public MediaExtensionClient(string endpointConfigurationName) : base(endpointConfigurationName) {}

        public MediaExtensionClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {}

        public MediaExtensionClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {}

        /// <summary>
        /// Builds the endpoint entirely from code, so no configuration file entry is looked up.
        /// </summary>
        public MediaExtensionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {}

        /// <summary>
        /// Returns the channel's task directly, so a service fault is observed only when the caller
        /// awaits the task; every method below follows the same pattern.
        /// </summary>
        public Task SetProtocolTypeAsync(string sourceToken, MediaType mediaType, CommProtocol protocol) {
            return Channel.SetProtocolTypeAsync(sourceToken, mediaType, protocol);
        }

        public Task<CommProtocol> GetProtocolTypeAsync(string sourceToken, MediaType mediaType) {
            return Channel.GetProtocolTypeAsync(sourceToken, mediaType);
        }

        public Task<Profile[]> GetAsProfilesAsync(string deviceToken) {
            return Channel.GetAsProfilesAsync(deviceToken);
        }

        public Task<Profile> GetAsProfileAsync(string profileToken) {
            return Channel.GetAsProfileAsync(profileToken);
        }

        /// <summary>
        /// These names lack the Async suffix, yet they return tasks just like the methods above and
        /// must be awaited to know the call finished.
        /// </summary>
        public Task UpdateGenericVideoSourceToken(string videoSourceToken, string newToken) {
            return Channel.UpdateGenericVideoSourceToken(videoSourceToken, newToken);
        }

        public Task UpdateGenericAudioSourceToken(string audioSourceToken, string newToken) {
            return Channel.UpdateGenericAudioSourceToken(audioSourceToken, newToken);
        }

        public Task UpdateGenericProfileMediaUri(string profileId, string uri) {
            return Channel.UpdateGenericProfileMediaUri(profileId, uri);
        }

        /// <summary>
        /// The snapshot comes back as raw bytes, and width and height are passed through unchecked,
        /// so any limit on them is applied by the service.
        /// </summary>
        public Task<byte[]> GetSnapshotImage(string profileToken, int width, int height) {
            return Channel.GetSnapshotImage(profileToken, width, height);
        }

        /// <summary>
        /// Resources are added and removed by Guid together with a source type, whereas most other
        /// calls here name media by string tokens.
        /// </summary>
        public Task AddGenericResources(Guid deviceId, GenericSource[] newResources, SourceType sourceType) {
            return Channel.AddGenericResources(deviceId, newResources, sourceType);
        }

        public Task RemoveGenericResources(Guid resourceId, SourceType sourceType) {
            return Channel.RemoveGenericResources(resourceId, sourceType);
        }

        /// <summary>
        /// Yields an array of profiles rather than a single one for one video resource and encoder
        /// configuration.
        /// </summary>
        public Task<Profile[]> CreateAsProfile(Guid videoResource, VideoEncoderConfiguration conf) {
            return Channel.CreateAsProfile(videoResource, conf);
        }

        public Task RemoveAsProfile(Guid profileId) {
            return Channel.RemoveAsProfile(profileId);
        }

        public Task<VideoStreamOptions[]> GetCompatibleVideoEncoderConfigurationOptions(string profileToken) {
            return Channel.GetCompatibleVideoEncoderConfigurationOptions(profileToken);
        }

        public Task<VideoEncoderConfiguration> GetVideoEncoderConfigurationFromDevice(string videoEncoderToken) {
            return Channel.GetVideoEncoderConfigurationFromDevice(videoEncoderToken);
        }

        public Task<AudioEncoderConfiguration> GetAudioEncoderConfigurationFromDevice(string audioEncoderToken) {
            return Channel.GetAudioEncoderConfigurationFromDevice(audioEncoderToken);
        }

        public Task AddUnusedVideoEncoderConfiguration(string profileToken, string configurationToken) {
            return Channel.AddUnusedVideoEncoderConfiguration(profileToken, configurationToken);
        }

        public Task SendAuxiliaryCommand(string videoSourceToken, string command) {
            return Channel.SendAuxiliaryCommand(videoSourceToken, command);
        }

        public Task<AuxCommandOptions> GetAuxiliaryCommands(string videoSourceToken) {
            return Channel.GetAuxiliaryCommands(videoSourceToken);
        }
    }
}
