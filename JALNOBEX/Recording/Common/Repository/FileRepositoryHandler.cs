/*
 * Top of a three-level queue over a track's recordings. It holds the files of one hour directory
 * in _freeFiles and refills from HourRepositoryHandler, which in turn pops dates from
 * DateRepositoryHandler. Consumers peek at and pop files from the front. A pushed file joins the
 * current hour directly when it belongs there; otherwise it goes down to the hour and date levels.
 * Initialize must run first to scan disk and load the first hour that has files. This class takes
 * no locks of its own.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using JALNOBEX.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.NVR.Types;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Repository
{
    internal class FileRepositoryHandler
    {
        private readonly ILogger _log;

        #region locals
        
        private readonly HourRepositoryHandler _hourRepository;
        /// <summary>
        /// Hour of the files now pending, or of the file last popped; PushBackFile compares new
        /// files against it to decide whether to append them directly.
        /// </summary>
        private RepositoryHourInfo _lastHourInfo;
        /// <summary>
        /// Newest file seen, loaded lazily from disk or raised by pushes.
        /// </summary>
        private RepositoryFileInfo _newestFileInfoTime;
        private readonly RepositoryTrackInfo _trackInfo;
        /// <summary>
        /// Pending files of the current hour, in LoadFilesByHour order plus appended pushes; the
        /// first element is the next to pop.
        /// </summary>
        private readonly List<RepositoryFileInfo> _freeFiles = new List<RepositoryFileInfo>();

        public FileRepositoryHandler(string trackPath, RepositoryTrackInfo trackInfo)
        {
            _log = TenantLocator.ResolveLog("NVR.Recording.Repository.File");
            _trackInfo = trackInfo;
            _hourRepository = new HourRepositoryHandler(trackPath);
        }
        #endregion

        public RepositoryTrackInfo GetTrackInfo()
        {
            return _trackInfo;
        }

        public string GetTrackRootPath()
        {
            return _hourRepository.GetTrackRootPath();
        }

        public string StateString()
        {
            // Combines the hour- and date-level state with the current hour (-1 when there is
            // none) and the pending file count.
            var hourInfo = _hourRepository.StateString();
            var hour = (_lastHourInfo != null) ? _lastHourInfo.Hour : -1;
            return string.Format("{0}-FirstHour:{1}[Fs:{2}]", hourInfo, hour, _freeFiles.Count);
        }
        /// <summary>
        /// On the first call with nothing cached, it loads the newest hour's files from disk and
        /// caches the last one; later calls return the cache, which PushBackFile keeps raising.
        /// </summary>
        public bool GetNewestFile(out RepositoryFileInfo fileInfoInfo)
        {
            if(_newestFileInfoTime != null)
            {
                fileInfoInfo = _newestFileInfoTime;
                return true;
            }

            fileInfoInfo = null;
            RepositoryHourInfo newesHourInfo;
			if (!_hourRepository.GetNewestTime(out newesHourInfo))
			{
				return false;
			}

			List<RepositoryFileInfo> files = new List<RepositoryFileInfo>();
			LoadFilesByHour(files, newesHourInfo);
            if(files.Count == 0)
            {
                return false;
            }
            _newestFileInfoTime = fileInfoInfo = files.LastOrDefault();
            return true;
        }
        public bool TryPeekDateChange()
        {
            // True only when a next date exists and differs from the current hour's date; false
            // when there is no current hour to compare against.
            RepositoryDateInfo datePathInfo = null;
            var peekDate = TryPeekDate(out datePathInfo);
            if(!peekDate)
            {
                return false;
            }

            if (_lastHourInfo == null || _lastHourInfo.DateInfo == null) { return false; }
            return datePathInfo.Copmare(_lastHourInfo.DateInfo) != 0;
        }
        public bool TryPeekHourChange()
        {
            // True when a next hour exists and either no hour is current yet or it differs from
            // the current hour.
            RepositoryHourInfo hourPathInfo = null;
            var peekHour = TryPeekHour(out hourPathInfo);
            if(!peekHour)
            {
                return false;
            }

            if(_lastHourInfo == null)
            {
                return true;
            }
            return hourPathInfo.Copmare(_lastHourInfo) != 0;
        }
        public RepositoryDateInfo[] GetAllDates()
        {
            return _hourRepository.GetAllDates();
        }
        /// <summary>
        /// The date comes from the first pending file's hour, so with no pending files the result
        /// is false even if the hour level has dates.
        /// </summary>
        public bool TryPeekDate(out RepositoryDateInfo datePathInfo)
        {
            datePathInfo = null;
            if (_freeFiles.Count == 0)
            {
                var peekHourRes = _hourRepository.TryPeekDate(out datePathInfo);
                if (!peekHourRes) { return false; }
            }

            RepositoryFileInfo fileInfoInfo;
            var peekFileRes = TryPeekFile(out fileInfoInfo);
            if (!peekFileRes)
            {
                return false;
            }
            datePathInfo = fileInfoInfo.HourInfo.DateInfo;
            return true;
        }
        /// <summary>
        /// With no pending files it peeks at the hour level's next queued hour; otherwise it
        /// returns the first pending file's hour.
        /// </summary>
        public bool TryPeekHour(out RepositoryHourInfo hourPathInfo)
        {
            hourPathInfo = null;
            if (_freeFiles.Count == 0)
            {
                return _hourRepository.TryPeekHour(out hourPathInfo);
            }

            RepositoryFileInfo fileInfoInfo = null;
            var peekFileRes = TryPeekFile(out fileInfoInfo);
            if (!peekFileRes)
            {
                return false;
            }
            hourPathInfo = fileInfoInfo.HourInfo;
            return true;
        }
        public bool TryPeekFile(out RepositoryFileInfo fileInfoPathInfo)
        {
            fileInfoPathInfo = null;
            if (_freeFiles.Count == 0)
            {
                return false;
            }
            fileInfoPathInfo = _freeFiles.First();
            return true;
        }

        /// <summary>
        /// Throws as soon as an adjacent pair compares out of order.
        /// </summary>
        static void Test_SortedFileInfos(IEnumerable<RepositoryFileInfo> rfInfos)
        {
            RepositoryFileInfo lastFile = null;
            foreach(var rfInfo in rfInfos)
            {
                if(lastFile != null && RepositoryExtentions.Compare(lastFile, rfInfo) > 0)
                {
                    throw new Exception("FileRepositoryHandler: TestSortedFileInfos FAILED!!");
                }
                lastFile = rfInfo;
            }
        }
        /// <summary>
        /// Removes the front file and makes its hour current. If the list is now empty it loads the
        /// next hour that has files at once, so the next peek already sees the following file.
        /// </summary>
        public bool TryPopFile()
        {
            if (_freeFiles.Count == 0)
            {
                return false;
            }
            var fileInfoInfo = _freeFiles.First();
            _freeFiles.Remove(fileInfoInfo);


            _lastHourInfo = fileInfoInfo.HourInfo;
            if(_freeFiles.Count == 0)
            {
                LoadNextFiles();
            }
            return true;
        }
        /// <summary>
        /// Pushes new file to freeFiles OR creates free files list 
        /// for hour that was added first before.
        /// NOTE I: As we support ADDing concurency, need to solve concurency AND/OR order here
        /// NOTE II: Need to check pushBack file after deletion as well - we may push back not ordered files!!!
        /// </summary>
        /// <returns></returns>
        public bool PushBackFile(FileDescriptor fileDescriptor)
        {
            var newFile = new RepositoryFileInfo(fileDescriptor);
            // The newest-file cache is raised for every pushed file, whichever queue it ends up
            // in.
            if(_newestFileInfoTime == null || _newestFileInfoTime.Compare(newFile) < 0)
            {
                _newestFileInfoTime = newFile;
            }
            try
            {
                /// Push file to the end of current hour if it is in the right date/time range.
                if (_lastHourInfo != null && _lastHourInfo.DateInfo != null)
                {
                    // Only a file on the current hour's date and hour is appended here; e.g. with
                    // current hour 14, a file starting 14:37 that day is appended, while one
                    // starting 15:02 is forwarded to the hour level.
                    if (newFile.StartTime.Date == _lastHourInfo.DateInfo.Date.Date)
                    {
                        var hour = newFile.StartTime.Hour;
                        if (hour == _lastHourInfo.Hour)
                        {
                            newFile.HourInfo = _lastHourInfo;

                            // Check duplicates
                            if (_freeFiles.Any(f => f.FileName == newFile.FileName))
                            {
                                return false;
                            }
                            _freeFiles.Add(newFile);
                            _log.Write(LogLevel.Debug, "PushBackFile - file added to list: {0}", newFile.LogShortName());
                            return true;
                        }
                    }
                }
            } catch(Exception exc)
            {
                _log.Write(LogLevel.Error, "PushBackFile - Failure: {0}", exc.Message);
                throw;
            }

            /// If file is olderage/newerage or _lastHourInfo == null 
            /// , forward it to HourRepository
            if (!_hourRepository.PushBackFile(fileDescriptor))
            {
                _log.Write(LogLevel.Error, "PushBackFile[track={0}] - Push to Hour Repository failed", _trackInfo.TrackId);
                return false;
            }

            /// Load next hour if not done earlier.
            if (_freeFiles.Count == 0)
            {
				LoadNextFiles();
                // Still empty means no hour with files could be loaded, even though the lower
                // level accepted the push; this is reported as failure.
                if (_freeFiles.Count == 0)
                {
                    _log.Write(LogLevel.Error, "PushBackFile - LoadNextFiles failed: {0}", StateString());

                    return false;
                }
            }
            return true;
        }

        #region task-handling

        /// <summary>
        /// Paths that ParseFilePath cannot turn into a file entry (null) are skipped.
        /// </summary>
        private static void InsertNewFile(List<RepositoryFileInfo> hourFiles, RepositoryHourInfo hourInfo, string filePath)
        {
            var fileInfo = PathBuilder.ParseFilePath(filePath, hourInfo);
            if (fileInfo == null) { return; }

            hourFiles.Add(fileInfo);
        }

        /// <summary>
        /// Adds every file of the hour directory, then sorts the whole target list with
        /// RepositoryFileInfo.Compare, which sets the pop order.
        /// </summary>
        private static void LoadFilesByHour(List<RepositoryFileInfo> hourFiles, RepositoryHourInfo hourInfo)
        {
			foreach (var file in FilesUtils.GetFilesNames(hourInfo.Path))
			{
				InsertNewFile(hourFiles, hourInfo, file);
			}
            // ReSort - just in case
            hourFiles.Sort((f1, f2) => { return f1.Compare(f2); });
        }
        
        /// <summary>
        /// Pops hours until one yields files or the hour level runs out. Each popped hour becomes
        /// _lastHourInfo even if it turns out empty. The recursion stops when TryPopHour returns
        /// false, so its depth equals the number of consecutive empty hours.
        /// </summary>
        private void LoadNextFiles()
        {
            if (_freeFiles.Count == 0)
            {
				RepositoryHourInfo hourInfo = null;
				if (!_hourRepository.TryPopHour(out hourInfo)) { return; }

				_lastHourInfo = hourInfo;
				LoadFilesByHour(_freeFiles, hourInfo);
			}

            if(_freeFiles.Count == 0)
            {
                LoadNextFiles();
            }
		}

		#endregion

		#region initialize
		public void Initialize()
        {
            // The hour level, and through it the date level, is loaded from disk before the first
            // hour's files are taken.
            _hourRepository.Initialize();
            LoadNextFiles();
        }
        /// <summary>
        /// Clears the lower levels and the pending files; _lastHourInfo and the newest-file cache
        /// keep their values.
        /// </summary>
        public void UnInitialize()
        {
            _hourRepository.UnInitialize();
            _freeFiles.Clear();
        }

        #endregion
    }
}
