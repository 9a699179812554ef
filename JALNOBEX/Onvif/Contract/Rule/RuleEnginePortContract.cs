namespace JALNOBEX.Onvif.Contract.Rule
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using JALNOBEX.Onvif.Contract.Types;

    [JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="RuleEnginePort", Namespace="http://www.onvif.org/ver20/analytics/wsdl")]
    public interface RuleEnginePortContract
    {
        [OperationContractAttribute(Action="*")]
        Message UnrecognizedMessageHandler(Message msg);

        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/GetSupportedRules")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SupportedRules")]
        SupportedRules GetSupportedRules(string ConfigurationToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/CreateRules")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        CreateRulesResponse CreateRules(CreateRulesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/DeleteRules")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        DeleteRulesResponse DeleteRules(DeleteRulesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/GetRules")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Rule")]
        GetRulesResponse GetRules(GetRulesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/GetRuleOptions")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="RuleOptions")]
        GetRuleOptionsResponse GetRuleOptions(GetRuleOptionsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver20/analytics/wsdl/ModifyRules")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        ModifyRulesResponse ModifyRules(ModifyRulesRequest request);
    }
}
