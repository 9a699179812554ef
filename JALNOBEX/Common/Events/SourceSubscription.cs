/*
 * Names one source type and the ids of the sources of that type to be notified about, serialized
 * through data contract and the web API JSON converter.
 */
using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
    [Newtonsoft.Json.JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class SourceSubscription
    {
        [HelpInfo("Get notifications for a specific source type.")]
        [DataMember]
        public SourceType SourceType { get; set; }

        [HelpInfo("Get notifications for specific source ids.")]
        [DataMember]
        public Guid[] SourceIds { get; set; }
    }
}
