/*
 * Wrapped message contracts for the analytics service's rule and module operations. Each class
 * becomes one SOAP body whose wrapper element is named by WrapperName in the ver20 analytics
 * namespace, with its fields written as child elements in Order. Rules and analytics modules share
 * the Config element type, so their create, modify and get messages differ only in element name.
 * The delete requests name their targets by plain strings instead. Reply classes with no fields
 * produce an empty wrapper element. Each constructor stores its arguments as given, so array
 * arguments stay shared with the caller.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the analytics service GetRuleOptions operation (tan:GetRuleOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRuleOptions", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetRuleOptionsRequest
    {
        /// <summary>
        /// Under XmlSerializer an XmlQualifiedName is written as prefixed text, and the serializer
        /// declares the prefix for its namespace. Setting the namespace on this value is what makes
        /// the rule type resolvable on the other side.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public System.Xml.XmlQualifiedName RuleType;

        /// <summary>
        /// Order=1 puts the configuration token after RuleType in the body. Changing either Order
        /// value changes the element sequence on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        public string ConfigurationToken;

        /// <summary>
        /// Leaves RuleType and ConfigurationToken null until they are assigned.
        /// </summary>
        public GetRuleOptionsRequest()
        {
        }

        /// <summary>
        /// The parameters have the same names as the fields, so the this. prefix below is what
        /// reaches the fields. Without it each line would assign a parameter to itself.
        /// </summary>
        public GetRuleOptionsRequest(System.Xml.XmlQualifiedName RuleType, string ConfigurationToken)
        {
            this.RuleType = RuleType;
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the analytics service GetRuleOptions operation (tan:GetRuleOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRuleOptionsResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetRuleOptionsResponse
    {
        /// <summary>
        /// Under XmlSerializer, each array entry becomes its own RuleOptions element directly under
        /// the reply wrapper, with no enclosing array element. A null array and an empty one both
        /// write no RuleOptions elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RuleOptions")]
        public ConfigOptions[] RuleOptions;

        public GetRuleOptionsResponse()
        {
        }

        public GetRuleOptionsResponse(ConfigOptions[] RuleOptions)
        {
            // Stores the caller's array reference rather than a copy, so later changes to that
            // array show up in this reply.
            this.RuleOptions = RuleOptions;
        }
    }

    /// <summary>
    /// Request of the analytics service CreateRules operation (tan:CreateRules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class CreateRulesRequest
    {
        /// <summary>
        /// The configuration token comes first in the body, ahead of the rules it applies to.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Each Config entry is written as a separate Rule element. The same Config type also
        /// carries analytics modules further down, where the element name is AnalyticsModule
        /// instead.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule;

        public CreateRulesRequest()
        {
        }

        /// <summary>
        /// Both arguments are kept by reference, so the Rule array is shared with the caller.
        /// </summary>
        public CreateRulesRequest(string ConfigurationToken, Config[] Rule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.Rule = Rule;
        }
    }

    /// <summary>
    /// Reply of the analytics service CreateRules operation (tan:CreateRulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class CreateRulesResponse
    {
    }

    /// <summary>
    /// Request of the analytics service DeleteRules operation (tan:DeleteRules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteRules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class DeleteRulesRequest
    {
        /// <summary>
        /// Names the configuration whose rules are removed. It is written before the list of names.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Rules are identified here by name strings rather than by Config objects. Each string
        /// becomes its own RuleName element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("RuleName")]
        public string[] RuleName;

        public DeleteRulesRequest()
        {
        }

        public DeleteRulesRequest(string ConfigurationToken, string[] RuleName)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.RuleName = RuleName;
        }
    }

    /// <summary>
    /// Reply of the analytics service DeleteRules operation (tan:DeleteRulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteRulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class DeleteRulesResponse
    {
    }

    /// <summary>
    /// Request of the analytics service GetRules operation (tan:GetRules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetRulesRequest
    {
        /// <summary>
        /// The only input is the configuration token; the reply carries the rules as Config
        /// entries.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        public GetRulesRequest()
        {
        }

        public GetRulesRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the analytics service GetRules operation (tan:GetRulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetRulesResponse
    {
        /// <summary>
        /// Uses the same Config type and Rule element name as CreateRulesRequest. An array read
        /// from this reply can therefore be passed unchanged into a create or modify request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule;

        public GetRulesResponse()
        {
        }

        public GetRulesResponse(Config[] Rule)
        {
            this.Rule = Rule;
        }
    }

    /// <summary>
    /// Request of the analytics service ModifyRules operation (tan:ModifyRules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyRules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class ModifyRulesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Has the same shape as CreateRulesRequest: a token followed by repeated Rule elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule;

        public ModifyRulesRequest()
        {
        }

        /// <summary>
        /// The argument order matches the Order values, token first and then the rules.
        /// </summary>
        public ModifyRulesRequest(string ConfigurationToken, Config[] Rule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.Rule = Rule;
        }
    }

    /// <summary>
    /// Reply of the analytics service ModifyRules operation (tan:ModifyRulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyRulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class ModifyRulesResponse
    {
    }

    /// <summary>
    /// Request of the analytics service CreateAnalyticsModules operation (tan:CreateAnalyticsModules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class CreateAnalyticsModulesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Reuses Config, the same type used for rules, under the element name AnalyticsModule.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule;

        public CreateAnalyticsModulesRequest()
        {
        }

        public CreateAnalyticsModulesRequest(string ConfigurationToken, Config[] AnalyticsModule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModule = AnalyticsModule;
        }
    }

    /// <summary>
    /// Reply of the analytics service CreateAnalyticsModules operation (tan:CreateAnalyticsModulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateAnalyticsModulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class CreateAnalyticsModulesResponse
    {
    }

    /// <summary>
    /// Request of the analytics service DeleteAnalyticsModules operation (tan:DeleteAnalyticsModules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class DeleteAnalyticsModulesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Modules are named by string, as in DeleteRulesRequest. Each entry is written as its own
        /// AnalyticsModuleName element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleName")]
        public string[] AnalyticsModuleName;

        public DeleteAnalyticsModulesRequest()
        {
        }

        public DeleteAnalyticsModulesRequest(string ConfigurationToken, string[] AnalyticsModuleName)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModuleName = AnalyticsModuleName;
        }
    }

    /// <summary>
    /// Reply of the analytics service DeleteAnalyticsModules operation (tan:DeleteAnalyticsModulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnalyticsModulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class DeleteAnalyticsModulesResponse
    {
    }

    /// <summary>
    /// Request of the analytics service GetAnalyticsModules operation (tan:GetAnalyticsModules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetAnalyticsModulesRequest
    {
        /// <summary>
        /// The only body element of this request; the module list comes back in
        /// GetAnalyticsModulesResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        public GetAnalyticsModulesRequest()
        {
        }

        public GetAnalyticsModulesRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the analytics service GetAnalyticsModules operation (tan:GetAnalyticsModulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsModulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class GetAnalyticsModulesResponse
    {
        /// <summary>
        /// Has the same element name and type as the modify and create requests, so this reply's
        /// array can be sent back in ModifyAnalyticsModulesRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule;

        public GetAnalyticsModulesResponse()
        {
        }

        public GetAnalyticsModulesResponse(Config[] AnalyticsModule)
        {
            this.AnalyticsModule = AnalyticsModule;
        }
    }

    /// <summary>
    /// Request of the analytics service ModifyAnalyticsModules operation (tan:ModifyAnalyticsModules).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class ModifyAnalyticsModulesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule;

        public ModifyAnalyticsModulesRequest()
        {
        }

        /// <summary>
        /// Stores the token and the shared module array as given, with no check of either.
        /// </summary>
        public ModifyAnalyticsModulesRequest(string ConfigurationToken, Config[] AnalyticsModule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModule = AnalyticsModule;
        }
    }

    /// <summary>
    /// Reply of the analytics service ModifyAnalyticsModules operation (tan:ModifyAnalyticsModulesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyAnalyticsModulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class ModifyAnalyticsModulesResponse
    {
    }
}
