/*
 * Enumerates a track's hour directories across its date directories, in either direction, as one
 * flat sequence of hour paths. Date paths are listed once in the constructor. Hour paths are
 * loaded only for the current date through the directory manager, and dates with no hours are
 * skipped. Both indexes are -1 before the start, and dateIdx equals the date count past the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Common.Repository
{
    public class TrackHourEnumerator : IBidirectionalEnumerator<string>
    {
        private readonly IReadOnlyList<string> dates;
        private IReadOnlyList<string> hours;
        private readonly IDirectoryManager dirManager;
        int dateIdx = -1, hourIdx = -1;

        public TrackHourEnumerator (string trackPath, IDirectoryManager directoryManager)
        {
            dirManager = directoryManager ?? new DirectoryManager();
            dates = dirManager.GetDirectories(trackPath);
            Reset();
        }

        public static IEnumerable<string> BuildForwardEnumerable(string trackPath, IDirectoryManager dirManager)
        {
            var ret = new TrackHourEnumerator(trackPath, dirManager);
            ret.Reset();
            return BidirectionalUtil<string>.BuildForwardEnumerable(ret);
        }

        public static IEnumerable<string> BuildBackwardEnumerable(string trackPath, IDirectoryManager dirManager)
        {
            var ret = new TrackHourEnumerator(trackPath, dirManager);
            ret.ResetToEnd();
            return BidirectionalUtil<string>.BuildBackwardEnumerable(ret);
        }

        public bool HasCurrent => IsDateOk() && hourIdx >= 0;
        public string Current => hours[hourIdx];
        object System.Collections.IEnumerator.Current => hours[hourIdx];

        public void Dispose()
        {
        }

        public void Reset ()
        {
            dateIdx = -1;
            hourIdx = -1;
        }

        public void ResetToEnd ()
        {
            dateIdx = dates.Count;
            hourIdx = -1;
        }

        public bool MoveNext ()
        {
            // Moves within the current date while hours remain. Otherwise it loads the next date
            // that has hours, at its first hour.
            if (IsDateOk() && hourIdx < hours.Count - 1)
            {
                hourIdx++; //// move in same date
            }
            else
            {
                LoadDateHours(dateIdx + 1);
            }
            return HasCurrent;
        }

        public bool MovePrevious ()
        {
            // Moves back within the current date. Otherwise it goes to the last hour of the
            // nearest earlier date that has hours.
            if (IsDateOk() && hourIdx > 0)
            {
                hourIdx--; //// move in same date
            }
            else
            {
                GoPrevDate();
            }
            return HasCurrent;
        }

        /// <summary>
        /// Finds the first date not earlier than searchTime's date. If that date is searchTime's
        /// own day and every hour directory is numerically before searchTime's hour, it moves on to
        /// the next date.
        /// </summary>
        public bool SearchTimeOrAfter (DateTime searchTime)
        {
            var minDate = DateTime.MinValue;
            int foundIdx = 0;
            for (; foundIdx < dates.Count; foundIdx++)
            {
                var dateInfo = PathBuilder.ParseDatePath(dates[foundIdx], out var datestr);
                if (dateInfo != null && dateInfo.Date >= searchTime.Date)
                {
                    minDate = dateInfo.Date;
                    break;
                }
            }

            // With no matching date, foundIdx becomes -1 and LoadDateHours(-1) moves past the end,
            // so the search returns false.
            if (minDate == DateTime.MinValue)
            {
                foundIdx = -1;
            }

            Reset();
            LoadDateHours(foundIdx);

            // The hour test applies only when the found date itself, not a later one reached by
            // skipping empty dates, is searchTime's day. A non-numeric hour name blocks the skip.
            if (HasCurrent && dateIdx == foundIdx && minDate.Date == searchTime.Date)
            {
                if (hours.All(hourDic =>
                    int.TryParse(Path.GetFileName(hourDic), out var hour) && hour < searchTime.Hour))
                    LoadDateHours(dateIdx + 1);
            }

            return HasCurrent;
        }

        bool IsDateOk ()
        {
            return 0 <= dateIdx && dateIdx < dates.Count;
        }

        void LoadDateHours (int idx)
        {
            if (idx < 0 || idx >= dates.Count)
            {
                ResetToEnd();
                return;
            }

            // Loading the current date again does nothing. Otherwise it scans forward to the first
            // date with hours and sets hourIdx to 0, or to -1 if there is none.
            if (dateIdx != idx)
            {
                dateIdx = idx;
                while (dateIdx < dates.Count && !FillCurDateHours())
                {
                    dateIdx++;
                }

                hourIdx = dateIdx < dates.Count ? 0 : -1;
            }
        }

        void GoPrevDate ()
        {
            // When no earlier date has hours, both indexes reset to -1.
            dateIdx--;
            while (dateIdx >= 0 && !FillCurDateHours())
            {
                dateIdx--;
            }

            if (dateIdx >= 0)
            {
                hourIdx = hours.Count - 1;
            }
            else
            {
                Reset();
            }
        }

        private bool FillCurDateHours ()
        {
            hours = dirManager.GetDirectories(dates[dateIdx]);
            return hours.Count > 0;
        }
    }
}
