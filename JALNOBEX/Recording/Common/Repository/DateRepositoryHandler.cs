/*
 * Keeps a sorted queue of a track's date directories. Initialize fills it from disk, PushBackFile
 * extends it, and TryPopDate consumes it from the front. A ReaderWriterLockSlim guards the list
 * for peeking, popping, pushing and listing. Separate fields remember the last popped date and the
 * newest date, so callers still get an answer after the list drains. Initialize must run before
 * use: it scans the track root and sets currentTimeLine to the largest TimeSequence it finds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Repository
{
    public class DateRepositoryHandler
    {
        private readonly ILogger log;

        #region locals

        private string rootPath { get; set; }
        private ReaderWriterLockSlim RWLock = new ReaderWriterLockSlim();
        
        /// <summary>
        /// Keyed by DateStr and ordered by DateComparer, so First() is the next date to consume and
        /// Last() the newest; an insert with an existing key is ignored.
        /// </summary>
        private SortedList<string, RepositoryDateInfo> dateDirs = new SortedList<string, RepositoryDateInfo>(new DateComparer());
        /// <summary>
        /// Last date removed by TryPopDate; it keeps that value after the list empties.
        /// </summary>
        private RepositoryDateInfo oldestDateInfo;
        /// <summary>
        /// Set to the list's last entry on each successful insert, and to the popped date when a
        /// pop empties the list.
        /// </summary>
        private RepositoryDateInfo newestDateInfo;
        /// <summary>
        /// Set only by Initialize: 0 when no dates load, otherwise the largest TimeSequence among
        /// them; pushes never change it.
        /// </summary>
        public ulong currentTimeLine { get; private set; }
        #endregion

        public DateRepositoryHandler(string _rootPath)
        {
            log = TenantLocator.ResolveLog("NVR.Recording.Repository.Date");
            this.rootPath = _rootPath;
        }
        public string GetTrackRootPath()
        {
            return rootPath;
        }
        /// <summary>
        /// The track name is the text after the last '.' of the root, or after the last backslash
        /// if there is no dot; e.g. a root ending in S.Q.7 gives "Track=7,[Ds:n]".
        /// </summary>
        public string StateString()
        {
            var iTrack = rootPath.LastIndexOf('.');
            if (iTrack < 0)
            {
                iTrack = rootPath.LastIndexOf('\\');
            }

            string trackName = (iTrack >= 0) ? rootPath.Substring(iTrack + 1) : rootPath;
            return string.Format("Track={0},[Ds:{1}]", trackName, dateDirs.Count);            
        }
        /// <summary>
        /// Private overload that returns the whole key/value pair of the front entry under the read
        /// lock; the public overload below passes on only the value.
        /// </summary>
        bool TryPeekDate(out KeyValuePair<string, RepositoryDateInfo> datePathInfoPair)
        {
            RWLock.EnterReadLock();
            try
            {
                if (dateDirs.Count() == 0)
                {
                    datePathInfoPair = new KeyValuePair<string, RepositoryDateInfo>();
                    return false;
                }

                datePathInfoPair = dateDirs.First();
            }
            finally { RWLock.ExitReadLock(); }

            return true;
        }
        /// <summary>
        /// Returns a snapshot of the pending dates in order. A supplied current date that is no
        /// longer in the list, such as one already popped, is put first so the result still begins
        /// with it.
        /// </summary>
        public RepositoryDateInfo[] GetAllDates(RepositoryDateInfo currentDatePathInfo)
        {
            RWLock.EnterReadLock();
            try
            {
                List<RepositoryDateInfo> allDates = dateDirs.Values.ToList();
                if(currentDatePathInfo != null && !dateDirs.ContainsKey(currentDatePathInfo.DateStr))
                {
                    allDates.Insert(0, currentDatePathInfo);
                }

                return allDates.ToArray();
            }
            finally { RWLock.ExitReadLock(); }
        }
        /// <summary>
        /// Prefers the cached newest date; otherwise it falls back to the list's last entry, or
        /// returns false when the list is empty. It reads without taking the lock.
        /// </summary>
        public bool GetNewestDate(out RepositoryDateInfo dateInfo)
        {
            dateInfo = null;
            if(newestDateInfo != null)
            {
                dateInfo = newestDateInfo;
				return true;
            }

            if(dateDirs.Count() == 0)
            {
                return false;
            }
            dateInfo = dateDirs.Last().Value;
            return true;
        }
        /// <summary>
        /// Before any pop it falls back to the front of the list and returns false when that is
        /// empty; it takes no lock.
        /// </summary>
        public bool GetOldestDate(out RepositoryDateInfo dateInfo)
        {
            dateInfo = null;
            // oldestDateInfo is set on each pop, so it points at the date being consumed, which
            // has left the list.
            if (oldestDateInfo != null)
            {
                dateInfo = oldestDateInfo;
                return true;
            }

            if (dateDirs.Count() == 0)
            {
                return false;
            }
            dateInfo = dateDirs.First().Value;
            return true;
        }
        /// <summary>
        /// Path of the newest pending date, or null when the list is empty.
        /// </summary>
        private string TryPeekLastDate()
        {
            RWLock.EnterReadLock();
            try
            {
                if (dateDirs.Count() == 0)
                {
                    return null;
                }
                return dateDirs.Last().Value.Path;
            }
            finally { RWLock.ExitReadLock(); }
        }
        /// <summary>
        /// PushBackFile calls this under the write lock, and Initialize's disk scan calls it
        /// without the lock; a duplicate key leaves both the stored entry and newestDateInfo
        /// unchanged.
        /// </summary>
        private void InsertDataPath(string pathStr, RepositoryDateInfo dateInfo)
        {
            if (!dateDirs.ContainsKey(pathStr))
            {
                dateDirs[pathStr] = dateInfo;
                newestDateInfo = dateDirs.Last().Value;
            }
        }
        /// <summary>
        /// Directories whose path does not parse into a date (null result) are skipped silently.
        /// </summary>
        private void InsertDataPath(string datePath)
        {
            string pathStr;
            var dateInfo = PathBuilder.ParseDatePath(datePath, out pathStr);
            if (dateInfo == null) { return; }
            InsertDataPath(pathStr, dateInfo);
        }
        /// <summary>
        /// A missing track root leaves the list empty instead of failing; each immediate
        /// subdirectory is offered as a date directory.
        /// </summary>
        private void LoadDatesByTrackRoot(string rootPath)
        {
            if (!Directory.Exists(rootPath)) { return; }

            foreach (var dir in Directory.GetDirectories(rootPath, "*"))
            {
                InsertDataPath(dir);
            }
        }   

        #region public

        /// <summary>
        /// Peeks at the front date without removing it; false when nothing is pending.
        /// </summary>
        public bool TryPeekDate(out RepositoryDateInfo datePathInfo)
        {
            datePathInfo = null;
            KeyValuePair<string, RepositoryDateInfo> datePathInfoPair;

            var res = TryPeekDate(out datePathInfoPair);
            if(!res)
            {
                return false;
            }

            datePathInfo = datePathInfoPair.Value;
            return true;
        }
        public bool TryPopDate(out RepositoryDateInfo datePathInfo)
        {
            datePathInfo = null;
            KeyValuePair<string, RepositoryDateInfo> datePathInfoPair;

            // Peek and remove happen under one write lock, so no other thread can change the
            // first entry in between.
            RWLock.EnterWriteLock();
            try
            {
                if (dateDirs.Count == 0) { return false; }
                datePathInfoPair = dateDirs.First();
                datePathInfo = datePathInfoPair.Value;
                oldestDateInfo = datePathInfoPair.Value;
                dateDirs.Remove(datePathInfoPair.Key);

				// When this pop empties the list, the popped date also becomes the newest, so
				// GetNewestDate still returns the latest date known.
				if (dateDirs.Count == 0)
				{
					newestDateInfo = datePathInfoPair.Value;
				}
			}
			finally { RWLock.ExitWriteLock(); }
            return true;
        }
        /// <summary>
        /// Builds the date entry from the file descriptor before taking the write lock. It returns
        /// true even when that date was already listed, because duplicates are dropped quietly.
        /// </summary>
        public bool PushBackFile(FileDescriptor fileDescriptor)
        {
            var locationDate = PathBuilder.BuildDatePath(fileDescriptor);

            var dateInfo = new RepositoryDateInfo(locationDate, fileDescriptor.TimeLineSequence, PathBuilder.BuildDateDirectoryName(fileDescriptor), fileDescriptor.StartTime);

            RWLock.EnterWriteLock();
            try
            {
                log.Write(LogLevel.Debug, string.Format("PushNewData[track={0}] - Date added to list: {1}", fileDescriptor.TrackId, dateInfo.DateStr));

                InsertDataPath(dateInfo.DateStr, dateInfo);
                return true;
            }
            finally { RWLock.ExitWriteLock(); }
        }

        #endregion

        #region initialize

        public void Initialize()
        {
            try
            {
                LoadDatesByTrackRoot(rootPath);

                // Reset before recomputing; e.g. loaded dates with sequences 3, 5 and 4 give
                // currentTimeLine 5.
                currentTimeLine = 0;
                if (dateDirs.Count > 0)
                {
                    currentTimeLine = dateDirs.Select((t) => t.Value.TimeSequence).Max();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Empties the list only; oldestDateInfo, newestDateInfo and currentTimeLine keep their
        /// values.
        /// </summary>
        public void UnInitialize()
        {
            dateDirs.Clear();
        }

        #endregion

    }
}
