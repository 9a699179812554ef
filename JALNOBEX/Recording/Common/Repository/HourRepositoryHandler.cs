/*
 * Middle level of the track queue. It holds the hour directories of one date (currentDatePathInfo)
 * in hourDirs and refills from DateRepositoryHandler when they run out. TryPopHour feeds the file
 * level. PushBackFile adds an hour to the current date when the file's date matches; otherwise it
 * forwards the file to the date level and loads a date if no hours are pending. GetOldestTime and
 * GetNewestTime rescan disk and leave the queue alone. Initialize must run before use, and nothing
 * here takes a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Repository
{
    /// <summary>
    /// The goals:
    /// 1. Push back Files from listeners (vcm)
    /// 2. Pop Files to Uploaders
    /// We handle Directory structure change on disk here
    /// </summary>
    internal class HourRepositoryHandler
    {
        private readonly ILogger log;
        private DateRepositoryHandler dateRepository;
        /// <summary>
        /// Date whose hours fill hourDirs; only LoadNextTime sets it, so it stays on the last
        /// popped date after its hours are used up.
        /// </summary>
        private RepositoryDateInfo currentDatePathInfo;
        /// <summary>
        /// Pending hours of the current date, sorted by hour when loaded from disk; hours added by
        /// pushes are appended at the end.
        /// </summary>
        private List<RepositoryHourInfo> hourDirs = new List<RepositoryHourInfo>();

        public HourRepositoryHandler(string _rootPath)
        {
            log = TenantLocator.ResolveLog("NVR.Recording.Repository.Hour");
            dateRepository = new DateRepositoryHandler(_rootPath);
        }
        public string StateString()
        {
            var dateInfo = dateRepository.StateString();
            var firstDate = (currentDatePathInfo != null) ? currentDatePathInfo.DateStr : "?";

            return string.Format("{0}-FirstDate={1}[Hs:{2}]", dateInfo, firstDate, hourDirs.Count);
		}
        public string GetTrackRootPath()
        {
            return dateRepository.GetTrackRootPath();
        }
        /// <summary>
        /// Uses the date-level oldest date (the last popped, or else the front) and returns its
        /// earliest hour directory found on disk.
        /// </summary>
        public bool GetOldestTime(out RepositoryHourInfo hourInfo)
        {
            hourInfo = null;
            RepositoryDateInfo oldestDateInfo;
            if (!dateRepository.GetOldestDate(out oldestDateInfo))
            {
                return false;
            }

            List<RepositoryHourInfo> oldestHours = new List<RepositoryHourInfo>();
            LoadHoursByDateRoot(oldestDateInfo.Path, oldestHours, oldestDateInfo);
            if (!oldestHours.Any())
            {
                return false;
            }

            hourInfo = oldestHours.FirstOrDefault();
            return true;
        }
        /// <summary>
        /// Returns the latest hour directory on disk under the newest known date; false when there
        /// is no date or it has no hour directories.
        /// </summary>
        public bool GetNewestTime(out RepositoryHourInfo hourInfo)
        {
            hourInfo = null;
            RepositoryDateInfo newestDateInfo;
            if (!dateRepository.GetNewestDate(out newestDateInfo))
            {
                return false;
            }

			List<RepositoryHourInfo> newestHours = new List<RepositoryHourInfo>();
			LoadHoursByDateRoot(newestDateInfo.Path, newestHours, newestDateInfo);
            if (!newestHours.Any())
            {
                return false;
            }

            hourInfo = newestHours.Last();
            return true;
        }
        public RepositoryDateInfo[] GetAllDates()
        {
            // Passing the current date lets it lead the list even after the date level has popped
            // it.
            return dateRepository.GetAllDates(currentDatePathInfo);
        }
        public bool TryPeekDate(out RepositoryDateInfo datePathInfo)
        {
            return dateRepository.TryPeekDate(out datePathInfo);
        }
        public bool TryPeekHour(out RepositoryHourInfo hourPathInfo)
        {
            hourPathInfo = null;
            if (hourDirs.Count == 0) { return false; }
            hourPathInfo = hourDirs.First();
            return true;
        }
        public bool TryPopHour(out RepositoryHourInfo hourPathInfo)
        {
            hourPathInfo = null;
            // Keeps loading dates while no hours are pending; LoadNextTime returns false only once
            // the date level is exhausted.
            while (hourDirs.Count == 0)
            {
                var resLoad = LoadNextTime();
                if (!resLoad) { return false; }
            }

            hourPathInfo = hourDirs.First(); ;
            hourDirs.Remove(hourPathInfo);
            return true;
        }
        public bool PushBackFile(FileDescriptor fileDescriptor)
        {
            try
            {
                /// Push hour info to the KEY AND VALUE to hourDirs if current Date info is the same
                /// as the Date info of the file.
                if (currentDatePathInfo != null)
                {
                    // Same-date case: each hour is added once; e.g. with hours 09 and 10 listed, a
                    // file at 10:20 changes nothing, while one at 11:05 appends hour 11 with a
                    // path ending in \11.
                    if (fileDescriptor.StartTime.Date == currentDatePathInfo.Date)
                    {
                        var hour = fileDescriptor.StartTime.Hour;
                        if (hourDirs.Any((rhi) => rhi.Hour == hour))
                        {
                            return true;
                        }

                        var hourDir = currentDatePathInfo.Path + @"\" + string.Format("{0:00}", hour);
                        var hourInfo = new RepositoryHourInfo(hour, hourDir, currentDatePathInfo);
                        log.Write(LogLevel.Debug, string.Format("PushNewData[track={0},date={1}] - Hour added to list: {2}", fileDescriptor.TrackId, currentDatePathInfo.DateStr, hour));
                        hourDirs.Add(hourInfo);
                        return true;
                    }
                }
            }
            catch (Exception exс)
            {
                log.Write(LogLevel.Error, "PushBackFile - Failure: {0}", exс.Message);
                throw;
            }
            /// 1. Check if current Date info is corrent:
            /// if the Date is not the same as Hour, current Date has been changed forward.
            /// 2. If pushed file falls to the next Date, push new date info to dateRepository
            if (!dateRepository.PushBackFile(fileDescriptor))
            {
                log.Write(LogLevel.Error, "PushBackFile - Pushing new Date failed: {0}", StateString());
                return false;
            }

            /// Load folder with next Date when ready for it
            if (currentDatePathInfo == null || hourDirs.Count == 0)
            {
                LoadNextTime();
                if (hourDirs.Count == 0)
                {
                    log.Write(LogLevel.Error, "PushBackFile - LoadNextTime failed: {0}", StateString());
                    return false;
                }
            }
            return true;
        }

        #region task-handling
        /// <summary>
        /// Missing directories add nothing. Subdirectories that parse as hours are appended, and
        /// then the whole target list is sorted by Hour.
        /// </summary>
        private void LoadHoursByDateRoot(string rootPath, List<RepositoryHourInfo> _hourDirs, RepositoryDateInfo dateInfo)
        {
            if (!Directory.Exists(rootPath)) { return; }

            foreach (var hourPath in Directory.GetDirectories(rootPath, "*"))
            {
                var hourInfo = PathBuilder.ParseHourPath(hourPath, dateInfo);
                if (hourInfo != null)
                {
                    _hourDirs.Add(hourInfo);
                }
            }

            _hourDirs.Sort((h1, h2) => { return h1.Hour.CompareTo(h2.Hour); });
        }
        /// <summary>
        /// Pops dates until one both exists on disk and has hour directories. A missing directory
        /// is skipped by the inner loop, and an existing but empty one by the outer loop, though it
        /// still becomes currentDatePathInfo. Returns false once the date level is empty.
        /// </summary>
        private bool LoadNextTime()
        {
            while (hourDirs.Count == 0)
            {
                RepositoryDateInfo nextDateInfo;

				bool directoryExists;
				do
				{
					var resNextDate = dateRepository.TryPopDate(out nextDateInfo);
					if (!resNextDate) { return false; }

					directoryExists = Directory.Exists(nextDateInfo.Path);
				} while (!directoryExists);

                currentDatePathInfo = nextDateInfo;
                LoadHoursByDateRoot(currentDatePathInfo.Path, hourDirs, currentDatePathInfo);
            }

            return true;
        }
		#endregion

		#region initialization
		public void Initialize()
        {
            // The date level is scanned first so LoadNextTime has dates to pop.
            dateRepository.Initialize();
            LoadNextTime();
        }

        public void UnInitialize()
        {
            dateRepository.UnInitialize();
            // currentDatePathInfo keeps its value.
            hourDirs.Clear();
        }

        #endregion
    }
}
