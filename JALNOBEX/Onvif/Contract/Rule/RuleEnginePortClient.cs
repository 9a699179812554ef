/*
 * Typed proxy for the rule engine service. Each method passes its token or request object straight
 * to the ClientBase channel for AsyncRuleEnginePortContract and hands back the channel's task
 * without awaiting it. Rule creation, deletion, listing, options and modification travel as
 * request and response message types. GetSupportedRules takes a bare configuration token instead.
 */
namespace JALNOBEX.Onvif.Contract.Rule
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using JALNOBEX.Onvif.Contract.Types;
    
    
    public class RuleEnginePortClient : System.ServiceModel.ClientBase<AsyncRuleEnginePortContract>, AsyncRuleEnginePortContract {
        
        /// <summary>
        /// Takes its endpoint from the application configuration for the contract. The overloads
        /// below select a named configuration, a different address, or a binding built in code.
        /// </summary>
        public RuleEnginePortClient() {
        }
        
        public RuleEnginePortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RuleEnginePortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RuleEnginePortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RuleEnginePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The token is forwarded without any check here, so null or unknown values reach the
        /// service as they are.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SupportedRules> GetSupportedRules(string ConfigurationToken) {
            return base.Channel.GetSupportedRules(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateRulesResponse> CreateRules(JALNOBEX.Onvif.Contract.Types.CreateRulesRequest request) {
            return base.Channel.CreateRules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteRulesResponse> DeleteRules(JALNOBEX.Onvif.Contract.Types.DeleteRulesRequest request) {
            return base.Channel.DeleteRules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRulesResponse> GetRules(JALNOBEX.Onvif.Contract.Types.GetRulesRequest request) {
            return base.Channel.GetRules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRuleOptionsResponse> GetRuleOptions(JALNOBEX.Onvif.Contract.Types.GetRuleOptionsRequest request) {
            return base.Channel.GetRuleOptions(request);
        }
        
        /// <summary>
        /// This is an explicit interface implementation, so ModifyRules is callable only through an
        /// AsyncRuleEnginePortContract reference, not on a RuleEnginePortClient variable.
        /// </summary>
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ModifyRulesResponse> AsyncRuleEnginePortContract.ModifyRules(JALNOBEX.Onvif.Contract.Types.ModifyRulesRequest request) {
            return base.Channel.ModifyRules(request);
        }
    }
}
