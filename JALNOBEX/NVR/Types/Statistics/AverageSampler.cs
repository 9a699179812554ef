/*
 * Two averaging stages that write into a shared StatisticsSampleData. ArithmeticSequenceAverage
 * pulls a value from a callback on each Sample and keeps a running mean. AverageSampler reads
 * another sampler's current Average and keeps the mean over a sliding window of stored values.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Statistics
{

    public class ArithmeticSequenceAverage:BaseSampler
    {
        private int count = 0;
        private int max;
        private readonly Func<DateTime, double> getSample;

        public ArithmeticSequenceAverage(int maxSamples, Func<DateTime, double> getSample, StatisticsSampleData sampleData)
        {
            max = maxSamples;
            this.getSample = getSample;
            this.sampleData = sampleData;
        }

        public override void Sample(DateTime utcNow)
        {
            Add(getSample(utcNow));
        }

        private void Add(double value)
        {
            if (count < max)
            {
                count++;
            }
            // Until max values have arrived, this is the exact mean. After that, count stays at
            // max, so each new value weighs 1/max; with max 360, Average = (Average * 359 + v) /
            // 360.
            Average = (Average * (count - 1) + value) / count;

        }
    }

    public class AverageSampler : BaseSampler
    {
        private int max;
        private BaseSampler sampler;

        public AverageSampler(int maxSamples, BaseSampler sampler, StatisticsSampleData sampleData)
        {
            max = maxSamples;
            this.sampler = sampler;
            this.sampleData = sampleData;
            if (maxSamples > 0)
                if(sampleData.Sampels == null)
                    sampleData.Sampels = new List<float>();
        }

        public override void Sample(DateTime utcNow)
        {
            Add(sampler.Average);
        }

        private void Add(double value)
        {
            // Negative inputs count as 0.
            if (value < 0.0)
            {
                value = 0.0;
            }
            int n = Sampels.Count;
            for (; n >= max; n--)
            {
                //New average = (old average * n - removedNumber) / (n - 1)
                Average = (Average * n - Sampels[0]) / (n - 1);
                Sampels.RemoveAt(0);
            }
            Sampels.Add((float)value);
            n++;
            //Average = oldAverage + (value - oldAverage) / n
            Average = (Average * (n - 1) + value) / n;
        }
    }
}
