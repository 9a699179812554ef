/*
 * Subscription data that adds an optional EventState to the base event type and sources; by its
 * help text, it excludes Initialized events in that state.
 */
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Events
{
    [Newtonsoft.Json.JsonConverter(typeof(WebApiConverter))]
    [DataContract]

    public class NotificationInitialSubscriptionData : NotificationSubscriptionData
    {
        public NotificationInitialSubscriptionData()
        { }

        [HelpInfo("Exclude events with Operation=Initialized and the specified event state.")]
        [DataMember]
        public EventState? ExcludeInitializedState { get; set; }
    }
}
