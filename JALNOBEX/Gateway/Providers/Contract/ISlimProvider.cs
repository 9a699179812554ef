/*
 * Reduced device contract whose using aliases make Profile, User, DigitalInput, RelayOutput and
 * the media source types resolve to the ONVIF contract types. After awaiting Initialize with
 * connection data, callers can read device information, network interfaces, I/O, users, profiles,
 * sources, stream URIs, event topics, scopes and PTZ options. IsPTZSupported and ProviderId are
 * exposed as read-only properties.
 */
using System;
using System.Threading.Tasks;

using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.Contract.Types;
using DigitalInput = JALNOBEX.Onvif.Contract.Types.DigitalInput;
using Profile = JALNOBEX.Onvif.Contract.Types.Profile;
using User = JALNOBEX.Onvif.Contract.Types.User;
using RelayOutput = JALNOBEX.Onvif.Contract.Types.RelayOutput;
using AudioSource = JALNOBEX.Onvif.Contract.Types.AudioSource;
using VideoSource = JALNOBEX.Onvif.Contract.Types.VideoSource;
using AudioOutput = JALNOBEX.Onvif.Contract.Types.AudioOutput;
using DeviceNetworkInterface = JALNOBEX.Common.Types.DeviceNetworkInterface;
using DigitalIOState = JALNOBEX.Common.Types.DigitalIOState;
using PTZConfigurationOptions = JALNOBEX.NVR.Types.PTZConfigurationOptions;
using JALNOBEX.Common.Types.Search;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface ISlimProvider : IDisposable
    {
        ILogger log { set; }

        bool IsPTZSupported { get; }

        Guid ProviderId { get; }

        Task Initialize(ConnectionData connectionData);

        #region PPT Functionality

        #region Device

        Task<GetDeviceInformationResponse> GetDeviceInformation();

        /// <summary>
        /// DeviceNetworkInterface is aliased to the common type, so this member returns that type
        /// and not an ONVIF structure.
        /// </summary>
        Task<DeviceNetworkInterface[]> GetNetworkInterfaces();

        Task<DigitalInput[]> GetDigitalInputs();

        Task<RelayOutput[]> GetRelayOutputs();

        /// <summary>
        /// DigitalIOState is aliased to the common type, although GetRelayOutputs above returns the
        /// ONVIF RelayOutput.
        /// </summary>
        Task SetRelayOutputState(string relayToken, DigitalIOState digitalIOState);

        Task<User[]> GetUsers();

        #endregion

        #region Media

        Task<Profile> GetProfile(string profileToken);

        Task<Profile[]> GetProfiles();

        Task<AudioSource[]> GetAudioSources();

        Task<VideoSource[]> GetVideoSources();

        Task<AudioOutput[]> GetAudioOutputs();

        Task<StreamingUris> GetStreamUri(string profileToken);

        Task SetSynchronizationPoint(string profileToken);

        #endregion

        #region Events

        Task<string[]> GetEventTopics();
        #endregion

        #region Network

        #endregion

        #region Security

        Task<string[]> GetScopes();

        #endregion

        #region System

        #endregion

        #region PTZ
        /// <summary>
        /// PTZConfigurationOptions is aliased to the NVR type, so this member returns an NVR type
        /// despite the ONVIF aliases used elsewhere.
        /// </summary>
        Task<PTZConfigurationOptions> GetPTZConfigurationOptions(string configurationToken);

        #endregion

        #region Search

        #endregion

        #endregion
    }
}
