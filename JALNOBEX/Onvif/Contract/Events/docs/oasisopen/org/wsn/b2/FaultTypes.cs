namespace JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsn.b2 {
    using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.bf2;

    /// <summary>
    /// wsnt:InvalidFilterFault detail: the filter is not understood.
    /// </summary>
    public class InvalidFilterFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:TopicExpressionDialectUnknownFault detail: the topic expression dialect is not supported.
    /// </summary>
    public class TopicExpressionDialectUnknownFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:InvalidTopicExpressionFault detail: the topic expression is not valid.
    /// </summary>
    public class InvalidTopicExpressionFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:TopicNotSupportedFault detail: the topic is not supported.
    /// </summary>
    public class TopicNotSupportedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:InvalidProducerPropertiesExpressionFault detail: the producer properties expression is not valid.
    /// </summary>
    public class InvalidProducerPropertiesExpressionFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:InvalidMessageContentExpressionFault detail: the message content expression is not valid.
    /// </summary>
    public class InvalidMessageContentExpressionFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnacceptableInitialTerminationTimeFault detail: the initial termination time is not accepted.
    /// </summary>
    public class UnacceptableInitialTerminationTimeFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnacceptableTerminationTimeFault detail: the termination time of a renew is not accepted.
    /// </summary>
    public class UnacceptableTerminationTimeFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnrecognizedPolicyRequestFault detail: a subscription policy is not recognized.
    /// </summary>
    public class UnrecognizedPolicyRequestFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnsupportedPolicyRequestFault detail: a subscription policy is not supported.
    /// </summary>
    public class UnsupportedPolicyRequestFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:NotifyMessageNotSupportedFault detail: raw Notify messages are not supported.
    /// </summary>
    public class NotifyMessageNotSupportedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:SubscribeCreationFailedFault detail: the subscription could not be created.
    /// </summary>
    public class SubscribeCreationFailedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:NoCurrentMessageOnTopicFault detail: no message is cached for the topic.
    /// </summary>
    public class NoCurrentMessageOnTopicFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:MultipleTopicsSpecifiedFault detail: more than one topic was given.
    /// </summary>
    public class MultipleTopicsSpecifiedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:PauseFailedFault detail: the subscription could not be paused.
    /// </summary>
    public class PauseFailedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:ResumeFailedFault detail: the subscription could not be resumed.
    /// </summary>
    public class ResumeFailedFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnableToDestroySubscriptionFault detail: the subscription could not be ended.
    /// </summary>
    public class UnableToDestroySubscriptionFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnableToGetMessagesFault detail: messages could not be taken from the pull point.
    /// </summary>
    public class UnableToGetMessagesFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnableToDestroyPullPointFault detail: the pull point could not be destroyed.
    /// </summary>
    public class UnableToDestroyPullPointFaultType : BaseFaultType {
    }

    /// <summary>
    /// wsnt:UnableToCreatePullPointFault detail: the pull point could not be created.
    /// </summary>
    public class UnableToCreatePullPointFaultType : BaseFaultType {
    }
}
