/*
 * Describes one window in which a schedule is on: how long it lasts (Duration) and when it starts.
 * The start comes either from a Quartz cron string (ScheduleCron) or from a ScheduleInterval.
 * Equality is by value over all four data members, which lets Schedule compare its period arrays.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types.Versioning;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Scheduling
{
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class Period
    {
        [DataMember]
        public TimeSpan Duration { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ScheduleCron { get; set; }

        [Version_2]
        [DataMember]
        public ScheduleInterval ScheduleInterval { get; set; }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Period)) return false;

            return Equals((Period)obj);
        }

        /// <summary>
        /// A null argument gives false. Name and ScheduleCron are compared as strings by value, so
        /// two separately built periods with the same settings are equal.
        /// </summary>
        public bool Equals(Period period)
        {
            return period != null &&
                Name == period.Name &&
                ScheduleCron == period.ScheduleCron &&
                Duration == period.Duration &&
                ScheduleInterval == period.ScheduleInterval;
        }
    }
}
