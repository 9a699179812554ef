/*
 * Only getters are declared, so each implementer decides where every value comes from; arrays hold
 * the device's lists of sources, configurations, PTZ parts, relays and inputs, while most option
 * sets are grouped in dictionaries keyed by string.
 */
using System.Collections.Generic;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;

namespace JALNOBEX.NVR.Configurations.Config
{
    /// <summary>
    /// The data read from one device (or from a stored copy of it) that is written to the database
    /// when the device is added or replaced.
    /// </summary>
    public interface IBaseDeviceData
    {
        /// <summary>
        /// Topics and scopes are plain strings, and nothing here parses them.
        /// </summary>
        string[] EventTopics { get; }
        string[] Scopes { get; }
        string CreatedData { get; }
        DeviceInfo DevInfo { get; }
        MediaCapabilities MediaCapabilities { get; }
        Profile[] Profiles { get; }
        VideoSource[] VideoSorces { get; }
        VideoSourceConfiguration[] VideoSourceConfigurations { get; }
        VideoEncoderConfiguration[] VideoEncoderConfigurations { get; }
        AudioSource[] AudioSorces { get; }
        AudioSourceConfiguration[] AudioSourceConfiguration { get; }
        AudioEncoderConfiguration[] AudioEncoderConfigurations { get; }
        AudioDecoderConfiguration[] AudioDecoderConfiguration { get; }
        AudioOutput[] AudioOutputs { get; }
        AudioOutputConfiguration[] AudioOutputConfigurations { get; }
        PTZNode[] PTZNodes { get; }
        PTZConfiguration[] PTZConfigurations { get; }
        Relay[] Relays { get; }
        DigitalIO[] DigitalInputs { get; }
        /// <summary>
        /// Encoder options are held per string key, so one option set can be looked up for each
        /// key.
        /// </summary>
        Dictionary<string, VideoEncoderConfigurationOptions> VideoEncoderOptions { get; }
        Dictionary<string, AudioEncoderConfigurationOptions> AudioEncoderOptions { get; }
        /// <summary>
        /// Each key maps to an array of relay output option sets, not to a single one.
        /// </summary>
        Dictionary<string, RelayOutputOptions[]> RelayOutputsOptions { get; }
        /// <summary>
        /// A single option set, unlike the keyed dictionaries around it.
        /// </summary>
        VideoSourceConfigurationOptions VideoSourceOptions { get; }
        AudioSourceConfigurationOptions AudioSourceOptions { get; }
        Dictionary<string, ImagingOptions> ImagingOptions { get; }
        Dictionary<string, PTZConfigurationOptions> PTZOptions { get; }
    }
}
