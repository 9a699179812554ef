using System;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Keeps successive frame times moving forward, close to the receiver clock, and eases small
    /// gaps instead of jumping.
    /// </summary>
    internal class FrameTimeAdjustment
    {
        private enum SmoothDirection
        {
            None,
            Forward,
            Backward
        }

        private const Int64 StartAdjustThreshold = 100;            // BELOW THIS DIFFERENCE WE DO NOTHING. 10 ms is 100000 tics 
        private const Int64 NoSmoothThreshlold = 5000;            // BELOW THIS DIFFERENCE WE SMOOTH 5 sec
        private const Int64 SmoothAddition = 10;                   // IF TOO FAR, MONEIMUM ADDITON

        private readonly TimeSpan correctionAddition;
        private SmoothDirection smoothDirection;
        private DateTime lastTime = DateTime.MinValue;
        private DateTime lastReceiverTime = DateTime.MinValue;

        public FrameTimeAdjustment()
        {
            // StartAdjustThreshold is in milliseconds, so this is 100 * 1000 = 100000 ticks, which
            // is 10 ms added or removed per smoothing step.
            correctionAddition = new TimeSpan(StartAdjustThreshold * 1000);
            smoothDirection = SmoothDirection.None;
            lastTime = DateTime.MinValue;
        }

        public DateTime Compute(DateTime receiverTime)
        {
            smoothDirection = SmoothDirection.None;
            // Resets the chain: the next delta-based call builds on this receiver time.
            lastReceiverTime = lastTime = receiverTime;
            return receiverTime;
        }

        private DateTime SetLastTime(DateTime _lastTime)
        {
            lastTime = _lastTime;
            return _lastTime;
        }

        public DateTime Compute(DateTime receiverTime, uint deltaToAdd)
        {
            // First call after construction has no previous time, so the receiver time is taken as
            // is.
            if (lastTime == DateTime.MinValue)
            {
                smoothDirection = SmoothDirection.None;
                return SetLastTime(receiverTime);
            }

            // Expected time is the previous output plus the stream delta. For example, lastTime
            // 12:00:00.000 plus delta 40 gives 12:00:00.040.
            var locTime = lastTime.Add(TimeSpan.FromMilliseconds(deltaToAdd));
            var difference = receiverTime - locTime;
            // Ticks / 10000 gives whole milliseconds, compared against the millisecond thresholds
            // below.
            var DiffMilliSec = Math.Abs((difference.Ticks) / 10000);

            // True when the receiver clock moved more than two minutes past the previous call.
            // A receiver clock that stalled or went backwards does not count.
            var isReceiverTimeUpdated = lastReceiverTime.Add(TimeSpan.FromMinutes(2)) < receiverTime;
            lastReceiverTime = receiverTime;

            // Gaps over 5000 ms are not smoothed.
            if (DiffMilliSec > NoSmoothThreshlold)
            {
                //receiver time "stopped" or moved not linear
                if (difference.Ticks > 0 || isReceiverTimeUpdated)
                {
                    smoothDirection = SmoothDirection.None;
                    return SetLastTime(receiverTime);
                }

                //receiver time was modified (stopped moving)
                //smooth out the change
                smoothDirection = SmoothDirection.None;
                // The receiver clock is far behind and did not move more than two minutes forward. Output creeps
                // forward 10 ms so that timestamps never repeat or go back.
                locTime = lastTime.Add(TimeSpan.FromMilliseconds(SmoothAddition));
                return SetLastTime(locTime);
            }

            if (smoothDirection == SmoothDirection.None)
            {
                // Gaps under 100 ms follow the stream delta alone and leave the receiver clock
                // aside.
                if (DiffMilliSec < StartAdjustThreshold)
                    return SetLastTime(locTime);

                // The direction is latched. Later calls keep stepping 10 ms until the output
                // crosses the receiver time, even after the gap drops below 100 ms.
                smoothDirection = difference.Ticks > 0 ? SmoothDirection.Forward : SmoothDirection.Backward;
            }

            DateTime result;

            switch (smoothDirection)
            {
                case SmoothDirection.Forward:
                    result = locTime + correctionAddition;
                    if (result >= receiverTime)
                        smoothDirection = SmoothDirection.None;
                    break;

                case SmoothDirection.Backward:
                    result = locTime - correctionAddition;
                    if (result <= receiverTime)
                        smoothDirection = SmoothDirection.None;
                    // Stepping back never lets output fall to or below the previous output. It
                    // first drops the correction, then falls back to lastTime + 5 ms.
                    if (result <= lastTime)
                        result = locTime;
                    if (result <= lastTime)
                        result = lastTime.Add(TimeSpan.FromMilliseconds(SmoothAddition / 2));
                    break;

                default:
                    // Unreachable, because None was either returned or replaced just above.
                    throw new InvalidProgramException("Should not get here");
            }

            return SetLastTime(result);
        }
    }
}
