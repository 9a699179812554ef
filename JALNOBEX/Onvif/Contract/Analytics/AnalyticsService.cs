using System;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JALNOBEX.Onvif.Contract;

namespace JALNOBEX.Onvif.Contract.Analytics
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", ConfigurationName = "AnalyticsEnginePort")]
    public interface AnalyticsEnginePortContract
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetServiceCapabilities", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "Capabilities")]
        JALNOBEX.Onvif.Contract.Analytics.Capabilities GetServiceCapabilities();
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetSupportedAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "SupportedAnalyticsModules")]
        JALNOBEX.Onvif.Contract.Types.SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/CreateAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesResponse CreateAnalyticsModules(JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/DeleteAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesResponse DeleteAnalyticsModules(JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "AnalyticsModule")]
        JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesResponse GetAnalyticsModules(JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/ModifyAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesResponse ModifyAnalyticsModules(JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", ConfigurationName = "AnalyticsEnginePort")]
    public interface AsyncAnalyticsEnginePortContract
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetServiceCapabilities", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "Capabilities")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Analytics.Capabilities> GetServiceCapabilities();
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetSupportedAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "SupportedAnalyticsModules")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SupportedAnalyticsModules> GetSupportedAnalyticsModules(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/CreateAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesResponse> CreateAnalyticsModules(JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/DeleteAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesResponse> DeleteAnalyticsModules(JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/GetAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return : System.ServiceModel.MessageParameterAttribute(Name = "AnalyticsModule")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesResponse> GetAnalyticsModules(JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver20/analytics/wsdl/ModifyAnalyticsModules", ReplyAction = "")]
        [System.ServiceModel.XmlSerializerFormat()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesResponse> ModifyAnalyticsModules(JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesRequest request);
    }

    public class AnalyticsEnginePortClient : System.ServiceModel.ClientBase<JALNOBEX.Onvif.Contract.Analytics.AsyncAnalyticsEnginePortContract>, JALNOBEX.Onvif.Contract.Analytics.AsyncAnalyticsEnginePortContract
    {
        public AnalyticsEnginePortClient()
        {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AnalyticsEnginePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Analytics.Capabilities> GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SupportedAnalyticsModules> GetSupportedAnalyticsModules(string ConfigurationToken)
        {
            return base.Channel.GetSupportedAnalyticsModules(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesResponse> CreateAnalyticsModules(JALNOBEX.Onvif.Contract.Types.CreateAnalyticsModulesRequest request)
        {
            return base.Channel.CreateAnalyticsModules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesResponse> DeleteAnalyticsModules(JALNOBEX.Onvif.Contract.Types.DeleteAnalyticsModulesRequest request)
        {
            return base.Channel.DeleteAnalyticsModules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesResponse> GetAnalyticsModules(JALNOBEX.Onvif.Contract.Types.GetAnalyticsModulesRequest request)
        {
            return base.Channel.GetAnalyticsModules(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesResponse> ModifyAnalyticsModules(JALNOBEX.Onvif.Contract.Types.ModifyAnalyticsModulesRequest request)
        {
            return base.Channel.ModifyAnalyticsModules(request);
        }
    }
}
