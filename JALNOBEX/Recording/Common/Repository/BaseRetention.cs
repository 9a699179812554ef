/*
 * Holds a retention period and decides whether a file time is older than it. Any span shorter than
 * one whole day becomes TimeSpan.MaxValue, which turns retention off, so no file ever counts as
 * expired. TrackRetention starts from a global retention's span and returns whichever of the two
 * is shorter.
 */
using System;

namespace JALNOBEX.Recording.Common.Repository
{
    public class BaseRetention
    {
        public TimeSpan Retention { get; private set; }
        private bool HasRetention => Retention < TimeSpan.MaxValue && Retention > TimeSpan.MinValue;

        public BaseRetention(TimeSpan retentionTs)
        {
            UpdateRetention(retentionTs);
        }

        public void UpdateRetention(TimeSpan retentionTs)
        {
            // Days counts whole days only, so 23 hours, zero and negative spans all switch
            // retention off.
            if (retentionTs.Days < 1)
            {
                retentionTs = TimeSpan.MaxValue;
            }
            Retention = retentionTs;
        }

        public bool IsFileTimeExpired(DateTime fileTime)
        {
            if (!HasRetention)
                return false;

            var thresholdTime = DetermineMinimumAcceptableTime();
            return fileTime < thresholdTime;
        }
        
        public DateTime DetermineMinimumAcceptableTime()
        {
            if (!HasRetention)
                return DateTime.MinValue;

            if (Retention.TotalHours < 1)
                Retention = TimeSpan.FromHours(1);

            // With a 7-day retention, any file time more than seven days before the current UTC
            // time counts as expired.
            return DateTime.UtcNow - Retention;
        }
    }

    public class TrackRetention : BaseRetention
    {
        private readonly BaseRetention globalRetention;

        public TrackRetention(BaseRetention globalRetention) : base(globalRetention.Retention)
        {
            this.globalRetention = globalRetention;
        }

        public BaseRetention GetBestRetention()
        {
            return globalRetention.Retention < Retention ? globalRetention : this;
        }
    }
}
