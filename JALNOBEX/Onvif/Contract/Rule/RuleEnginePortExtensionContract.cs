/*
 * Declares a vendor rule-control SOAP service. CreateRule takes a RuleItem and returns a string
 * id, which DeleteRule and GetRule then accept. UpdateRule takes a whole RuleItem, and GetRules
 * takes no arguments and returns one RuleResponse.
 */
namespace JALNOBEX.Onvif.Contract.Rule
{
    using System.ServiceModel;

    /// <summary>
    /// XmlSerializer is chosen both here for the whole contract and again on each operation, so
    /// RuleItem and RuleResponse are written by XmlSerializer rather than the data contract
    /// serializer.
    /// </summary>
    [XmlSerializerFormatAttribute]
    [JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute]
    [ServiceContractAttribute(ConfigurationName="IRuleControlService", Namespace="http://www.nvr-vendor.example/ver1/Rule/wsdl")]
    public interface RuleEnginePortExtensionContract
    {
        /// <summary>
        /// The returned id string goes on the wire inside an element named Rule, while the reply
        /// action is the bare name RuleId rather than a URI.
        /// </summary>
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Rule/wsdl/CreateRule", ReplyAction="RuleId")]
        [XmlSerializerFormatAttribute]
        [return: MessageParameter(Name="Rule")]
        string CreateRule(RuleItem newRule);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Rule/wsdl/UpdateRule", ReplyAction="")]
        [XmlSerializerFormatAttribute]
        void UpdateRule(RuleItem rule);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Rule/wsdl/DeleteRule", ReplyAction="")]
        [XmlSerializerFormatAttribute]
        void DeleteRule(string id);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Rule/wsdl/GetRule", ReplyAction="Rule")]
        [XmlSerializerFormatAttribute]
        RuleItem GetRule(string id);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Rule/wsdl/GetRules", ReplyAction="Rules")]
        [XmlSerializerFormatAttribute]
        RuleResponse GetRules();
    }
}
