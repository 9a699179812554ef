/*
 * Joins a sequence of segments into recording sections. A new section starts whenever the next
 * segment begins more than minGap after the current section ends. A null minGap means zero, so
 * only touching or overlapping segments join. Example with a 2-second gap: 10:00:00–10:00:05 and
 * 10:00:06–10:00:10 become one section 10:00:00–10:00:10, while a segment starting at 10:00:20
 * begins a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Recording.Common.TimeSegments.Search
{
    public class TimeSegmentsToSectionsEnumerable : IEnumerable<RecordingTimeSection>
    {
        private readonly IEnumerable<TimeSegment> enumerable;
        private readonly TimeSpan minGap;

        public TimeSegmentsToSectionsEnumerable(IEnumerable<TimeSegment> segments, TimeSpan? minGap)
        {
            enumerable = segments;
            this.minGap = minGap ?? TimeSpan.Zero;
        }

        public IEnumerator<RecordingTimeSection> GetEnumerator()
        {
            RecordingTimeSection interval = null;
            foreach (var segment in enumerable)
            {
                if (!TryExtendSequence(interval, segment))
                {
                    if (interval != null)
                    {
                        yield return interval;
                    }
                    interval = new RecordingTimeSection { StartTime = segment.Start, EndTime = segment.End };
                }
            }

            if (interval != null)
            {
                yield return interval;
            }
        }
        
        private bool TryExtendSequence(RecordingTimeSection interval, TimeSegment segment)
        {
            // Each join sets EndTime to the new segment's end. A section is yielded only when the
            // next section starts or the input ends.
            if (interval != null && segment.Start - interval.EndTime <= minGap)
            {
                interval.EndTime = segment.End;
                return true;
            }
            return false;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
