using System;
using System.ServiceModel;
using JALNOBEX.WCF.Common.Dispatch;


using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.Onvif.Contract.Media2
{
    [DispatchBySoapBody]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", ConfigurationName = "Media2")]
    public interface Media2Contract
    {
        [OperationContract(Action = "*")]
        System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Capabilities")]
        Capabilities21 GetServiceCapabilities();

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/CreateProfile")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Token")]
        CreateProfileResponse CreateProfile(CreateProfileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetProfiles")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Profiles")]
        GetProfilesResponse1 GetProfiles(GetProfilesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/AddConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        AddConfigurationResponse AddConfiguration(AddConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/RemoveConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        RemoveConfigurationResponse RemoveConfiguration(RemoveConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/DeleteProfile")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void DeleteProfile(string Token);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetVideoSourceConfigurationsResponse1 GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetVideoEncoderConfigurationsResponse1 GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurations/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetAudioSourceConfigurationsResponse1 GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetAudioEncoderConfigurationsResponse1 GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAnalyticsConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetAnalyticsConfigurationsResponse GetAnalyticsConfigurations(GetAnalyticsConfigurationsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetMetadataConfigurationsResponse1 GetMetadataConfigurations(GetMetadataConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetAudioOutputConfigurationsResponse1 GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Configurations")]
        GetAudioDecoderConfigurationsResponse1 GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetVideoSourceConfiguration(VideoSourceConfiguration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetVideoEncoderConfiguration(VideoEncoder2Configuration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetAudioSourceConfiguration(AudioSourceConfiguration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetAudioEncoderConfiguration(AudioEncoder2Configuration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetMetadataConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetMetadataConfiguration(MetadataConfiguration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioOutputConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetAudioOutputConfiguration(AudioOutputConfiguration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioDecoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetAudioDecoderConfiguration(AudioDecoderConfiguration Configuration);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurationOptions/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        MetadataConfigurationOptions GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderInstances")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Info")]
        System.Threading.Tasks.Task<EncoderInstanceInfo> GetVideoEncoderInstances(string ConfigurationToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetStreamUri")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Uri")]
        GetStreamUriResponse GetStreamUri(GetStreamUriRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/StartMulticastStreaming")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void StartMulticastStreaming(string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/StopMulticastStreaming")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void StopMulticastStreaming(string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetSynchronizationPoint")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetSynchronizationPoint(string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Uri")]
        GetSnapshotUriResponse GetSnapshotUri(GetSnapshotUriRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceModes")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "VideoSourceModes")]
        GetVideoSourceModesResponse1 GetVideoSourceModes(GetVideoSourceModesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceMode")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Reboot")]
        bool SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDs")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "OSDs")]
        GetOSDsResponse1 GetOSDs(GetOSDsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "OSDOptions")]
        OSDConfigurationOptions GetOSDOptions(string ConfigurationToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetOSD(OSDConfiguration OSD);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/CreateOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "OSDToken")]
        string CreateOSD(OSDConfiguration OSD);

        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/DeleteOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void DeleteOSD(string OSDToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetMasks")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Masks")]
        GetMasksResponse GetMasks(GetMasksRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/GetMaskOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        MaskOptions GetMaskOptions(string ConfigurationToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/SetMask")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void SetMask(Mask Mask);

        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/CreateMask")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name = "Token")]
        string CreateMask(Mask Mask);

        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/media/wsdl/DeleteMask")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        void DeleteMask(string Token);
    }
}
