/*
 * Sequences that are empty from the start are disposed at once. The others are kept, each moved to
 * its next segment. Each step yields the smallest current start among them and advances only that
 * sequence. Every enumerator still held is disposed when enumeration ends or is dropped early.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JALNOBEX.Recording.Common.TimeSegments.Search
{
    /// <summary>
    /// Merges several segment sequences, each ordered by start time, into one sequence ordered by
    /// start time, reading each only as far as needed.
    /// </summary>
    public class TimeSegmentsEnumerablesEnumerable : IEnumerable<TimeSegment>
    {
        private readonly IEnumerable<IEnumerable<TimeSegment>> enumerables;

        public TimeSegmentsEnumerablesEnumerable(IEnumerable<IEnumerable<TimeSegment>> enumerables)
        {
            this.enumerables = enumerables;
        }

        public IEnumerator<TimeSegment> GetEnumerator()
        {
            var pending = new List<IEnumerator<TimeSegment>>();
            try
            {
                foreach (var enumerable in this.enumerables)
                {
                    var enumerator = enumerable.GetEnumerator();
                    // MoveNext is called once here so that Current is valid before the first
                    // ordering.
                    if (enumerator.MoveNext())
                        pending.Add(enumerator);
                    else
                        enumerator.Dispose();
                }

                while (pending.Any())
                {
                    // OrderBy is stable, so on equal starts the sequence listed first wins. For
                    // example, with current starts 10:05 and 10:00, the 10:00 segment is yielded
                    // and only its sequence advances.
                    var first = pending.OrderBy(e => e.Current.Start).First();
                    yield return first.Current;

                    if (!first.MoveNext())
                    {
                        pending.Remove(first);
                        first.Dispose();
                    }
                }
            }
            finally
            {
                // This also runs when a caller stops early, for example after First(), so the
                // unfinished enumerators are disposed.
                pending.ForEach(e => e.Dispose());
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
