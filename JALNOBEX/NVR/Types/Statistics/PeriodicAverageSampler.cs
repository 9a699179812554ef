using System;
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Statistics
{
    /// <summary>
    /// A base type for samplers that keep their samples and average in a StatisticsSampleData, plus
    /// a wrapper that drives another sampler from a timer. The wrapper shares the inner sampler's
    /// data object, so its Average and Sampels read what the inner sampler writes.
    /// </summary>
    public abstract class BaseSampler
    {
        protected StatisticsSampleData sampleData;
        public StatisticsSampleData SampleData { get => sampleData; }
        public List<float> Sampels { get => sampleData.Sampels; }
        public double Average
        {
            get => sampleData.Average;
            set => sampleData.Average = value;
        }
        public abstract void Sample(DateTime utcNow);

        public void Reset()
        {
            Sampels.Clear();
            Average = 0;
        }
    }

    public class PeriodicAverageSampler:BaseSampler
    {
        private readonly BaseSampler sampler;

        /// <summary>
        /// Exposed so that a later stage can build its own timer on top of this one's ticks.
        /// </summary>
        public ISampleTimer timer { get; private set; }

        public event Action OnTick;
        public PeriodicAverageSampler(ISampleTimer timer, BaseSampler sampler)
        {
            this.sampler = sampler;
            this.timer = timer;
            // Every tick calls Sample, which forwards the call to the inner sampler.
            timer.OnTick += Sample;
            this.sampleData = sampler.SampleData;
        }
        public override void Sample(DateTime utcNow)
        {
            sampler.Sample(utcNow);
        }
    }
}
