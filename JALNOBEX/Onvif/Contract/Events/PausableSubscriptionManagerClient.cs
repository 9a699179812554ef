namespace JALNOBEX.Onvif.Contract.Events {
    #pragma warning disable 1591
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PausableSubscriptionManagerClient : System.ServiceModel.ClientBase<IPausableSubscriptionManager>, IPausableSubscriptionManager {
        
        public PausableSubscriptionManagerClient() {
        }
        
        public PausableSubscriptionManagerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PausableSubscriptionManagerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PausableSubscriptionManagerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PausableSubscriptionManagerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RenewResponse1 JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager.Renew(RenewRequest request) {
            return base.Channel.Renew(request);
        }
        
        public RenewResponse Renew(Renew Renew1) {
            RenewRequest inValue = new RenewRequest();
            inValue.Renew = Renew1;
            RenewResponse1 retVal = ((JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager)(this)).Renew(inValue);
            return retVal.RenewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnsubscribeResponse1 JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager.Unsubscribe(UnsubscribeRequest request) {
            return base.Channel.Unsubscribe(request);
        }
        
        public UnsubscribeResponse Unsubscribe(Unsubscribe Unsubscribe1) {
            UnsubscribeRequest inValue = new UnsubscribeRequest();
            inValue.Unsubscribe = Unsubscribe1;
            UnsubscribeResponse1 retVal = ((JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager)(this)).Unsubscribe(inValue);
            return retVal.UnsubscribeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PauseSubscriptionResponse1 JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager.PauseSubscription(PauseSubscriptionRequest request) {
            return base.Channel.PauseSubscription(request);
        }
        
        public PauseSubscriptionResponse PauseSubscription(PauseSubscription PauseSubscription1) {
            PauseSubscriptionRequest inValue = new PauseSubscriptionRequest();
            inValue.PauseSubscription = PauseSubscription1;
            PauseSubscriptionResponse1 retVal = ((JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager)(this)).PauseSubscription(inValue);
            return retVal.PauseSubscriptionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResumeSubscriptionResponse1 JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager.ResumeSubscription(ResumeSubscriptionRequest request) {
            return base.Channel.ResumeSubscription(request);
        }
        
        public ResumeSubscriptionResponse ResumeSubscription(ResumeSubscription ResumeSubscription1) {
            ResumeSubscriptionRequest inValue = new ResumeSubscriptionRequest();
            inValue.ResumeSubscription = ResumeSubscription1;
            ResumeSubscriptionResponse1 retVal = ((JALNOBEX.Onvif.Contract.Events.IPausableSubscriptionManager)(this)).ResumeSubscription(inValue);
            return retVal.ResumeSubscriptionResponse;
        }
    }
    
    #pragma warning restore 1591
}
