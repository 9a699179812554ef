/*
 * Describes a named schedule that ScheduleEngine turns into Quartz jobs. Its periods say when it
 * is on, Type sets its priority, and Enabled is read again from a fresh copy each time a period
 * fires. Value equality covers Id, Name, Enabled, Priority (and so Type), Description and the
 * ordered period list. NextTimeTrigger, Fixed and Internal are left out of the comparison.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Scheduling
{
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class Schedule
    {
        [RequestIgnore]
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        /// 1-daily
        /// 2-weekly
        /// 3-monthly
        /// 4-Yearly
        /// 5-SpecificDate
        [DataMember]
        public ScheduleType Type { get; set; }

        /// <summary>
        /// Derived from Type, so Monthly gives 3 and SpecificDate gives 5. ScheduleEngine adds this
        /// to the trigger priority, so the higher type is fired first when fire times coincide.
        /// </summary>
        [RequestIgnore]
        [ResponseIgnore]
        public uint Priority
        {
            get
            {
                return (uint)Type;
            }
        }

        [DataMember]
        public Period[] Periods { get; set; }

        [DataMember]
        public string Description { get; set; }

        [RequestIgnore]
        [DataMember(IsRequired = false)]
        public DateTimeOffset? NextTimeTrigger { get; set; }

        [RequestIgnore]
        [DataMember]
        public bool Fixed { get; set; }

        [RequestIgnore]
        [ResponseIgnore]
        public bool Internal { get; set; }

        public override bool Equals(object obj)
        {
            if (!(obj is Schedule)) return false;

            return Equals((Schedule)obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Type is compared only through Priority, which is the same value cast to uint. Periods
        /// are compared in order, so the same periods in a different order make the schedules
        /// unequal.
        /// </summary>
        public bool Equals(Schedule schedule)
        {
            return
                schedule != null &&
                    Id == schedule.Id &&
                    Name == schedule.Name &&
                    Enabled == schedule.Enabled &&
                    Priority == schedule.Priority &&
                    Description == schedule.Description &&
                    ComparePeriods(schedule.Periods);
        }

        /// <summary>
        /// The reference check also covers both arrays being null, which counts as equal. One null
        /// array, or arrays of different lengths, gives false. Otherwise each pair at the same
        /// index must match through Period.Equals.
        /// </summary>
        public bool ComparePeriods(Period[] periods)
        {
            if (Periods == periods)
            {
                return true;
            }

            if (Periods != null && periods != null && Periods.Length == periods.Length)
            {
                for (int i = 0; i < Periods.Length; i++)
                {
                    if (!Periods[i].Equals(periods[i])) return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when at least one period has a zero Duration, that is, it switches on without a
        /// length of time to stay on. A null Periods array gives false.
        /// </summary>
        public bool IsPulseSchedule()
        {
            if (Periods != null)
            {
                var pulsePeriod = Periods.FirstOrDefault(p => p.Duration == TimeSpan.Zero);
                return pulsePeriod != null;
            }
            return false;
        }
    }

    public enum ScheduleType : long
    {
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4,
        SpecificDate = 5
    }
}
