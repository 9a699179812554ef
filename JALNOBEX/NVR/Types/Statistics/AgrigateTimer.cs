/*
 * Thins out an inner timer's ticks: on each inner tick, OnTick is raised only when at least the
 * given span has passed since it last fired, so several of these can be chained.
 */
using System;

namespace JALNOBEX.NVR.Types.Statistics
{
    public class AgrigateTimer : ISampleTimer
    {
        private readonly ISampleTimer timer;
        private readonly TimeSpan time;
        private DateTime lastTime = DateTime.MinValue;
        public event Action<DateTime> OnTick;

        public AgrigateTimer(ISampleTimer timer, TimeSpan time)
        {
            this.time = time;
            timer.OnTick += (utcNow) =>
            {
                //Initiate counter
                if (lastTime == DateTime.MinValue)
                {
                    // The first inner tick only sets the start, so the first OnTick comes one full
                    // span later, unless the span is zero.
                    lastTime = utcNow;
                }

                //If it is time to trigger, trigger
                if (utcNow - lastTime >= time)
                {
                    lastTime = DateTime.UtcNow;
                    OnTick?.Invoke(utcNow);
                }
            };
        }
    }
}
