/*
 * Declares the client-side asynchronous contract for the analytics rule engine: a caller obtains
 * it through a WCF channel whose endpoint configuration is named RuleEnginePort, and each call
 * becomes one SOAP request with the listed Action. All six operations use the XmlSerializer and
 * register the same three known types, so derived types of MessageDescription, ConfigurationEntity
 * and DeviceEntity can appear in bodies. No catch-all Action="*" operation is declared, so a reply
 * or request whose Action matches none of these is not routed to a method here.
 */
namespace JALNOBEX.Onvif.Contract.Rule
{
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel.Channels;
    using JALNOBEX.Onvif.Contract.Types;
    using System.Threading.Tasks;

    /// <summary>
    /// The Actions use the ver20 analytics namespace. Each operation returns a Task, so callers
    /// await the reply instead of blocking.
    /// </summary>
    [ServiceContractAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", ConfigurationName="RuleEnginePort")]
    public interface AsyncRuleEnginePortContract {
        
        /// <summary>
        /// The only operation that takes a bare configuration token instead of a request object.
        /// MessageParameter renames the reply element to SupportedRules; without it WCF would
        /// expect GetSupportedRulesResult.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/GetSupportedRules")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="SupportedRules")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SupportedRules> GetSupportedRules(string ConfigurationToken);
        
        /// <summary>
        /// Takes one request object and sets no return element name, so the reply layout depends on
        /// how CreateRulesResponse is declared.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/CreateRules")]
        [XmlSerializerFormat()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateRulesResponse> CreateRules(JALNOBEX.Onvif.Contract.Types.CreateRulesRequest request);
        
        /// <summary>
        /// Same request and response shape as CreateRules; the caller names the rules to remove
        /// inside DeleteRulesRequest.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/DeleteRules")]
        [XmlSerializerFormat()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteRulesResponse> DeleteRules(JALNOBEX.Onvif.Contract.Types.DeleteRulesRequest request);
        
        /// <summary>
        /// The return element is renamed to Rule, so the response is read from elements with that
        /// name rather than GetRulesResult.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/GetRules")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Rule")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRulesResponse> GetRules(JALNOBEX.Onvif.Contract.Types.GetRulesRequest request);
        
        /// <summary>
        /// The return element is renamed to RuleOptions; changing this name breaks matching against
        /// replies that use the analytics schema.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/GetRuleOptions")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="RuleOptions")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRuleOptionsResponse> GetRuleOptions(JALNOBEX.Onvif.Contract.Types.GetRuleOptionsRequest request);
        
        /// <summary>
        /// Like CreateRules, carries all input in ModifyRulesRequest and awaits a
        /// ModifyRulesResponse.
        /// </summary>
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver20/analytics/wsdl/ModifyRules")]
        [XmlSerializerFormat()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ModifyRulesResponse> ModifyRules(JALNOBEX.Onvif.Contract.Types.ModifyRulesRequest request);
    }
}
