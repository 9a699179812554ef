using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace JALNOBEX.Onvif.Contract.Media
{
    using System;
    using System.ServiceModel;
    using JALNOBEX.Onvif.Contract.Types;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", ConfigurationName="Media")]
    public interface AsyncMediaContract
    {
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Task<Capabilities> GetServiceCapabilities();
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdlGetVideoSources/")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="VideoSources")]
        Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourcesResponse1> GetVideoSources(JALNOBEX.Onvif.Contract.Types.GetVideoSourcesRequest1 request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSources")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="AudioSources")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourcesResponse1> GetAudioSources(JALNOBEX.Onvif.Contract.Types.GetAudioSourcesRequest1 request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputs")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="AudioOutputs")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputsResponse1> GetAudioOutputs(JALNOBEX.Onvif.Contract.Types.GetAudioOutputsRequest1 request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/CreateProfile")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Profile")]
        Task<JALNOBEX.Onvif.Contract.Types.Profile> CreateProfile(string Name, string Token);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdlGetProfile/")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Profile")]
        Task<JALNOBEX.Onvif.Contract.Types.Profile> GetProfile(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetProfiles")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Profiles")]
        Task<JALNOBEX.Onvif.Contract.Types.GetProfilesResponse> GetProfiles(JALNOBEX.Onvif.Contract.Types.GetProfilesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddUnusedVideoEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddUnusedVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveVideoEncoderConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddVideoSourceConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveVideoSourceConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddAudioEncoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveAudioEncoderConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddAudioSourceConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveAudioSourceConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddPTZConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddPTZConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemovePTZConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemovePTZConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoAnalyticsConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddVideoAnalyticsConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoAnalyticsConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveVideoAnalyticsConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddMetadataConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddMetadataConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveMetadataConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveMetadataConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioOutputConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddAudioOutputConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioOutputConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveAudioOutputConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioDecoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task AddAudioDecoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioDecoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task RemoveAudioDecoderConfiguration(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/DeleteProfile")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task DeleteProfile(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdlGetAudioSourceConfigurations/")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsResponse> GetVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsResponse> GetMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration> GetVideoSourceConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration> GetVideoEncoderConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration> GetAudioSourceConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration> GetAudioEncoderConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration> GetVideoAnalyticsConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.MetadataConfiguration> GetMetadataConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration> GetAudioOutputConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration> GetAudioDecoderConfiguration(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoEncoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsResponse> GetCompatibleVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoSourceConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsResponse> GetCompatibleVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioEncoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsResponse> GetCompatibleAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioSourceConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsResponse> GetCompatibleAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoAnalyticsConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsResponse> GetCompatibleVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleMetadataConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsResponse> GetCompatibleMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioOutputConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsResponse> GetCompatibleAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioDecoderConfigurations")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsResponse> GetCompatibleAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetVideoEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioSourceConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioEncoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetAudioEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoAnalyticsConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetVideoAnalyticsConfiguration(JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetMetadataConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetMetadataConfiguration(JALNOBEX.Onvif.Contract.Types.MetadataConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioOutputConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioDecoderConfiguration")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetAudioDecoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdlGetVideoSourceConfigurationOptions/")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.MetadataConfigurationOptions> GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurationOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        Task<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetGuaranteedNumberOfVideoEncoderInstances")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesResponse> GetGuaranteedNumberOfVideoEncoderInstances(JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetStreamUri")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="MediaUri")]
        Task<JALNOBEX.Onvif.Contract.Types.MediaUri> GetStreamUri(JALNOBEX.Onvif.Contract.Types.StreamSetup StreamSetup, string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/StartMulticastStreaming")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task StartMulticastStreaming(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/StopMulticastStreaming")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task StopMulticastStreaming(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetSynchronizationPoint")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task SetSynchronizationPoint(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetSnapshotUri")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="MediaUri")]
        Task<JALNOBEX.Onvif.Contract.Types.MediaUri> GetSnapshotUri(string ProfileToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceModes")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="VideoSourceModes")]
        Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesResponse> GetVideoSourceModes(JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoSourceMode")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Reboot")]
        Task<bool> SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetOSDs")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="OSDs")]
        Task<JALNOBEX.Onvif.Contract.Types.GetOSDsResponse> GetOSDs(JALNOBEX.Onvif.Contract.Types.GetOSDsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetOSD")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.GetOSDResponse> GetOSD(JALNOBEX.Onvif.Contract.Types.GetOSDRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/GetOSDOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.GetOSDOptionsResponse> GetOSDOptions(JALNOBEX.Onvif.Contract.Types.GetOSDOptionsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/SetOSD")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.SetOSDResponse> SetOSD(JALNOBEX.Onvif.Contract.Types.SetOSDRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/CreateOSD")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.CreateOSDResponse> CreateOSD(JALNOBEX.Onvif.Contract.Types.CreateOSDRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/media/wsdl/DeleteOSD")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        Task<JALNOBEX.Onvif.Contract.Types.DeleteOSDResponse> DeleteOSD(JALNOBEX.Onvif.Contract.Types.DeleteOSDRequest request);
    }
}
