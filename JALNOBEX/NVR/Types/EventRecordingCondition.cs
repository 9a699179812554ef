/*
 * Describes a serializable condition made of a source, an event type and an event state, and gives
 * it value equality so that two conditions with the same four fields compare equal through Equals,
 * == and !=.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common;
using JALNOBEX.WebApi.Converters;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]    
    public class EventRecordingCondition
    {
        /// <summary>
        /// The attribute lists only Device and Source as the SourceType values for this property.
        /// </summary>
        [EnumSpecificValues(typeof(SourceType),
            SourceType.Device,
            SourceType.Source)]
        [DataMember]
        public SourceType SourceType { get; set; }

        [DataMember]
        public Guid SourceId { get; set; }

        [DataMember]
        public EventType EventType { get; set; }

        [EnumSpecificValues(typeof(EventState),
            EventState.Started,
            EventState.Stopped)]
        [DataMember]
        public EventState EventState { get; set; }

        public override bool Equals(object obj)
        {
            EventRecordingCondition t = obj as EventRecordingCondition;

            // The cast to object makes this a reference null check, because == on this type would
            // call the overloaded operator below and recurse.
            if ((object)t == null)
                return false;

            return (t.EventState == EventState)
                && (t.EventType == EventType)
                && (t.SourceId == SourceId)
                && (t.SourceType == SourceType);
        }

        public static bool operator ==(EventRecordingCondition a, EventRecordingCondition b)
        {
            // Two nulls are equal, and a null left side with a non-null right side is not. A
            // non-null left side defers to Equals, which returns false for a null right side.
            if ((object)a == null && (object)b == null)
                return true;

            if ((object)a == null)
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(EventRecordingCondition a, EventRecordingCondition b)
        {
            return !(a == b);
        }
    }
}
