namespace JALNOBEX.Onvif.Contract.Media
{
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using JALNOBEX.WCF.Common.Dispatch;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", ConfigurationName="Media")]
    [DispatchBySoapBody()]
    public interface MediaContract
    {
        [OperationContract(Action = "*")]
        System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Capabilities GetServiceCapabilities();
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdlGetVideoSources/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="VideoSources")]
        JALNOBEX.Onvif.Contract.Types.GetVideoSourcesResponse1 GetVideoSources(JALNOBEX.Onvif.Contract.Types.GetVideoSourcesRequest1 request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSources")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="AudioSources")]
        JALNOBEX.Onvif.Contract.Types.GetAudioSourcesResponse1 GetAudioSources(JALNOBEX.Onvif.Contract.Types.GetAudioSourcesRequest1 request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputs")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="AudioOutputs")]
        JALNOBEX.Onvif.Contract.Types.GetAudioOutputsResponse1 GetAudioOutputs(JALNOBEX.Onvif.Contract.Types.GetAudioOutputsRequest1 request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/CreateProfile")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Profile")]
        JALNOBEX.Onvif.Contract.Types.Profile CreateProfile(string Name, string Token);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdlGetProfile/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Profile")]
        JALNOBEX.Onvif.Contract.Types.Profile GetProfile(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetProfiles")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Profiles")]
        JALNOBEX.Onvif.Contract.Types.GetProfilesResponse GetProfiles(JALNOBEX.Onvif.Contract.Types.GetProfilesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveVideoEncoderConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddVideoSourceConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveVideoSourceConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddAudioEncoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveAudioEncoderConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddAudioSourceConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveAudioSourceConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddPTZConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddPTZConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemovePTZConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemovePTZConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddVideoAnalyticsConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddVideoAnalyticsConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveVideoAnalyticsConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveVideoAnalyticsConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddMetadataConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddMetadataConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveMetadataConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveMetadataConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioOutputConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddAudioOutputConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioOutputConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveAudioOutputConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/AddAudioDecoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void AddAudioDecoderConfiguration(string ProfileToken, string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/RemoveAudioDecoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void RemoveAudioDecoderConfiguration(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/DeleteProfile")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void DeleteProfile(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdlGetAudioSourceConfigurations/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsResponse GetVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoAnalyticsConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsResponse GetMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration GetVideoSourceConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration GetVideoEncoderConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration GetAudioSourceConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration GetAudioEncoderConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration GetVideoAnalyticsConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.MetadataConfiguration GetMetadataConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration GetAudioOutputConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration GetAudioDecoderConfiguration(string ConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsResponse GetCompatibleVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoEncoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoSourceConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsResponse GetCompatibleVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoSourceConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioEncoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsResponse GetCompatibleAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioEncoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioSourceConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsResponse GetCompatibleAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioSourceConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoAnalyticsConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsResponse GetCompatibleVideoAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleVideoAnalyticsConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleMetadataConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsResponse GetCompatibleMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleMetadataConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioOutputConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsResponse GetCompatibleAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioOutputConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioDecoderConfigurations")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Configurations")]
        JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsResponse GetCompatibleAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleAudioDecoderConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetVideoEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioSourceConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioEncoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetAudioEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoAnalyticsConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetVideoAnalyticsConfiguration(JALNOBEX.Onvif.Contract.Types.VideoAnalyticsConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetMetadataConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetMetadataConfiguration(JALNOBEX.Onvif.Contract.Types.MetadataConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioOutputConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetAudioDecoderConfiguration")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetAudioDecoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration Configuration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdlGetVideoSourceConfigurationOptions/")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions GetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.MetadataConfigurationOptions GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurationOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions GetAudioDecoderConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetGuaranteedNumberOfVideoEncoderInstances")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesResponse GetGuaranteedNumberOfVideoEncoderInstances(JALNOBEX.Onvif.Contract.Types.GetGuaranteedNumberOfVideoEncoderInstancesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetStreamUri")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="MediaUri")]
        JALNOBEX.Onvif.Contract.Types.MediaUri GetStreamUri(JALNOBEX.Onvif.Contract.Types.StreamSetup StreamSetup, string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/StartMulticastStreaming")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void StartMulticastStreaming(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/StopMulticastStreaming")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void StopMulticastStreaming(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetSynchronizationPoint")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        void SetSynchronizationPoint(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetSnapshotUri")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="MediaUri")]
        JALNOBEX.Onvif.Contract.Types.MediaUri GetSnapshotUri(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetVideoSourceModes")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="VideoSourceModes")]
        JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesResponse GetVideoSourceModes(JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetVideoSourceMode")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Reboot")]
        bool SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetOSDs")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="OSDs")]
        JALNOBEX.Onvif.Contract.Types.GetOSDsResponse GetOSDs(JALNOBEX.Onvif.Contract.Types.GetOSDsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.GetOSDResponse GetOSD(JALNOBEX.Onvif.Contract.Types.GetOSDRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetOSDOptions")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.GetOSDOptionsResponse GetOSDOptions(JALNOBEX.Onvif.Contract.Types.GetOSDOptionsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/SetOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.SetOSDResponse SetOSD(JALNOBEX.Onvif.Contract.Types.SetOSDRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/CreateOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.CreateOSDResponse CreateOSD(JALNOBEX.Onvif.Contract.Types.CreateOSDRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/DeleteOSD")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.DeleteOSDResponse DeleteOSD(JALNOBEX.Onvif.Contract.Types.DeleteOSDRequest request);
    }
}
