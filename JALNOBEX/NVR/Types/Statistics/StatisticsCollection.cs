using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Statistics
{
    /// <summary>
    /// Builds a three-stage statistics chain over one sampled source. Every 10 seconds, the hour
    /// stage pulls a value and keeps a running mean of up to 360 values, which is one hour. Every
    /// hour, the day stage adds that mean to a 24-value window. Every day, the week stage adds the
    /// day mean to a 7-value window.
    /// </summary>
    public class StatisticsCollection
    {
        public readonly PeriodicAverageSampler hour;
        public readonly PeriodicAverageSampler day;
        public readonly PeriodicAverageSampler week;
        public readonly BaseAgrigator sampleObject;
        public readonly StatisticsBaseData dataCollection;

        public StatisticsSampleData HourData { get => dataCollection.Hour; }
        public StatisticsSampleData DayData { get => dataCollection.Day; }
        public StatisticsSampleData WeekData { get => dataCollection.Week; }

        public StatisticsCollection(ISampleTimer baseTimer, BaseAgrigator sampleObject)
            :this(baseTimer, sampleObject, new StatisticsBaseData())
        {
        }
        public StatisticsCollection(ISampleTimer baseTimer, BaseAgrigator sampleObject, StatisticsBaseData dataCollection)
        {
            this.sampleObject = sampleObject;
            this.dataCollection = dataCollection;
            hour = new PeriodicAverageSampler(new AgrigateTimer(baseTimer, TimeSpan.FromSeconds(10)), new ArithmeticSequenceAverage(360, sampleObject.GetSample, dataCollection.Hour));
            // The day stage must be built after the hour stage, and the week stage after the day
            // stage, because each one reads the previous stage's timer and Average. A passed-in
            // StatisticsBaseData lets the day and week windows continue from their stored samples.
            day = new PeriodicAverageSampler(new AgrigateTimer(hour.timer, TimeSpan.FromHours(1)), new AverageSampler(24, hour, dataCollection.Day));
            week = new PeriodicAverageSampler(new AgrigateTimer(day.timer, TimeSpan.FromDays(1)), new AverageSampler(7, day, dataCollection.Week));
        }

        public void Reset()
        {
            dataCollection.Reset();
        }
    }
}
