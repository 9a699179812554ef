/*
 * Holds a list of float samples with its average, and lets callers cap the list length, shift
 * zeros in at the front, or clear it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2017/01/StatisticsSampleData")]
    [JsonConverter(typeof(WebApiConverter))]
    public class StatisticsSampleData
    {
        [DataMember]
        public List<float> Sampels { get; set; }

        [DataMember]
        public double Average { get; set; }

        /// <summary>
        /// Drops samples from index 0 until at most max remain, e.g. 26 samples with max 24 lose
        /// the first two; Average is left as is.
        /// </summary>
        public void Trim(int max)
        {
            var difference = Sampels.Count - max;
            if (difference > 0)
            {
                for (var i = 0; i < difference; i++)
                {
                    Sampels.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Each step drops the last sample and puts 0 at index 0, keeping the length, then Average
        /// is recomputed over all samples: [3, 5, 7] shifted by 1 becomes [0, 3, 5] with average
        /// 8/3; a null or empty list returns with Average unchanged.
        /// </summary>
        public void Shift( int count)
        {
            if(Sampels == null)
            {
                return;
            }
            if(Sampels.Count == 0)
            {
                return;
            }
            
            for (var i = 0; i < count; i++)
            {
                var lastIndex = Sampels.Count - 1;
                Sampels.RemoveAt(lastIndex);
                Sampels.Insert(0, 0f);
            }

            var sum = 0f;
            foreach (var sample in Sampels)
            {
                sum += sample;
            }

            Average = sum / Sampels.Count;
        }

        public StatisticsSampleData()
        {
            this.Sampels = new List<float>();
            this.Average = 0d;
        }

        public void Reset()
        {
            this.Sampels.Clear();
            this.Average = 0;
        }
    }
}
