/*
 * Pairs an event target's kind with its value, for data-contract serialization and for JSON
 * through the web API converter.
 */
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
    [DataContract(Name = "EventTarget")]
    [Newtonsoft.Json.JsonConverter(typeof(WebApiConverter))]
    public class EventTarget
    {
        [DataMember]
        public EventTargetType TargetType { get; set; }

        [DataMember]
        public string TargetValue { get; set; }
    }
}
