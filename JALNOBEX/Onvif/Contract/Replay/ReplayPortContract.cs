namespace JALNOBEX.Onvif.Contract.Replay
{
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel.Channels;
    using JALNOBEX.Onvif.Contract.Types;
    using JALNOBEX.WCF.Common.Dispatch;
    using System.Threading.Tasks;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="ReplayPort", Namespace="http://www.onvif.org/ver10/replay/wsdl")]
    public interface AsyncReplayPortContract
    {
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Capabilities")]
        Task<Capabilities> GetServiceCapabilities();
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetReplayUri")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Uri")]
        Task<JALNOBEX.Onvif.Contract.Types.GetReplayUriResponse> GetReplayUri(JALNOBEX.Onvif.Contract.Types.GetReplayUriRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetReplayConfiguration")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Configuration")]
        Task<JALNOBEX.Onvif.Contract.Types.ReplayConfiguration> GetReplayConfiguration();
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/SetReplayConfiguration")]
        [XmlSerializerFormat()]
        Task SetReplayConfiguration(JALNOBEX.Onvif.Contract.Types.ReplayConfiguration Configuration);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="ReplayPort", Namespace="http://www.onvif.org/ver10/replay/wsdl")]
    [DispatchBySoapBodyAttribute()]
    public interface ReplayPortContract
    {
        
        [OperationContract(Action="*")]
        System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Capabilities")]
        Capabilities GetServiceCapabilities();
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetReplayUri")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Uri")]
        JALNOBEX.Onvif.Contract.Types.GetReplayUriResponse GetReplayUri(JALNOBEX.Onvif.Contract.Types.GetReplayUriRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/GetReplayConfiguration")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Configuration")]
        JALNOBEX.Onvif.Contract.Types.ReplayConfiguration GetReplayConfiguration();
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/replay/wsdl/SetReplayConfiguration")]
        [XmlSerializerFormat()]
        void SetReplayConfiguration(JALNOBEX.Onvif.Contract.Types.ReplayConfiguration Configuration);
    }
}
