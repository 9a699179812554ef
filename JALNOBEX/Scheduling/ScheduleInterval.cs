/*
 * Holds a repeating schedule: an interval, an optional repeat count and a start time. Equality and
 * hashing look only at Interval and RepeatCount, so two schedules differing only in StartTime
 * count as equal.
 */
using System;
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;
using Newtonsoft.Json;
namespace JALNOBEX.Scheduling
{
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class ScheduleInterval
    {
        [DataMember]
        [HelpInfo("The schedule interval.")]
        public TimeSpan Interval { get; set; }

        [DataMember]
        [HelpInfo("How many times to repeat the schedule.")]
        public int? RepeatCount { get; set; }

        [DataMember]
        [HelpInfo("The start time for the schedule.")]
        public DateTimeOffset StartTime { get; set; }

        public override int GetHashCode()
        {
            // A null RepeatCount is taken as 0, so any schedule with a null or zero count hashes
            // to 0; e.g. a 1-tick interval with RepeatCount 3 gives 1 * 3 = 3.
            return Interval.Ticks.GetHashCode() * RepeatCount.GetValueOrDefault().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is ScheduleInterval && Equals((ScheduleInterval)obj);
        }

        public bool Equals(ScheduleInterval other)
        {
            // Here a null RepeatCount equals only null, not 0, so null and 0 are unequal yet hash
            // alike.
            if (other != null && Interval == other.Interval && RepeatCount == other.RepeatCount)
            {
                return true;
            }

            return false;
        }

        public static bool operator ==(ScheduleInterval s1, ScheduleInterval s2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(s1, s2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            return (object)s1 != null && s1.Equals(s2);
        }

        public static bool operator !=(ScheduleInterval s1, ScheduleInterval s2)
        {
            return !(s1 == s2);
        }
    }
}
