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
  [ServiceContract(Namespace="http://www.onvif.org/ver10/events/wsdl", ConfigurationName="IPullPointSubscription")]
  public interface IPullPointSubscription
  {
    
    [OperationContract(Action="http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest", ReplyAction="*")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    [return: System.ServiceModel.MessageParameterAttribute(Name="CurrentTime")]
    System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Events.PullMessagesResponse> PullMessagesAsync(JALNOBEX.Onvif.Contract.Events.PullMessagesRequest request);
    
    [OperationContract(Action="http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SetSynchronizationPointRequest", ReplyAction="http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SetSynchronizationPointResponse")]
    [XmlSerializerFormat()]    
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task SetSynchronizationPointAsync();
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="IPullPoint")]
  public interface IPullPoint
  {
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesRequest", ReplyAction="")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesRequest")]
    [FaultContract(typeof(UnableToGetMessagesFaultType), 
                    Name = "UnableToGetMessagesFault",                   
                    Namespace = "http://docs.oasis-open.org/wsn/b-2",
                    Action = "http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesRequest")]                    
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task<GetMessagesResponse1> GetMessagesAsync(GetMessagesRequest request);
    
    [OperationContract(Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointRequest", ReplyAction="")]
    [FaultContract(typeof(ResourceUnknownFaultType), 
                Name = "ResourceUnknownFault",
                Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointRequest")]
    [FaultContract(typeof(UnableToDestroyPullPointFaultType), 
                Name = "UnableToDestroyPullPointFault",                   
                Namespace = "http://docs.oasis-open.org/wsn/b-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointRequest")]                    
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task<DestroyPullPointResponse1> DestroyPullPointAsync(DestroyPullPointRequest request);
    
    [OperationContract(IsOneWay=true, Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/Notify")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    System.Threading.Tasks.Task NotifyAsync(JALNOBEX.Onvif.Contract.Events.Notify1 request);
  }
}
