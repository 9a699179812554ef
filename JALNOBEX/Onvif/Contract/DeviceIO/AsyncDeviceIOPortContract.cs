namespace JALNOBEX.Onvif.Contract.DeviceIO {
    using JALNOBEX.Onvif.Contract.Types;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", ConfigurationName="DeviceIOPort")]
    public interface AsyncDeviceIOPortContract {
        [OperationContract(Action="http://www.onvif.org/ver10/deviceIO/wsdl/GetServiceCapabilities", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        Task<Capabilities> GetServiceCapabilities();

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="RelayOutputOptions")]
        Task<GetRelayOutputOptionsResponse> GetRelayOutputOptions(GetRelayOutputOptionsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSources", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        Task<GetAudioSourcesResponse> GetAudioSources(GetAudioSourcesRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputs", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        Task<GetAudioOutputsResponse> GetAudioOutputs(GetAudioOutputsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSources", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        Task<GetVideoSourcesResponse> GetVideoSources(GetVideoSourcesRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputs", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="VideoOutputs")]
        Task<GetVideoOutputsResponse> GetVideoOutputs(GetVideoOutputsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetVideoSourceConfigurationResponse> GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetVideoOutputConfigurationResponse> GetVideoOutputConfiguration(GetVideoOutputConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetAudioSourceConfigurationResponse> GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetAudioOutputConfigurationResponse> GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetVideoSourceConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetVideoSourceConfigurationResponse> SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetVideoOutputConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetVideoOutputConfigurationResponse> SetVideoOutputConfiguration(SetVideoOutputConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetAudioSourceConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetAudioSourceConfigurationResponse> SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetAudioOutputConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetAudioOutputConfigurationResponse> SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfigurationOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfigurationOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetVideoOutputConfigurationOptionsResponse> GetVideoOutputConfigurationOptions(GetVideoOutputConfigurationOptionsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfigurationOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfigurationOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputs", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<GetRelayOutputsResponse1> GetRelayOutputs(GetRelayOutputsRequest1 request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputSettings", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task SetRelayOutputSettings(RelayOutput RelayOutput);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputState", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetRelayOutputStateResponse> SetRelayOutputState(SetRelayOutputStateRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputs", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DigitalInputs")]
        Task<GetDigitalInputsResponse> GetDigitalInputs(GetDigitalInputsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputConfigurationOptions")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="DigitalInputOptions")]
        Task<DigitalInputConfigurationInputOptions> GetDigitalInputConfigurationOptions(string Token);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetDigitalInputConfigurations", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SetDigitalInputConfigurationsResponse> SetDigitalInputConfigurations(SetDigitalInputConfigurationsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPorts")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SerialPort")]
        Task<GetSerialPortsResponse> GetSerialPorts(GetSerialPortsRequest request);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurations", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SerialPortConfiguration")]
        Task<SerialPortConfiguration> GetSerialPortConfiguration(string SerialPortToken);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SetSerialPortConfiguration", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task SetSerialPortConfiguration(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurationOptions", ReplyAction="")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SerialPortOptions")]
        Task<SerialPortConfigurationOptions> GetSerialPortConfigurationOptions(string SerialPortToken);

        [OperationContract(Action="http://www.onvif.org/ver10/deviceio/wsdl/SendReceiveSerialCommand")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Task<SendReceiveSerialCommandResponse> SendReceiveSerialCommand(SendReceiveSerialCommandRequest request);
    }
}
