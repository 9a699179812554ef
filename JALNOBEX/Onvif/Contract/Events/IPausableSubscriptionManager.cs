using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.r2;
using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsn.b2;
using JALNOBEX.Onvif.Contract.Types;



namespace JALNOBEX.Onvif.Contract.Events

{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="IPausableSubscriptionManager")]
  public interface IPausableSubscriptionManager
  {
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/RenewRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/RenewRequest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
    [FaultContract(typeof(UnacceptableTerminationTimeFaultType), 
                   Name = "UnacceptableTerminationTimeFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/RenewRequest")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    JALNOBEX.Onvif.Contract.Events.RenewResponse1 Renew(JALNOBEX.Onvif.Contract.Events.RenewRequest request);
    
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/UnsubscribeRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/UnsubscribeRequest")]
    [FaultContract(typeof(UnableToDestroySubscriptionFaultType), 
                    Name = "UnableToDestroySubscriptionFault",                   
                    Namespace = "http://docs.oasis-open.org/wsn/b-2",
                    Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/UnsubscribeRequest")]    
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    JALNOBEX.Onvif.Contract.Events.UnsubscribeResponse1 Unsubscribe(JALNOBEX.Onvif.Contract.Events.UnsubscribeRequest request);
    
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/PauseSubscriptionRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                Name = "ResourceUnknownFault",
                Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/PauseSubscriptionRequest")]

    [FaultContract(typeof(PauseFailedFaultType), 
                   Name = "PauseFailedFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/PauseSubscriptionRequest")]    
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    JALNOBEX.Onvif.Contract.Events.PauseSubscriptionResponse1 PauseSubscription(JALNOBEX.Onvif.Contract.Events.PauseSubscriptionRequest request);
    
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/ResumeSubscriptionRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/ResumeSubscriptionRequest")]    
    [FaultContract(typeof(ResumeFailedFaultType),
                   Name = "ResumeFailedFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager/ResumeSubscriptionRequest")]                   
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    JALNOBEX.Onvif.Contract.Events.ResumeSubscriptionResponse1 ResumeSubscription(JALNOBEX.Onvif.Contract.Events.ResumeSubscriptionRequest request);
  }
}
