/*
 * Collects the event keys a condition pins down: source type, event type, event state and source
 * id. Update is fed one Condition at a time and records a value only for Equal leaves on those
 * four member names, rejecting a second value for the same key and any text that does not parse.
 * IsFull and IsSchedule then report what the collected keys allow.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Rules.Conditions;

namespace JALNOBEX.Rules.Keys
{
    public class EventKeyValuesContainer
    {
        public SourceType? SourceType { get; set; }
        public EventType? EventType { get; set; }
        public EventState? EventState { get; set; }
        /// <summary>
        /// Settable only through Update, unlike the other three keys.
        /// </summary>
        public Guid? SourceId { get; private set; }


        /// <summary>
        /// SourceId is not required, so a condition built without a source id can still be full.
        /// </summary>
        public bool IsFull { get { return EventState.HasValue && EventType.HasValue && SourceType.HasValue; } }

        public bool IsSchedule { get { return EventType == JALNOBEX.Common.Events.EventType.Schedule && SourceType == Common.SourceType.Schedule; } }

        /// <summary>
        /// Handles only the given node: child conditions are not visited, and member names other
        /// than the four below are ignored. A value already set throws TooManyValuesException
        /// instead of being overwritten, so feeding the same Equal leaf twice fails.
        /// </summary>
        public void Update(Condition condition)
        {
            EventType evt;
            // Only Operators.Equal pins a value. Any other operator is ignored.
            if (condition.Operator == Operators.Equal)
            {
                switch (condition.MemberName)
                {
                    case "EventType":
                        if (EventType.HasValue)
                            throw new TooManyValuesException("EventType");
                        // Enum.TryParse without the ignoreCase flag matches names case-sensitively
                        // and also accepts numeric strings.
                        if (Enum.TryParse(condition.TargetValue, out evt))
                            EventType = evt;
                        else
                            throw new ArgumentException("EventType", condition.TargetValue);
                        break;
                    case "SourceType":
                        if (SourceType.HasValue)
                            throw new TooManyValuesException("SourceType");
                        SourceType stype;
                        if (Enum.TryParse(condition.TargetValue, out stype))
                            SourceType = stype;
                        else
                            throw new ArgumentException("SourceType", condition.TargetValue);
                        break;
                    case "EventState":
                        if (EventState.HasValue)
                            throw new TooManyValuesException("EventState");
                        EventState state;
                        if (Enum.TryParse(condition.TargetValue, out state))
                            EventState = state;
                        else
                            throw new ArgumentException("EventState", condition.TargetValue);
                        break;
                    case "SourceId":
                        if (SourceId.HasValue)
                            throw new TooManyValuesException("SourceId");
                        Guid gid;
                        if (Guid.TryParse(condition.TargetValue, out gid))
                            SourceId = gid;
                        else
                            throw new ArgumentException("SourceId", condition.TargetValue);
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Raised when a key receives a second Equal value; ParamName names that key.
    /// </summary>
    public class TooManyValuesException : Exception
    {
        public string ParamName { get; private set; }

        public TooManyValuesException(string paramName)
        {
            ParamName = paramName;
        }
    }

}
