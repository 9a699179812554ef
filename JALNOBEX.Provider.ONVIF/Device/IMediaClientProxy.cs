/*
 * Declares an asynchronous client contract whose members mirror ONVIF Media service operations.
 * They query profiles, stream and snapshot URIs and configurations, replace whole configurations,
 * and assemble profiles by attaching and detaching configurations by token. Every member returns a
 * Task, so results and failures reach the caller only when it awaits. Profiles, configurations and
 * nodes are all referred to by plain string tokens, and the compiler cannot tell these apart.
 */
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;

namespace JALNOBEX.Provider.ONVIF.Device
{
    interface IMediaClientProxy
    {
        #region Interfaces for querying
        Task SetSynchronizationPoint(string profileToken);
        Task<Profile> GetProfile(string profileToken);
        /// <summary>
        /// GetProfiles and the list getters below are keyed by a device token. The single-profile
        /// and compatible-configuration queries are keyed by a profile token instead.
        /// </summary>
        Task<Profile[]> GetProfiles(string devToken);
        Task<StreamingUris> GetStreamUri(string profileToken);
        Task<MediaCapabilities> GetMediaCapabilities();
        Task<VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken);
        Task<AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken);
        Task<AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken);
        Task<VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken);
        /// <summary>
        /// The list getters take a device token first and a configuration token second.
        /// </summary>
        Task<AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken, string configurationToken);
        Task<AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken, string configurationToken);
        Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken, string configurationToken);
        Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken, string configurationToken);
        Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken, string configurationToken);
        Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken, string configurationToken);
        /// <summary>
        /// The options getters take the configuration token first and the profile token second,
        /// which is the reverse of the Add methods below. Swapping the two arguments still
        /// compiles, because both are strings.
        /// </summary>
        Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken);
        Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken);
        Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken);
        Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken);
        Task<VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken);
        Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken);
        #endregion

        #region Interfaces for editing

        /// <summary>
        /// The setters receive a complete configuration object rather than a token, and they return
        /// no value.
        /// </summary>
        Task SetVideoEncoderConfiguration(VideoEncoderConfiguration veConf);
        Task SetVideoSourceConfiguration(VideoSourceConfiguration vsConf);
        Task SetAudioSourceConfiguration(AudioSourceConfiguration asConf);
        Task SetAudioDecoderConfiguration(AudioDecoderConfiguration adConf);
        Task SetAudioEncoderConfiguration(AudioEncoderConfiguration aeConf);
        Task SetAudioOutputConfiguration(AudioOutputConfiguration aoConf);

        #endregion

        #region Profile Managing


        /// <summary>
        /// Returns the resulting Profile, whose token the Add methods below take as their first
        /// argument.
        /// </summary>
        Task<Profile> CreateProfile(string name, string token);
        Task DeleteProfile(string profileToken);

        /// <summary>
        /// Each Add method takes the profile token first and the configuration token second.
        /// </summary>
        Task AddVideoSourceConfiguration(string profileToken, string configurationToken);
        Task AddAudioSourceConfiguration(string profileToken, string configurationToken);
        Task AddVideoEncoderConfiguration(string profileToken, string configurationToken);
        Task AddAudioEncoderConfiguration(string profileToken, string configurationToken);
        Task AddAudioOutputConfiguration(string profileToken, string configurationToken);
        Task AddAudioDecoderConfiguration(string profileToken, string configurationToken);

        Task AddPTZConfiguration(string profileToken, string configurationToken);

        /// <summary>
        /// Removal is keyed only by the profile token and by which method is called; no
        /// configuration token is passed.
        /// </summary>
        Task RemoveVideoEncoderConfiguration(string profileToken);
        Task RemoveVideoSourceConfiguration(string profileToken);
        Task RemoveAudioEncoderConfiguration(string profileToken);
        Task RemoveAudioSourceConfiguration(string profileToken);
        Task RemoveAudioOutputConfiguration(string profileToken);
        Task RemoveAudioDecoderConfiguration(string profileToken);
        Task RemovePTZConfiguration(string profileToken);

        #endregion

        #region Session Parameters

        /// <summary>
        /// Keyed by a source configuration token rather than a profile token, and it returns
        /// VideoSourceCapabilities.
        /// </summary>
        Task<VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string sourceConfigToken);

        #endregion

        /// <summary>
        /// Returns a MediaUri for the profile. This is a separate result type from the
        /// StreamingUris that GetStreamUri returns.
        /// </summary>
        Task<MediaUri> GetSnapshotUri(string profileToken);

    }
}
