/*
 * Keeps hour, day and week StatisticsSampleData series and ages them against the current time.
 * ShiftByTime takes a UTC time, clears Hour, caps Day at 24 and Week at 7 samples, then pushes
 * zeros in for each whole hour or day elapsed since that time, clearing a series the gap has
 * outrun.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2017/01/StatisticsBaseData")]
    [JsonConverter(typeof(WebApiConverter))]
    public class StatisticsBaseData
    {
        [DataMember]
        public StatisticsSampleData Day { get; set; }

        [DataMember]
        public StatisticsSampleData Hour { get; set; }

        [DataMember]
        public StatisticsSampleData Week { get; set; }

        /// <summary>
        /// The parameterless constructor creates all three series, so ShiftByTime and Reset can use
        /// them; the other constructor stores the given series as passed.
        /// </summary>
        public StatisticsBaseData()
        {
            this.Hour = new StatisticsSampleData();
            this.Day = new StatisticsSampleData();
            this.Week = new StatisticsSampleData();
        }
        
        public StatisticsBaseData(StatisticsSampleData hour, StatisticsSampleData day, StatisticsSampleData week)
        {
            this.Hour = hour;
            this.Day = day;
            this.Week = week;
        }

        public void ShiftByTime(DateTime utcDate)
        {
            this.Hour.Reset();

            this.Day.Trim(24);
            this.Week.Trim(7);

            // For example, utcDate 90 minutes ago shifts Day by one and leaves Week alone, 30
            // hours ago clears Day and shifts Week by one, and a time in the future returns here
            // after the trims.
            var diference = DateTime.UtcNow - utcDate;
            if (diference.TotalHours < 1)
            {
                return;
            }

            if (diference.TotalHours < 24)
            {
                this.Day.Shift((int)diference.TotalHours);
            }
            else
            {
                this.Day.Reset();
            }

            // Week shifts once at least one whole day has elapsed. Beyond seven days it is cleared.
            if (diference.Days >= 1)
            {
                if (diference.Days <= 7)
                {
                    this.Week.Shift(diference.Days);
                }
                else
                {
                    this.Week.Reset();
                }
            }
        }

        public void Reset()
        {
            this.Hour.Reset();
            this.Day.Reset();
            this.Week.Reset();
        }
    }
}
