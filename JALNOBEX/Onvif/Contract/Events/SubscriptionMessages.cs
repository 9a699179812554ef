/*
 * Defines the SOAP bodies and unwrapped WCF message contracts for the WS-BaseNotification
 * subscription manager operations (renew, unsubscribe, pause, resume) and the pull point
 * operations (create, get messages, destroy), plus a client for renew and unsubscribe. Each body
 * type is an XmlSerializer class rooted in the wsnt namespace, and most carry an XmlAnyElement
 * array so extension elements are kept when a body is read and written again. Each ...Request or
 * ...Response1 class holds exactly one such body as its only member. SubscriptionManagerClient
 * wraps a caller's body in its request contract, sends it through the ClientBase channel, and
 * hands back only the body taken out of the reply contract.
 */
namespace JALNOBEX.Onvif.Contract.Events
{
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    /// <summary>
    /// wsnt:Renew body: the new termination time (absolute or duration).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Renew
    {
        /// <summary>
        /// Written as given, so the caller must format it, for example an xsd:duration such as
        /// "PT60S" or an xsd:dateTime; with IsNullable set, a null value is sent as an empty
        /// element marked xsi:nil="true" rather than left out.
        /// </summary>
        [XmlElement(Order = 0, IsNullable = true)]
        public string TerminationTime { get; set; }

        /// <summary>
        /// Catches child elements that match no named member, so extensions survive reading and
        /// writing; Order is set here too because XmlSerializer rejects a class where only some
        /// element members carry Order.
        /// </summary>
        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:RenewResponse body: the termination and current times on the device clock.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class RenewResponse
    {
        /// <summary>
        /// Nullable, so an element marked xsi:nil="true" reads as null; subtract CurrentTime rather
        /// than the local clock to get the remaining lifetime, e.g. 12:01:00 minus 12:00:00 gives
        /// one minute.
        /// </summary>
        [XmlElement(Order = 0, IsNullable = true)]
        public System.DateTime? TerminationTime { get; set; }

        /// <summary>
        /// A plain DateTime, so when the element is missing it reads as DateTime.MinValue; check
        /// CurrentTimeSpecified before using it.
        /// </summary>
        [XmlElement(Order = 1)]
        public System.DateTime CurrentTime { get; set; }

        /// <summary>
        /// XmlSerializer's Specified pattern: set to true when CurrentTime was present in the
        /// reply, and CurrentTime is only written out when this is true.
        /// </summary>
        [XmlIgnore]
        public bool CurrentTimeSpecified { get; set; }

        /// <summary>
        /// Holds any extension elements that follow CurrentTime.
        /// </summary>
        [XmlAnyElement(Order = 2)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:Unsubscribe body (ends a subscription): open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Unsubscribe
    {
        /// <summary>
        /// Any child elements of wsnt:Unsubscribe; left null, the element is written with no
        /// content.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:UnsubscribeResponse body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class UnsubscribeResponse
    {
        /// <summary>
        /// Extension content returned by the device, if any.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:PauseSubscription body (pauses a subscription): open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class PauseSubscription
    {
        /// <summary>
        /// Any child elements of wsnt:PauseSubscription; left null, the element is written with no
        /// content.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:PauseSubscriptionResponse body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class PauseSubscriptionResponse
    {
        /// <summary>
        /// Extension content returned by the device, if any.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:ResumeSubscription body (resumes a paused subscription): open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class ResumeSubscription
    {
        /// <summary>
        /// Any child elements of wsnt:ResumeSubscription; left null, the element is written with no
        /// content.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:ResumeSubscriptionResponse body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class ResumeSubscriptionResponse
    {
        /// <summary>
        /// Extension content returned by the device, if any.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Message contract of Renew.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RenewRequest
    {
        /// <summary>
        /// With IsWrapped false this member is the SOAP body itself, written as wsnt:Renew; the
        /// local name comes from the field name, so renaming the field changes the element on the
        /// wire.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Renew Renew;

        /// <summary>
        /// Leaves Renew null; assign it before sending.
        /// </summary>
        public RenewRequest()
        {
        }

        /// <summary>
        /// Used by SubscriptionManagerClient.Renew to wrap the caller's body.
        /// </summary>
        public RenewRequest(Renew Renew)
        {
            // Stores the reference as given, so later changes to the body object show up in what
            // is sent.
            this.Renew = Renew;
        }
    }

    /// <summary>
    /// Message contract of the Renew reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RenewResponse1
    {
        /// <summary>
        /// Filled from the reply's wsnt:RenewResponse body element; the field name fixes the
        /// element name that is read.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public RenewResponse RenewResponse;

        public RenewResponse1()
        {
        }

        /// <summary>
        /// Takes an existing body reference; nothing is copied.
        /// </summary>
        public RenewResponse1(RenewResponse RenewResponse)
        {
            this.RenewResponse = RenewResponse;
        }
    }

    /// <summary>
    /// Message contract of Unsubscribe.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class UnsubscribeRequest
    {
        /// <summary>
        /// Written as the wsnt:Unsubscribe body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Unsubscribe Unsubscribe;

        public UnsubscribeRequest()
        {
        }

        /// <summary>
        /// Used by SubscriptionManagerClient.Unsubscribe to wrap the caller's body.
        /// </summary>
        public UnsubscribeRequest(Unsubscribe Unsubscribe)
        {
            this.Unsubscribe = Unsubscribe;
        }
    }

    /// <summary>
    /// Message contract of the Unsubscribe reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class UnsubscribeResponse1
    {
        /// <summary>
        /// Read from the wsnt:UnsubscribeResponse body element; Unsubscribe returns this member.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public UnsubscribeResponse UnsubscribeResponse;

        public UnsubscribeResponse1()
        {
        }

        public UnsubscribeResponse1(UnsubscribeResponse UnsubscribeResponse)
        {
            this.UnsubscribeResponse = UnsubscribeResponse;
        }
    }

    /// <summary>
    /// Message contract of PauseSubscription.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class PauseSubscriptionRequest
    {
        /// <summary>
        /// Written as the wsnt:PauseSubscription body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public PauseSubscription PauseSubscription;

        public PauseSubscriptionRequest()
        {
        }

        public PauseSubscriptionRequest(PauseSubscription PauseSubscription)
        {
            this.PauseSubscription = PauseSubscription;
        }
    }

    /// <summary>
    /// Message contract of the PauseSubscription reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class PauseSubscriptionResponse1
    {
        /// <summary>
        /// Read from the wsnt:PauseSubscriptionResponse body element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public PauseSubscriptionResponse PauseSubscriptionResponse;

        public PauseSubscriptionResponse1()
        {
        }

        public PauseSubscriptionResponse1(PauseSubscriptionResponse PauseSubscriptionResponse)
        {
            this.PauseSubscriptionResponse = PauseSubscriptionResponse;
        }
    }

    /// <summary>
    /// Message contract of ResumeSubscription.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResumeSubscriptionRequest
    {
        /// <summary>
        /// Written as the wsnt:ResumeSubscription body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public ResumeSubscription ResumeSubscription;

        public ResumeSubscriptionRequest()
        {
        }

        public ResumeSubscriptionRequest(ResumeSubscription ResumeSubscription)
        {
            this.ResumeSubscription = ResumeSubscription;
        }
    }

    /// <summary>
    /// Message contract of the ResumeSubscription reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class ResumeSubscriptionResponse1
    {
        /// <summary>
        /// Read from the wsnt:ResumeSubscriptionResponse body element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public ResumeSubscriptionResponse ResumeSubscriptionResponse;

        public ResumeSubscriptionResponse1()
        {
        }

        public ResumeSubscriptionResponse1(ResumeSubscriptionResponse ResumeSubscriptionResponse)
        {
            this.ResumeSubscriptionResponse = ResumeSubscriptionResponse;
        }
    }

    /// <summary>
    /// wsnt:CreatePullPoint body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class CreatePullPoint
    {
        /// <summary>
        /// Left null, the request body is an empty wsnt:CreatePullPoint element.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:CreatePullPointResponse body: the created pull point.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class CreatePullPointResponse
    {
        /// <summary>
        /// Endpoint reference of the new pull point; its Address is where the later GetMessages and
        /// DestroyPullPoint requests are sent.
        /// </summary>
        [XmlElement(Order = 0)]
        public EndpointReferenceType PullPoint { get; set; }

        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:GetMessages body: how many messages to take at most.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class GetMessages
    {
        /// <summary>
        /// Text in xsd:nonNegativeInteger form, for example "10" to take at most ten queued
        /// messages in one call.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger", Order = 0)]
        public string MaximumNumber { get; set; }

        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:GetMessagesResponse body: the messages taken.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class GetMessagesResponse
    {
        /// <summary>
        /// Each taken message is its own repeated wsnt:NotificationMessage element with no wrapper
        /// around the array; read Message on each item to reach the event payload.
        /// </summary>
        [XmlElement("NotificationMessage", Order = 0)]
        public NotificationMessageHolderType[] NotificationMessage { get; set; }

        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:DestroyPullPoint body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class DestroyPullPoint
    {
        /// <summary>
        /// Left null, the request body is an empty wsnt:DestroyPullPoint element.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// wsnt:DestroyPullPointResponse body: open content.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class DestroyPullPointResponse
    {
        /// <summary>
        /// Extension content returned by the device, if any.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Message contract of CreatePullPoint.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CreatePullPointRequest
    {
        /// <summary>
        /// Written as the wsnt:CreatePullPoint body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public CreatePullPoint CreatePullPoint;

        public CreatePullPointRequest()
        {
        }

        public CreatePullPointRequest(CreatePullPoint CreatePullPoint)
        {
            this.CreatePullPoint = CreatePullPoint;
        }
    }

    /// <summary>
    /// Message contract of the CreatePullPoint reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CreatePullPointResponse1
    {
        /// <summary>
        /// Read from the wsnt:CreatePullPointResponse body element, which carries the PullPoint
        /// reference.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public CreatePullPointResponse CreatePullPointResponse;

        public CreatePullPointResponse1()
        {
        }

        public CreatePullPointResponse1(CreatePullPointResponse CreatePullPointResponse)
        {
            this.CreatePullPointResponse = CreatePullPointResponse;
        }
    }

    /// <summary>
    /// Message contract of GetMessages.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetMessagesRequest
    {
        /// <summary>
        /// Written as the wsnt:GetMessages body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public GetMessages GetMessages;

        public GetMessagesRequest()
        {
        }

        public GetMessagesRequest(GetMessages GetMessages)
        {
            this.GetMessages = GetMessages;
        }
    }

    /// <summary>
    /// Message contract of the GetMessages reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetMessagesResponse1
    {
        /// <summary>
        /// Read from the wsnt:GetMessagesResponse body element holding the taken messages.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public GetMessagesResponse GetMessagesResponse;

        public GetMessagesResponse1()
        {
        }

        public GetMessagesResponse1(GetMessagesResponse GetMessagesResponse)
        {
            this.GetMessagesResponse = GetMessagesResponse;
        }
    }

    /// <summary>
    /// Message contract of DestroyPullPoint.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class DestroyPullPointRequest
    {
        /// <summary>
        /// Written as the wsnt:DestroyPullPoint body element, named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public DestroyPullPoint DestroyPullPoint;

        public DestroyPullPointRequest()
        {
        }

        public DestroyPullPointRequest(DestroyPullPoint DestroyPullPoint)
        {
            this.DestroyPullPoint = DestroyPullPoint;
        }
    }

    /// <summary>
    /// Message contract of the DestroyPullPoint reply.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class DestroyPullPointResponse1
    {
        /// <summary>
        /// Read from the wsnt:DestroyPullPointResponse body element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public DestroyPullPointResponse DestroyPullPointResponse;

        public DestroyPullPointResponse1()
        {
        }

        public DestroyPullPointResponse1(DestroyPullPointResponse DestroyPullPointResponse)
        {
            this.DestroyPullPointResponse = DestroyPullPointResponse;
        }
    }

    /// <summary>
    /// WCF proxy of the WS-BaseNotification subscription manager (renew and unsubscribe).
    /// </summary>
    public class SubscriptionManagerClient : ClientBase<ISubscriptionManager>, ISubscriptionManager
    {
        /// <summary>
        /// Uses the given binding and address directly, so no endpoint configuration section is
        /// read.
        /// </summary>
        public SubscriptionManagerClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit implementation, reachable only through an ISubscriptionManager reference, which
        /// is why Renew casts this before calling it.
        /// </summary>
        Task<RenewResponse1> ISubscriptionManager.RenewAsync(RenewRequest request)
        {
            // Returns the channel's task unchanged, so transport errors and SOAP faults surface
            // when the caller awaits it.
            return base.Channel.RenewAsync(request);
        }

        /// <summary>
        /// Takes and returns bare bodies so callers never handle the message contracts.
        /// </summary>
        public async Task<RenewResponse> Renew(Renew Renew1)
        {
            // Wraps the body in RenewRequest and awaits the channel call; with no ConfigureAwait,
            // the rest of the method resumes on the captured synchronization context when one
            // exists.
            RenewResponse1 retVal = await ((ISubscriptionManager)this).RenewAsync(new RenewRequest(Renew1));
            // Unwraps the reply, returning only the wsnt:RenewResponse body.
            return retVal.RenewResponse;
        }

        /// <summary>
        /// Explicit implementation, called by Unsubscribe through the interface cast.
        /// </summary>
        Task<UnsubscribeResponse1> ISubscriptionManager.UnsubscribeAsync(UnsubscribeRequest request)
        {
            // Returns the channel's task unchanged; faults surface on await.
            return base.Channel.UnsubscribeAsync(request);
        }

        public async Task<UnsubscribeResponse> Unsubscribe(Unsubscribe Unsubscribe1)
        {
            // Wraps the body in UnsubscribeRequest and awaits the channel call.
            UnsubscribeResponse1 retVal = await ((ISubscriptionManager)this).UnsubscribeAsync(new UnsubscribeRequest(Unsubscribe1));
            // Unwraps the reply, returning only the wsnt:UnsubscribeResponse body.
            return retVal.UnsubscribeResponse;
        }
    }
}
