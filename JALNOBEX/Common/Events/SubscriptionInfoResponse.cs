/*
 * A Response carrying a subscriber id; its Type is always SubscriptionInfo, written to JSON as the
 * enum name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JALNOBEX.Common.Events
{
    public class SubscriptionInfoResponse : Response
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public override ResponseType Type
        {
            get { return ResponseType.SubscriptionInfo; }
        }

        public Guid SubscriberId { get; set; }
    }
}
