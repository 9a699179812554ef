/*
 * Holds the data gathered for one device reached through a DNS endpoint, for the NVR configuration
 * layer. A subclass supplies the device description through CreateDeviceInfo, and InitDeviceInfo
 * awaits it and then stamps connection, identity and state fields from the endpoint and its own
 * arguments. Subclasses fill the remaining arrays and option sets through protected setters. The
 * four option dictionaries are created here and handed out by reference through read-only
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;

namespace JALNOBEX.NVR.Configurations.Config
{
    public abstract class BaseDeviceData : IBaseDeviceData
    {
        protected EndPoint dnsEndPoint;


        /// <summary>
        /// Placeholder logger. Field initializers run before the constructor body, which replaces
        /// it with the logger resolved for the device configuration category.
        /// </summary>
        protected ILogger log = new NullLog();

        /// <summary>
        /// Keyed by string. The matching public properties return these same instances, so entries
        /// added through a property are seen here and by every other caller.
        /// </summary>
        protected Dictionary<string, ImagingOptions> ImagingOptionsDic = new Dictionary<string, ImagingOptions>();
        protected Dictionary<string, PTZConfigurationOptions> PTZOptionsDic = new Dictionary<string, PTZConfigurationOptions>();
        protected Dictionary<string, VideoEncoderConfigurationOptions> VideoOptionsDic = new Dictionary<string, VideoEncoderConfigurationOptions>();
        protected Dictionary<string, AudioEncoderConfigurationOptions> AudioOptionsDic = new Dictionary<string, AudioEncoderConfigurationOptions>();

        public BaseDeviceData(EndPoint dnsEndPoint)
        {

            log = TenantLocator.ResolveLog("NVR.Config.Device");

            this.dnsEndPoint = dnsEndPoint;
        }


        public abstract Task<DeviceInfo> CreateDeviceInfo();


        /// <summary>
        /// Copies host, port and security from the endpoint stored by the constructor. Values
        /// assigned after the await override any the subclass set in CreateDeviceInfo. A null
        /// systemId throws ArgumentNullException and text that is not a GUID throws
        /// FormatException, which leaves DevInfo assigned but only partly stamped.
        /// </summary>
        protected async Task InitDeviceInfo(Guid deviceId, User user, string systemId, Guid providerStrategyId, ServiceVersion preferredServiceVersion)
        {
            DevInfo = await CreateDeviceInfo();
            DevInfo.Host = dnsEndPoint.Host;
            DevInfo.Port = dnsEndPoint.Port;
            DevInfo.Secured = dnsEndPoint.Secured;
            DevInfo.SystemId = new Guid(systemId);
            // Each device initialized here starts flagged as missing NVR credentials, whatever
            // status CreateDeviceInfo returned.
            DevInfo.Status = DeviceStates.MissingNVRCredentials;
            DevInfo.EventMode = EventModes.PullPoint;
            DevInfo.User = user;
            DevInfo.ProviderId = providerStrategyId;
            DevInfo.Id = deviceId;
            DevInfo.PreferredServiceVersion = preferredServiceVersion;
        }

      


        #region IBaseDeviceData

        public string[] EventTopics { get; protected set; }
        public string[] Scopes { get; protected set; }

        public string CreatedData { get; protected set; }



        public DeviceInfo DevInfo { get; protected set; }

        public MediaCapabilities MediaCapabilities { get; protected set; }

        /// <summary>
        /// Unlike its neighbours, this setter is public, so code outside the class hierarchy may
        /// replace the profile list.
        /// </summary>
        public Profile[] Profiles { get; set; }

        public VideoSource[] VideoSorces { get; protected set; }

        public VideoSourceConfiguration[] VideoSourceConfigurations { get; protected set; }

        public VideoEncoderConfiguration[] VideoEncoderConfigurations { get; protected set; }



        public AudioSource[] AudioSorces { get; protected set; }

        public AudioSourceConfiguration[] AudioSourceConfiguration { get; protected set; }

        public AudioEncoderConfiguration[] AudioEncoderConfigurations { get; protected set; }

        public AudioDecoderConfiguration[] AudioDecoderConfiguration { get; protected set; }

        public AudioOutput[] AudioOutputs { get; protected set; }

        public AudioOutputConfiguration[] AudioOutputConfigurations { get; protected set; }

        public PTZNode[] PTZNodes { get; protected set; }

        public PTZConfiguration[] PTZConfigurations { get; protected set; }



        public Relay[] Relays { get; protected set; }

        public DigitalIO[] DigitalInputs { get; protected set; }

        public Dictionary<string, VideoEncoderConfigurationOptions> VideoEncoderOptions { get { return VideoOptionsDic; } }

        public Dictionary<string, AudioEncoderConfigurationOptions> AudioEncoderOptions { get { return AudioOptionsDic; } }

        /// <summary>
        /// Unlike the other option dictionaries, this one is not created here and stays null until
        /// a subclass assigns it.
        /// </summary>
        public Dictionary<string, RelayOutputOptions[]> RelayOutputsOptions { get; protected set; }

        public VideoSourceConfigurationOptions VideoSourceOptions { get; protected set; }

        public AudioSourceConfigurationOptions AudioSourceOptions { get; protected set; }

        public Dictionary<string, ImagingOptions> ImagingOptions { get { return ImagingOptionsDic; } }

        public Dictionary<string, PTZConfigurationOptions> PTZOptions { get { return PTZOptionsDic; } }
        #endregion
    }
}
