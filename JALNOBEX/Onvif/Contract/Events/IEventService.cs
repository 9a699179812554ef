namespace JALNOBEX.Onvif.Contract.Events
{
  using System;
  using System.CodeDom.Compiler;
  using System.ServiceModel;
  using System.Threading.Tasks;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.r2;
  using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsn.b2;
  using JALNOBEX.Onvif.Contract.Types;

  // http://www.onvif.org/ver10/events/wsdl/EventPortType
  // http://docs.oasis-open.org/wsn/bw-2/NotificationProducer
  // http://www.onvif.org/ver10/events/wsdl/PullPointSubscription
  // http://docs.oasis-open.org/wsn/bw-2/PullPoint    
  // http://docs.oasis-open.org/wsn/bw-2/Notification     
  // http://docs.oasis-open.org/wsn/bw-2/PausableSubscriptionManager
  // http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager

  /// <summary>
  /// Control components of the device that implements Event ONVIF service. The events handled by the device are not assumed to be known beforehand. 
  /// Event descriptions and thus topic expressions may be added at runtime and vendor specific may be supported. 
  /// This specification specifies some common events which exact representation depends on their definition in the Topic namespace.
  /// </summary>
  [ServiceContract(Namespace = "http://www.onvif.org/ver10/events/wsdl", Name = "EventService", ConfigurationName = "IEventService")]
  public interface IEventService
  {
    /// <summary>
    /// This operation returns the capabilities for the event service of the device.
    /// </summary>
    /// <returns></returns>
    [OperationContract(
        Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilities",
        ReplyAction = "*")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    [return: MessageParameter(Name = "Capabilities")]
    Task<Capabilities> GetServiceCapabilitiesAsync();

    /// <summary>
    /// This operation creates a pull-point on the device per the WS-BaseNotification specification. 
    /// The pull-point resource property document structure and its message pattern are specified by WS-BaseNotification and the WS-I Basic Profile 2.0. 
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [OperationContract(
        Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest",
        ReplyAction = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionResponse"
    )]
    [FaultContract(typeof(ResourceUnknownFaultType),
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(InvalidFilterFaultType),
                   Name = "InvalidFilterFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(TopicExpressionDialectUnknownFaultType),
                   Name = "TopicExpressionDialectUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(InvalidTopicExpressionFaultType),
                   Name = "InvalidTopicExpressionFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(TopicNotSupportedFaultType),
                   Name = "TopicNotSupportedFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(InvalidProducerPropertiesExpressionFaultType),
                   Name = "InvalidProducerPropertiesExpressionFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(InvalidMessageContentExpressionFaultType),
                   Name = "InvalidMessageContentExpressionFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(UnacceptableInitialTerminationTimeFaultType),
                   Name = "UnacceptableInitialTerminationTimeFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(UnrecognizedPolicyRequestFaultType),
                   Name = "UnrecognizedPolicyRequestFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(UnsupportedPolicyRequestFaultType),
                   Name = "UnsupportedPolicyRequestFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(NotifyMessageNotSupportedFaultType),
                   Name = "NotifyMessageNotSupportedFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [FaultContract(typeof(SubscribeCreationFailedFaultType),
                   Name = "SubscribeCreationFailedFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    [return: MessageParameter(Name = "SubscriptionReference")]
    Task<_CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(_CreatePullPointSubscriptionRequest request);

    /// <summary>
    /// Returns information about the event topics defined in this device.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [OperationContract(
        Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRequest",
        ReplyAction = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesResponse"
    )]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    [return: MessageParameter(Name = "TopicNamespaceLocation")]
    Task<_GetEventPropertiesResponse> GetEventPropertiesAsync(_GetEventPropertiesRequest request);

    /// <summary>
    /// This operation creates a subscription resource on the device. 
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [OperationContract(
        // wsrfr.ResourceUnknownFault
        // wsnt:InvalidFilterFault
        // wsnt:TopicExpressionDialectUnknownFault        
        // wsnt:InvalidTopicExpressionFault
        // wsnt:TopicNotSupportedFault
        // wsnt:InvalidProducerPropertiesExpressionFault      
        // wsnt:InvalidMessageContentExpressionFault
        // wsnt:UnacceptableInitialTerminationTimeFault
        // wsnt:UnrecognizedPolicyRequestFault
        // wsnt:UnsupportedPolicyRequestFault
        // wsnt:NotifyMessageNotSupportedFault
        // wsnt:SubscribeCreationFailedFault
        Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest",
        ReplyAction = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeResponse")]
    
    #region faults

    [FaultContract(typeof(ResourceUnknownFaultType),
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(InvalidFilterFaultType), 
                   Name = "InvalidFilterFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(TopicExpressionDialectUnknownFaultType), 
                   Name = "TopicExpressionDialectUnknownFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(InvalidTopicExpressionFaultType), 
                   Name = "InvalidTopicExpressionFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(TopicNotSupportedFaultType), 
                   Name = "TopicNotSupportedFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(InvalidProducerPropertiesExpressionFaultType), 
                   Name = "InvalidProducerPropertiesExpressionFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(InvalidMessageContentExpressionFaultType), 
                   Name = "InvalidMessageContentExpressionFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(UnacceptableInitialTerminationTimeFaultType), 
                   Name = "UnacceptableInitialTerminationTimeFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(UnrecognizedPolicyRequestFaultType), 
                   Name = "UnrecognizedPolicyRequestFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(UnsupportedPolicyRequestFaultType), 
                   Name = "UnsupportedPolicyRequestFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    [FaultContract(typeof(NotifyMessageNotSupportedFaultType), 
                   Name = "NotifyMessageNotSupportedFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]    
    [FaultContract(typeof(SubscribeCreationFailedFaultType), 
                   Name = "SubscribeCreationFailedFault",                   
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest")]
    #endregion

    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    Task<SubscribeResponse1> SubscribeAsync(_SubscribeRequest request);

    /// <summary>
    /// This operation returns a snapshot of the requested message for the specific topic if it has been cached by the NotificationProducer. 
    /// The semantics of this request is that the message is cached based on the retention of the message by the topic. 
    /// A NotificationProducer may cache a message in anticipation of a client polling for the message based on a request message for a topic from the NotificationProducer. 
    /// A specific Topic in the NotificationProducer may support caching of previously published event messages. The retention policy may be used to specify duration of caching of messages that is //*supported for a topic.*// 
    /// The Topic could support caching of messages ranging from duration of none (no caching supported) to infinite (infinite caching).   
    /// </summary>
    #region faults
    // wsrfr.ResourceUnknownFault
    // wsnt:TopicExpressionDialectUnknownFault
    // wsnt:InvalidTopicExpressionFault
    // wsnt:TopicNotSupportedFault      
    // wsnt:NoCurrentMessageOnTopicFault
    // wsnt:MultipleTopicsSpecifiedFault

    #endregion
    [OperationContract(
        Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest",
        ReplyAction = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageResponse")]
    [FaultContract(typeof(ResourceUnknownFaultType),
                   Name = "ResourceUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsrf/r-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [FaultContract(typeof(TopicExpressionDialectUnknownFaultType),
                   Name = "TopicExpressionDialectUnknownFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [FaultContract(typeof(InvalidTopicExpressionFaultType),
                   Name = "InvalidTopicExpressionFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [FaultContract(typeof(TopicNotSupportedFaultType),
                   Name = "TopicNotSupportedFault",
                   Namespace = "http://docs.oasis-open.org/wsn/b-2",
                   Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [FaultContract(typeof(NoCurrentMessageOnTopicFaultType),
                Name = "NoCurrentMessageOnTopicFault",
                Namespace = "http://docs.oasis-open.org/wsn/b-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [FaultContract(typeof(MultipleTopicsSpecifiedFaultType),
                Name = "MultipleTopicsSpecifiedFault",
                Namespace = "http://docs.oasis-open.org/wsn/b-2",
                Action = "http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest")]
    [XmlSerializerFormat()]
    [ServiceKnownType(typeof(ExtensibleDocumented))]
    Task<GetCurrentMessageResponse1> GetCurrentMessageAsync(_GetCurrentMessageRequest request);
  }
}
