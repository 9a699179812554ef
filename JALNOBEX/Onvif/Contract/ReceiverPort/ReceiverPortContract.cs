#pragma warning disable 1591

namespace JALNOBEX.Onvif.Contract.ReceiverPort {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/receiver/wsdl", ConfigurationName="ReceiverPort")]
    [JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute()]
    public interface ReceiverPortContract {
        
        [System.ServiceModel.OperationContractAttribute(Action="*")]
        System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetServiceCapabilities")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        Capabilities GetServiceCapabilities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceivers")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Receivers")]
        JALNOBEX.Onvif.Contract.Types.GetReceiversResponse GetReceivers(JALNOBEX.Onvif.Contract.Types.GetReceiversRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiver")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Receiver")]
        JALNOBEX.Onvif.Contract.Types.Receiver GetReceiver(string ReceiverToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/CreateReceiver")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Receiver")]
        JALNOBEX.Onvif.Contract.Types.Receiver CreateReceiver(JALNOBEX.Onvif.Contract.Types.ReceiverConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/DeleteReceiver")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void DeleteReceiver(string ReceiverToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/ConfigureReceiver")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void ConfigureReceiver(string ReceiverToken, JALNOBEX.Onvif.Contract.Types.ReceiverConfiguration Configuration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/SetReceiverMode")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void SetReceiverMode(string ReceiverToken, JALNOBEX.Onvif.Contract.Types.ReceiverMode Mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiverState")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ReceiverState")]
        JALNOBEX.Onvif.Contract.Types.ReceiverStateInformation GetReceiverState(string ReceiverToken);
    }
}
#pragma warning restore 1591
