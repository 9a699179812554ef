/*
 * Request body that adds and removes notification subscriptions in one call, each side an array of
 * subscription data. Its data contract namespace is fixed and is part of the wire format.
 */
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
    [Newtonsoft.Json.JsonConverter(typeof(WebApiConverter))]

    [DataContract( Namespace = "http://ValnebexSecurity/2013/01/NotificationSubscriptionRequest")]
    public class NotificationSubscriptionRequest
    {
        [HelpInfo("Notification subscriptions to add and get notified about.")]
        [DataMember]
        public NotificationSubscriptionData[] Add { get; set; }

        [HelpInfo("Notification subscriptions to remove and stop getting notified about.")]
        [DataMember]
        public NotificationSubscriptionData[] Remove { get; set; }
    }
}
