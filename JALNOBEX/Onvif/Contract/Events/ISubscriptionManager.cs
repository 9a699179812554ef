using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Xml.Serialization;
using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.r2;
using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsn.b2;
using JALNOBEX.Onvif.Contract.Types;


namespace JALNOBEX.Onvif.Contract.Events
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="ISubscriptionManager")]
  public interface ISubscriptionManager
  {
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest")]
    [FaultContract(typeof(UnacceptableTerminationTimeFaultType),
                   Name = "UnacceptableTerminationTimeFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task<RenewResponse1> RenewAsync(RenewRequest request);
    
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", ReplyAction="*")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest")]
    [FaultContract(typeof(UnableToDestroySubscriptionFaultType), 
                Name = "UnableToDestroySubscriptionFault",                   
                Namespace = "http://docs.oasis-open.org/wsn/b-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest")]               
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task<UnsubscribeResponse1> UnsubscribeAsync(UnsubscribeRequest request);
  }
}
