/*
 * Adapts a device record from an external configuration database into the device-data shape the
 * NVR uses. ExternalDbDeviceData builds its endpoint and device info in the constructor. Build
 * must then be called to run the record's collections through the Mapper into the base class
 * arrays. CreateDeviceInfo hands back the info mapped at construction. ExportedDBDeviceData is a
 * plain property bag implementing IBaseDeviceData with the same collections plus option
 * dictionaries, relays and endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Mapper = JALNOBEX.NVR.DAL.Configuration.Mapper;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL;
using DbTypes = JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Configurations.Config;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public class ExternalDbDeviceData : BaseDeviceData
    {
        /// <summary>
        /// Source record kept so Build can map its collections after the base constructor has run.
        /// </summary>
        private readonly DbTypes.Device _device;

        /// <summary>
        /// The endpoint is built inside the base call from the record's host, port cast to int and
        /// HTTPS flag, so a null device fails there before _device is assigned.
        /// </summary>
        public ExternalDbDeviceData(DbTypes.Device device)
            : base(
                  new EndPoint()
                  {
                      Host = device.Host,
                      Port = (int)device.Port,
                      Secured = device.IsHttps
                  })
        {
            _device = device;

            DevInfo = Mapper.Map<JALNOBEX.Common.Types.DeviceInfo>(_device);
        }

        /// <summary>
        /// Returns the info mapped in the constructor as an already completed task, without
        /// contacting the device.
        /// </summary>
        public override Task<DeviceInfo> CreateDeviceInfo()
        {
            return Task.FromResult(DevInfo);
        }

        /// <summary>
        /// Each collection is materialized with ToArray, and a null collection on the record makes
        /// Select throw ArgumentNullException. The PTZ nodes are read twice: once into
        /// PTZConfigurations through CreatePTZConfiguration and once into PTZNodes.
        /// </summary>
        public virtual void Build()
        {
            base.AudioOutputs = this._device.AudioOutput.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioOutput>(a)).ToArray();
            base.DigitalInputs = this._device.DigitalIO.Select(d => Mapper.Map<JALNOBEX.NVR.Types.DigitalIO>(d)).ToArray();
            base.AudioDecoderConfiguration = this._device.AudioDecoderConfiguration.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioDecoderConfiguration>(a)).ToArray();
            base.AudioEncoderConfigurations = this._device.AudioEncoderConfiguration.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(a)).ToArray();
            base.VideoEncoderConfigurations = this._device.VideoEncoderConfiguration.Select(a => Mapper.Map<JALNOBEX.NVR.Types.VideoEncoderConfiguration>(a)).ToArray();
            base.AudioSorces = this._device.AudioSource.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioSource>(a)).ToArray();
            base.VideoSorces = this._device.VideoSource.Select(a => Mapper.Map<JALNOBEX.NVR.Types.VideoSource>(a)).ToArray();
            base.AudioOutputConfigurations = this._device.AudioOutputConfiguration.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioOutputConfiguration>(a)).ToArray();
            base.AudioSourceConfiguration = this._device.AudioSourceConfiguration.Select(a => Mapper.Map<JALNOBEX.NVR.Types.AudioSourceConfiguration>(a)).ToArray();
            base.Profiles = this._device.Profile.Select(p => Mapper.Map<JALNOBEX.NVR.Types.Profile>(p)).ToArray();
            base.PTZConfigurations = this._device.PTZNode.Select(CreatePTZConfiguration).ToArray();
            base.PTZNodes = this._device.PTZNode.Select(x => Mapper.Map<JALNOBEX.NVR.Types.PTZNode>(x)).ToArray();
            base.VideoSourceConfigurations = this._device.VideoSourceConfiguration.Select(a => Mapper.Map<JALNOBEX.Common.Types.VideoSourceConfiguration>(a)).ToArray();
            CreatedData = this._device.CreateData;
        }

        /// <summary>
        /// Pairs one PTZ node with its config token; SerialConfig stays null when the node has no
        /// serial port.
        /// </summary>
        private PTZConfiguration CreatePTZConfiguration(DbTypes.PTZNode node)
        {
            var res = new PTZConfiguration
            {
                ConfigToken = node.ConfigToken,
                NodeConfig = Mapper.Map<JALNOBEX.NVR.Types.PTZNode>(node),
                SerialConfig = null
            };

            if (node.SerialPort != null)
            {
                // DeviceId is optional and becomes a null Guid?, but Id is always parsed, so a
                // missing or malformed Id makes Guid.Parse throw and aborts Build.
                res.SerialConfig = new SerialConfiguration()
                {
                    DeviceId = node.SerialPort.DeviceId == null ? default(Guid?) : Guid.Parse(node.SerialPort.DeviceId),
                    Id = Guid.Parse(node.SerialPort.Id),
                    SerialSettings = Mapper.Map<SerialSettings>(node.SerialPort)
                };
            }

            return res;
        }
    }

    /// <summary>
    /// Holds data only; Scopes has no setter and nothing here assigns it, so it reads as null.
    /// </summary>
    public class ExportedDBDeviceData : IBaseDeviceData
    {
        public PTZConfiguration[] PTZConfigurations { get; set; }

        public JALNOBEX.NVR.Types.PTZNode[] PTZNodes { get; set; }

        public JALNOBEX.NVR.Types.AudioOutput[] AudioOutputs { get; set; }

        public JALNOBEX.NVR.Types.DigitalIO[] DigitalInputs { get; set; }

        public JALNOBEX.NVR.Types.AudioDecoderConfiguration[] AudioDecoderConfiguration { get; set; }

        public JALNOBEX.NVR.Types.AudioEncoderConfiguration[] AudioEncoderConfigurations { get; set; }

        public JALNOBEX.NVR.Types.VideoEncoderConfiguration[] VideoEncoderConfigurations { get; set; }

        public JALNOBEX.NVR.Types.AudioSource[] AudioSorces { get; set; }

        public JALNOBEX.NVR.Types.VideoSource[] VideoSorces { get; set; }

        public JALNOBEX.NVR.Types.AudioOutputConfiguration[] AudioOutputConfigurations { get; set; }

        public JALNOBEX.NVR.Types.AudioSourceConfiguration[] AudioSourceConfiguration { get; set; }

        public JALNOBEX.NVR.Types.Profile[] Profiles { get; set; }

        public JALNOBEX.Common.Types.VideoSourceConfiguration[] VideoSourceConfigurations { get; set; }

        public JALNOBEX.Common.Types.DeviceInfo DevInfo { get; set; }

        public MediaCapabilities MediaCapabilities { get; set; }

        public Dictionary<string, JALNOBEX.Common.Types.Options.ImagingOptions> ImagingOptions { get; set; }

        public Dictionary<string, JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions> VideoEncoderOptions { get; set; }

        public Dictionary<string, JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions> AudioEncoderOptions { get; set; }

        public Dictionary<string, PTZConfigurationOptions> PTZOptions { get; set; }

        public Dictionary<string, JALNOBEX.NVR.Types.Options.RelayOutputOptions[]> RelayOutputsOptions { get; set; }

        public Relay[] Relays { get; set; }

        public JALNOBEX.Common.Types.VideoSourceConfigurationOptions VideoSourceOptions { get; set; }

        public AudioSourceConfigurationOptions AudioSourceOptions { get; set; }

        public string[] EventTopics { get; set; }

        public string[] Scopes { get; }

        public string CreatedData { get; set; }

        public EndPoint EndPoint { get; set; }
    }
}
