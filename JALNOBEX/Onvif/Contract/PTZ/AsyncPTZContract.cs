namespace JALNOBEX.Onvif.Contract.PTZ
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", ConfigurationName = "PTZ")]
    public interface AsyncPTZContract
    {
        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "Capabilities")]
        System.Threading.Tasks.Task<Capabilities> GetServiceCapabilities();

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetNodes")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZNode")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNodesResponse> GetNodes(JALNOBEX.Onvif.Contract.Types.GetNodesRequest request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetNode")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZNode")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZNode> GetNode(string NodeToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetConfiguration")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZConfiguration> GetConfiguration(string PTZConfigurationToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetConfigurations")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetConfigurationsResponse> GetConfigurations(JALNOBEX.Onvif.Contract.Types.GetConfigurationsRequest request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/SetConfiguration")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task SetConfiguration(JALNOBEX.Onvif.Contract.Types.PTZConfiguration PTZConfiguration, bool ForcePersistence);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetConfigurationOptions")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZConfigurationOptions")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZConfigurationOptions> GetConfigurationOptions(string ConfigurationToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/SendAuxiliaryCommand")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "AuxiliaryResponse")]
        System.Threading.Tasks.Task<string> SendAuxiliaryCommand(string ProfileToken, string AuxiliaryData);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetPresets")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "Preset")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPresetsResponse1> GetPresets(JALNOBEX.Onvif.Contract.Types.GetPresetsRequest1 request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/SetPreset")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetPresetResponse> SetPreset(JALNOBEX.Onvif.Contract.Types.SetPresetRequest request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/RemovePreset")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task RemovePreset(string ProfileToken, string PresetToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GotoPreset")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task GotoPreset(string ProfileToken, string PresetToken, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GotoHomePosition")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task GotoHomePosition(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/SetHomePosition")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task SetHomePosition(string ProfileToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/ContinuousMove")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ContinuousMoveResponse> ContinuousMove(JALNOBEX.Onvif.Contract.Types.ContinuousMoveRequest request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/RelativeMove")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task RelativeMove(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZVector Translation, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetStatus")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZStatus")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZStatus> GetStatus(string ProfileToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/AbsoluteMove")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task AbsoluteMove(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZVector Position, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/Stop")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task Stop(string ProfileToken, bool PanTilt, bool Zoom);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetPresetTours")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PresetTour")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPresetToursResponse> GetPresetTours(JALNOBEX.Onvif.Contract.Types.GetPresetToursRequest request);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetPresetTour")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PresetTour")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PresetTour> GetPresetTour(string ProfileToken, string PresetTourToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetPresetTourOptions")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "Options")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZPresetTourOptions> GetPresetTourOptions(string ProfileToken, string PresetTourToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/CreatePresetTour")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PresetTourToken")]
        System.Threading.Tasks.Task<string> CreatePresetTour(string ProfileToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/ModifyPresetTour")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task ModifyPresetTour(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PresetTour PresetTour);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/OperatePresetTour")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task OperatePresetTour(string ProfileToken, string PresetTourToken, JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation Operation);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/RemovePresetTour")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task RemovePresetTour(string ProfileToken, string PresetTourToken);

        [OperationContract(Action = "http://www.onvif.org/ver20/ptz/wsdl/GetCompatibleConfigurations")]
        [XmlSerializerFormat]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name = "PTZConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleConfigurationsResponse> GetCompatibleConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleConfigurationsRequest request);
    }
}
