/*
 * Describes one notification subscription: a single event type and the sources to watch, grouped
 * by source type, exposed through data contract and the web API JSON converter.
 */
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
    [Newtonsoft.Json.JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class NotificationSubscriptionData
    {
        [HelpInfo("Get notifications for a specific event type.")]
        [DataMember]
        public EventType EventType { get; set; }

        [HelpInfo("An array of source information on which to get notified.")]
        [DataMember]
        public SourceSubscription[] EventSources { get; set; }
    }
}
