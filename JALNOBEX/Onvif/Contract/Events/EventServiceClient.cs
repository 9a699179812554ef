namespace JALNOBEX.Onvif.Contract.Events {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting.Messaging;
    using System.Net.Security;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Diagnostics;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel.Security;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Description;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreatePullPointSubscription", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class _CreatePullPointSubscriptionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        public FilterType Filter;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InitialTerminationTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=2)]
        public CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any;
        
        public _CreatePullPointSubscriptionRequest() {
        }
        
        public _CreatePullPointSubscriptionRequest(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, System.Xml.XmlElement[] Any) {
            this.Filter = Filter;
            this.InitialTerminationTime = InitialTerminationTime;
            this.SubscriptionPolicy = SubscriptionPolicy;
            this.Any = Any;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreatePullPointSubscriptionResponse", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class _CreatePullPointSubscriptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        public EndpointReferenceType SubscriptionReference;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
        public System.DateTime CurrentTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", IsNullable=true)]
        public System.Nullable<System.DateTime> TerminationTime;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any;
        
        public _CreatePullPointSubscriptionResponse() {
        }
        
        public _CreatePullPointSubscriptionResponse(EndpointReferenceType SubscriptionReference, System.DateTime CurrentTime, System.Nullable<System.DateTime> TerminationTime, System.Xml.XmlElement[] Any) {
            this.SubscriptionReference = SubscriptionReference;
            this.CurrentTime = CurrentTime;
            this.TerminationTime = TerminationTime;
            this.Any = Any;
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventPropertiesResponse", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class _GetEventPropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TopicNamespaceLocation", DataType="anyURI")]
        public string[] TopicNamespaceLocation;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
        public bool FixedTopicSet;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
        public TopicSetType TopicSet;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("TopicExpressionDialect", Namespace="http://docs.oasis-open.org/wsn/b-2", DataType="anyURI")]
        public string[] TopicExpressionDialect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute("MessageContentFilterDialect", DataType="anyURI")]
        public string[] MessageContentFilterDialect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute("ProducerPropertiesFilterDialect", DataType="anyURI")]
        public string[] ProducerPropertiesFilterDialect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute("MessageContentSchemaLocation", DataType="anyURI")]
        public string[] MessageContentSchemaLocation;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.Xml.XmlElement[] Any;
        
        public _GetEventPropertiesResponse() {
        }
        
        public _GetEventPropertiesResponse(string[] TopicNamespaceLocation, bool FixedTopicSet, TopicSetType TopicSet, string[] TopicExpressionDialect, string[] MessageContentFilterDialect, string[] ProducerPropertiesFilterDialect, string[] MessageContentSchemaLocation, System.Xml.XmlElement[] Any) {
            this.TopicNamespaceLocation = TopicNamespaceLocation;
            this.FixedTopicSet = FixedTopicSet;
            this.TopicSet = TopicSet;
            this.TopicExpressionDialect = TopicExpressionDialect;
            this.MessageContentFilterDialect = MessageContentFilterDialect;
            this.ProducerPropertiesFilterDialect = ProducerPropertiesFilterDialect;
            this.MessageContentSchemaLocation = MessageContentSchemaLocation;
            this.Any = Any;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EventServiceClient : System.ServiceModel.ClientBase<IEventService>, IEventService {
        
        public EventServiceClient() {
        }
        
        public EventServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EventServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EventServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EventServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<Capabilities> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<_CreatePullPointSubscriptionResponse> JALNOBEX.Onvif.Contract.Events.IEventService.CreatePullPointSubscriptionAsync(_CreatePullPointSubscriptionRequest request) {
            return base.Channel.CreatePullPointSubscriptionAsync(request);
        }

        public async System.Threading.Tasks.Task<EndpointReferenceType> CreatePullPointSubscriptionAsync(string InitialTerminationTime, bool supportSubscriptionPolicy) {
            _CreatePullPointSubscriptionRequest inValue = new _CreatePullPointSubscriptionRequest();
            inValue.Filter = null;
            inValue.InitialTerminationTime = InitialTerminationTime;

            if (supportSubscriptionPolicy)
            {
                inValue.SubscriptionPolicy = new CreatePullPointSubscriptionSubscriptionPolicy();
            }
            
            inValue.Any = new System.Xml.XmlElement[0];
            _CreatePullPointSubscriptionResponse retVal = await ((JALNOBEX.Onvif.Contract.Events.IEventService)(this)).CreatePullPointSubscriptionAsync(inValue);
            System.DateTime CurrentTime1 = retVal.CurrentTime;
            System.DateTime? TerminationTime1 = retVal.TerminationTime;
            System.Xml.XmlElement[] Any1 = retVal.Any;
            return retVal.SubscriptionReference;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<_GetEventPropertiesResponse> JALNOBEX.Onvif.Contract.Events.IEventService.GetEventPropertiesAsync(_GetEventPropertiesRequest request) {
            return base.Channel.GetEventPropertiesAsync(request);
        }
        
        public System.Threading.Tasks.Task<_GetEventPropertiesResponse> GetEventPropertiesAsync() {
            _GetEventPropertiesRequest inValue = new _GetEventPropertiesRequest();
            return ((JALNOBEX.Onvif.Contract.Events.IEventService)(this)).GetEventPropertiesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubscribeResponse1> JALNOBEX.Onvif.Contract.Events.IEventService.SubscribeAsync(_SubscribeRequest request) {
            return base.Channel.SubscribeAsync(request);
        }
        
        public async System.Threading.Tasks.Task<SubscribeResponse> Subscribe(Subscribe Subscribe1) {
            _SubscribeRequest inValue = new _SubscribeRequest();
            inValue.Subscribe = Subscribe1;
            SubscribeResponse1 retVal = await ((JALNOBEX.Onvif.Contract.Events.IEventService)(this)).SubscribeAsync(inValue);
            return retVal.SubscribeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCurrentMessageResponse1> JALNOBEX.Onvif.Contract.Events.IEventService.GetCurrentMessageAsync(_GetCurrentMessageRequest request) {
            return base.Channel.GetCurrentMessageAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCurrentMessageResponse1> GetCurrentMessageAsync(GetCurrentMessage GetCurrentMessage1) {
            _GetCurrentMessageRequest inValue = new _GetCurrentMessageRequest();
            inValue.GetCurrentMessage = GetCurrentMessage1;
            return ((JALNOBEX.Onvif.Contract.Events.IEventService)(this)).GetCurrentMessageAsync(inValue);
        }
    }
}
