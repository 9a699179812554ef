/*
 * A Response holding a set of system events; its Type is always Event, written to JSON as the enum
 * name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JALNOBEX.Common.Events
{
    public class EventResponse : Response
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public override ResponseType Type
        {
            get { return ResponseType.Event; }
        }

        public IEnumerable<SystemEvent> Events { get; set; }
    }
}
