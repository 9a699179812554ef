/*
 * Manages one track's stored files. The constructor builds the track path, scans directories for
 * the newest file, and creates a FileRepositoryHandler that works as a FIFO read from its oldest
 * end. It also creates a TrackSegmentsRecorder for time segments. Writers add files with
 * PushBackFile and callers peek or pop the oldest file, all under _locker, which also guards the
 * cached newest file. GetTrackRecordingSummary combines the oldest kept file, the newest cached
 * file and the retention cutoff.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Common.Repository
{
	public class TrackFileHandler
	{
		private readonly ILogger _log;
		/// <summary>
		/// Updated only when a pushed file ends later than the cached one. Popping files never
		/// changes it.
		/// </summary>
		private RepositoryFileInfo _newestFileInfo;
		private readonly FileRepositoryHandler _fifoFileHandler;
		private readonly object _locker = new object();
		private RepositoryTrackInfo trackInfo;


		private readonly TrackSegmentsRecorder segmentsRecorder;
		private readonly string trackPath;
		
		public readonly TrackRetention Retention;

		public BaseRetention TrackBestRetention => Retention.GetBestRetention();

		public DateTime OldestTsfSegmentStart { get; }
       
		#region Track Path
		public TrackFileHandler (string storageRootPath, RepositoryTrackInfo trackInfo, TrackRetention trackRetention)
		{
			_log = TenantLocator.ResolveLog("NVR.Recording.File.Track");

			this.trackInfo = trackInfo;
			Retention = trackRetention;
			trackPath = PathBuilder.BuildTrackPath(storageRootPath, trackInfo.SourceUuid,
				trackInfo.RecordingUuid, trackInfo.TrackId);
            
			_newestFileInfo = FindNewestTrackFile(trackPath, this.trackInfo);
			_fifoFileHandler = new FileRepositoryHandler(trackPath, this.trackInfo);
			_fifoFileHandler.Initialize();
			
			var newestFileTime = _newestFileInfo == null? "?" : _newestFileInfo.EndTime.ToString("G");
			_log.Write(LogLevel.DEBUG, $"TrackFileHandler Created Source={trackInfo.SourceUuid} EndTime={newestFileTime}: {_fifoFileHandler.StateString()}");

			segmentsRecorder = new TrackSegmentsRecorder(trackPath);
			OldestTsfSegmentStart = segmentsRecorder.GetStartTime();
		}

		public RepositoryTrackInfo GetTrackInfo()
		{
			return _fifoFileHandler.GetTrackInfo();
		}
        
		public TrackRecordingSummary GetTrackRecordingSummary()
		{
			// Returns null when either bound is missing or default, or when the retention cutoff
			// lies after the newest end time.
			if (!PeekOldestFifoFile(out var oldestFifoFile))
				return null;
            
			if (oldestFifoFile.StartTime == default)
				return null;

			if (!GetNewestFile(out var newestFileInfo))
				return null;

			if (newestFileInfo.EndTime == default)
				return null;
            
			var trackInfo = GetTrackInfo();
			
			var acceptableTime = TrackBestRetention.DetermineMinimumAcceptableTime();
			// Takes the later of the oldest file's start and the retention minimum. For example,
			// oldest 08:00 and minimum 09:00 give 09:00.
			var searchStartTime = oldestFifoFile.StartTime.Max(acceptableTime);
            
			if (searchStartTime > newestFileInfo.EndTime)
				return null;

            
			return new TrackRecordingSummary
			{
				SourceId = trackInfo.SourceUuid,
				EndTime = newestFileInfo.EndTime,
				StartTime = searchStartTime,
				RecordingUuid = trackInfo.RecordingUuid,
				TrackId = trackInfo.TrackId,
				IsRemote = false
			};
		}


		public string GetTrackRootPath()
		{
			return _fifoFileHandler.GetTrackRootPath();
		}

		private static RepositoryFileInfo FindNewestTrackFile(string trackPath, RepositoryTrackInfo track)
		{
			if (!Directory.Exists(trackPath))
				return null;

			// Date directories are keyed by their parsed date string in a SortedList. Directories
			// that do not parse are skipped.
			var allDates = Directory.GetDirectories(trackPath, "*");
			var allSortedDates = new SortedList<string, RepositoryDateInfo>();
			
			foreach (var dir in allDates)
			{
				var dateInfo = PathBuilder.ParseDatePath(dir, out var dateFn);
				if (dateInfo != null)
					allSortedDates[dateFn] = dateInfo;
			}

			// Walks dates from the last sorted key backwards, each date's hour directories and
			// each hour's files in reverse listed order. It returns the first parsed file, or null
			// if there is none. Because the query is lazy, only directories up to the first hit
			// are listed.
			return allSortedDates
				.Reverse()
				.Select(a => a.Value)
				.SelectMany(dateInfo =>
					Directory.GetDirectories(dateInfo.Path, "*").AsEnumerable()
					.Reverse()
					.Select(hourDir => new {dateInfo, hourDir})
					)
				.Select(a => new
				{
					a,
					hourInfo = PathBuilder.ParseHourPath(a.hourDir, a.dateInfo),
				})
				.SelectMany(a => FilesUtils.GetFilesNames(a.hourInfo.Path).AsEnumerable().Reverse(), (a, fileName) =>
					PathBuilder.ParseFilePath(fileName, a.hourInfo))
				.FirstOrDefault();
		}

		#endregion

		public void Reset()
		{
			lock (_locker)
			{
				_fifoFileHandler.UnInitialize();
				// Both calls run under the lock, so no push or pop can interleave. _newestFileInfo
				// is left as it was.
				_fifoFileHandler.Initialize();
			}
		}

		public string StateString()
		{
			lock (_locker)
			{
				return _fifoFileHandler.StateString();
			}
		}

		
		#region Files

		public bool PushBackFile(FileDescriptor fileDescriptor)
		{
			lock (_locker)
			{
				// Only a later end time replaces the cached newest file. An older file is still
				// queued but leaves the cache unchanged.
				if (_newestFileInfo == null || _newestFileInfo.EndTime < fileDescriptor.EndTime)
				{
					_newestFileInfo = new RepositoryFileInfo(fileDescriptor);
				}

				_fifoFileHandler.PushBackFile(fileDescriptor);
				return true;
			}
		}

		public bool GetNewestFile(out RepositoryFileInfo fileInfoInfo)
		{
			lock (_locker)
			{
				fileInfoInfo = _newestFileInfo;
				return _newestFileInfo != null;
			}
		}

		public RepositoryDateInfo[] GetAllDates()
		{
			lock (_locker)
			{
				return _fifoFileHandler.GetAllDates();
			}
		}

		public bool PeekOldestFifoFile (out RepositoryFileInfo fileInfoInfo)
		{
			lock (_locker)
			{
				// An entry with a null FileName counts as no file.
				return _fifoFileHandler.TryPeekFile(out fileInfoInfo) && fileInfoInfo.FileName != null;
			}
		}

		public bool TryPopOldestFifoFile (out RepositoryFileInfo fileInfoInfo)
		{
			lock (_locker)
			{
				bool peek =_fifoFileHandler.TryPeekFile(out fileInfoInfo) && fileInfoInfo.FileName != null;
				// Peek and pop happen under one lock, so the entry returned in fileInfoInfo is the
				// one removed.
				bool ret = peek && _fifoFileHandler.TryPopFile();
				if (!ret)
				{
					_log.Write(LogLevel.ERROR, "PopOldestFifoFile - Failed: peek={0}; State={1}", peek, _fifoFileHandler.StateString());
				}
				
				return ret;
			}
		}
		#endregion
		
		public void PersistTimeSegments(IEnumerable<TimeSegment> segments, bool startNewSegment)
		{
			// Queues the work on a long-running pool thread and returns at once. Failures are only
			// logged.
			JALNOBEX.Common.BasicThreadPool.LongRuningThreadPool.QueueUserWorkItem(o =>
			{
				try
				{
					segmentsRecorder.RecordTimeSegments(segments, startNewSegment);
				}
				catch (Exception e)
				{
					_log.Error($"TrackFileHandler: Error PersistTimeSegments. Source:{trackInfo.SourceUuid}  '{e.Message}'");
					_log.Info($"Recording:{trackInfo.RecordingUuid} Track:{trackInfo.TrackId}");
				}
			});
		}
		
		public IEnumerable<TimeSegment> GetTimeSegments(DateTime minTime, DateTime maxTime)
		{
			return segmentsRecorder.GetTimeSegments(minTime, maxTime);
		}

		
		public IEnumerable<TimeSegment> GetTimeSegmentsOldFiles (DateTime minTime, DateTime maxTime)
		{
			string searchPattern = "*.ts?";
			var ff = new TrackPathFileEnumerator(trackPath, searchPattern, null);
			var ret = ff.SearchTimeOrAfter(minTime, f =>
			{
				var fileInfo = PathBuilder.ParseSegmentFilePath(f);
				return fileInfo.End;
			});

			if (!ret)
				return Enumerable.Empty<TimeSegment>();

			// Steps back one file before building the forward enumerable. The overlap filter below
			// drops any file that ends before minTime.
			ff.MovePrevious();

			// The overlap test uses strict bounds, so a segment ending exactly at minTime or
			// starting exactly at maxTime is dropped. Kept segments are trimmed to the range.
			return BidirectionalUtil<string>.BuildForwardEnumerable(ff)
				.Select(PathBuilder.ParseSegmentFilePath)
				.Where(s => s.Start < maxTime && s.End > minTime)
				.Select(si =>
				{
					var segInfo = si.SegmentInfo;
					segInfo.Trim(minTime, maxTime);
					return segInfo;
				});
		}
	}
}
