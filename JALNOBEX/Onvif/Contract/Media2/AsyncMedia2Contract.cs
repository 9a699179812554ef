namespace JALNOBEX.Onvif.Contract.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", ConfigurationName="Media2")]
    public interface AsyncMedia2Contract
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Capabilities21> GetServiceCapabilities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/CreateProfile")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateProfileResponse> CreateProfile(JALNOBEX.Onvif.Contract.Types.CreateProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetProfiles")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Profiles")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetProfilesResponse1> GetProfiles(JALNOBEX.Onvif.Contract.Types.GetProfilesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/AddConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AddConfigurationResponse> AddConfiguration(JALNOBEX.Onvif.Contract.Types.AddConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/RemoveConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RemoveConfigurationResponse> RemoveConfiguration(JALNOBEX.Onvif.Contract.Types.RemoveConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/DeleteProfile")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task DeleteProfile(string Token);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsResponse1> GetVideoSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsResponse1> GetVideoEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurations/")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsResponse1> GetAudioSourceConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsResponse1> GetAudioEncoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAnalyticsConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAnalyticsConfigurationsResponse> GetAnalyticsConfigurations(JALNOBEX.Onvif.Contract.Types.GetAnalyticsConfigurationsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsResponse1> GetMetadataConfigurations(JALNOBEX.Onvif.Contract.Types.GetMetadataConfigurationsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsResponse1> GetAudioOutputConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurations")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Configurations")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsResponse1> GetAudioDecoderConfigurations(JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetVideoSourceConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetVideoEncoderConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetVideoEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetAudioSourceConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetAudioEncoderConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetAudioEncoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetMetadataConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetMetadataConfiguration(JALNOBEX.Onvif.Contract.Types.MetadataConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetAudioOutputConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetAudioDecoderConfiguration")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetAudioDecoderConfiguration(JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurationOptions/")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MetadataConfigurationOptions> GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurationOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderInstances")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Info")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.EncoderInstanceInfo> GetVideoEncoderInstances(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetStreamUri")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Uri")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetStreamUriResponse> GetStreamUri(JALNOBEX.Onvif.Contract.Types.GetStreamUriRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/StartMulticastStreaming")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task StartMulticastStreaming(string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/StopMulticastStreaming")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task StopMulticastStreaming(string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetSynchronizationPoint")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetSynchronizationPoint(string ProfileToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Uri")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetSnapshotUriResponse> GetSnapshotUri(JALNOBEX.Onvif.Contract.Types.GetSnapshotUriRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetVideoSourceModes")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="VideoSourceModes")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesResponse1> GetVideoSourceModes(JALNOBEX.Onvif.Contract.Types.GetVideoSourceModesRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetVideoSourceMode")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Reboot")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<bool> SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetOSDs")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="OSDs")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetOSDsResponse1> GetOSDs(JALNOBEX.Onvif.Contract.Types.GetOSDsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetOSDOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="OSDOptions")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.OSDConfigurationOptions> GetOSDOptions(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetOSD")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetOSD(JALNOBEX.Onvif.Contract.Types.OSDConfiguration OSD);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/CreateOSD")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="OSDToken")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<string> CreateOSD(JALNOBEX.Onvif.Contract.Types.OSDConfiguration OSD);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/DeleteOSD")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task DeleteOSD(string OSDToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetMasks")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Masks")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetMasksResponse> GetMasks(JALNOBEX.Onvif.Contract.Types.GetMasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/GetMaskOptions")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.MaskOptions> GetMaskOptions(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/SetMask")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task SetMask(JALNOBEX.Onvif.Contract.Types.Mask Mask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/CreateMask")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task<string> CreateMask(JALNOBEX.Onvif.Contract.Types.Mask Mask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver20/media/wsdl/DeleteMask")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownType(typeof(Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(Types.DeviceEntity))]
        System.Threading.Tasks.Task DeleteMask(string Token);
    }
}
