/*
 * Keeps an in-memory index of per-track file handlers for one storage root, keyed by
 * "recordingUuid_trackId". Initialize scans the root's subfolders, deletes track folders that hold
 * no date folders, and registers a handler for each parseable track; PushBackFile and
 * PersistTimeSegments create handlers on demand for tracks not seen yet. Retention is layered: one
 * shared BaseRetention is the base of each TrackRetention, and a recording schedule's MaxRetention
 * can override it per track. Callers use the FIFO peek and pop methods to pick the track whose
 * oldest file is earliest or expired and remove files one at a time. The query methods gather
 * summaries, ids, paths and time segments across all tracks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Recording.Common.TimeSegments.Search;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Volumes
{
	/// <summary>
	///  This class encapsulates the file storage space on disk.
	///  It effectively acts as a container of all the files present on Disk. 
	/// </summary>
	public class VolumeFileRepository
	{
		private readonly string _storageRootPath;
		/// <summary>
		/// One instance is handed to every TrackRetention created in CreateTrackRepository, so it
		/// acts as the common base for all tracks of this volume.
		/// </summary>
		private readonly BaseRetention _globalRetention;
		private ILogger _log = new NullLog();
		/// <summary>
		/// Entries are added or replaced here but never removed, so a track stays indexed until the
		/// repository is discarded.
		/// </summary>
		private readonly ConcurrentDictionary<string, TrackFileHandler> _trackFileRepository = 
			new ConcurrentDictionary<string, TrackFileHandler>();


		public VolumeFileRepository(string storageRootPath, 
			TimeSpan defaultRetention, ILogger log)
		{
			_storageRootPath = storageRootPath;
			_globalRetention = new BaseRetention(defaultRetention);
			_log = log;
		}

		public void SetGlobalRetention(TimeSpan retention)
		{
			// Updates the shared object in place instead of replacing it, so the instance given to
			// existing track retentions stays the same object.
			_globalRetention.UpdateRetention(retention);
		}

		public void SetRetention(string recordingUuid, long trackId, TimeSpan retention)
		{
			// Does nothing when no handler is registered for the key.
			FindFileHandler(recordingUuid, trackId)?.Retention.UpdateRetention(retention);
		}

		public TrackFileHandler FindFileHandler(string recordingUuid, long trackId)
		{
			var trackKey = BuildTrackKey(recordingUuid, trackId);
			return !_trackFileRepository.TryGetValue(trackKey, out var file) ? 
				null : file;
		}
		
		public static string BuildTrackKey(string recordingUuid, long trackId)
		{
			// For example, ("abc", 3) gives "abc_3"; no separator escaping is done, so the uuid is
			// used as is.
			return $"{recordingUuid}_{trackId}";
		}

		/// <summary>
		/// The track retention starts from the global retention and takes the MaxRetention of the
		/// first schedule found for the source; a missing schedule only logs a warning, and new
		/// Guid throws if SourceUuid is not a valid guid.
		/// </summary>
		private void CreateTrackRepository(RepositoryTrackInfo trackInfo)
		{
			var sourceId = new Guid(trackInfo.SourceUuid);
			var dbRecording = new DBRecording();
			var trackRetention = new TrackRetention(_globalRetention);
			try
			{
				var schedule = dbRecording.GetRecordingBySource(sourceId).FirstOrDefault();
				if (schedule != null)
					trackRetention.UpdateRetention(schedule.MaxRetention);
			}
			catch (KeyNotFoundException)
			{
				_log.Write(LogLevel.Warning, $"CreateTrackRepository[source={sourceId}] - RecordingSchedule Not Found");
			}
			var newTrack = new TrackFileHandler(_storageRootPath, trackInfo, trackRetention);
			var trackKey = BuildTrackKey(trackInfo.RecordingUuid, trackInfo.TrackId);
			// The indexer overwrites any handler already stored under the same key.
			_trackFileRepository[trackKey] = newTrack;
			
		}
		public void Initialize()
		{
			// A missing root leaves the repository empty rather than failing.
			if (!Directory.Exists(_storageRootPath)) 
				return;
			foreach (var trackPath in Directory.GetDirectories(_storageRootPath, "*"))
			{
				var trackInfo = PathBuilder.ParseTrakPath(trackPath);
				// Folders whose name does not parse as a track path are ignored and left on disk.
				if (trackInfo == null) continue;
				try
				{
					var folders = Directory.GetDirectories(trackPath, FilesUtils.RecordingDateFolderPatern);
					// A track folder with no subfolder matching the date-folder pattern holds no
					// recordings, so it is deleted recursively and gets no handler.
					if (!folders.Any())
					{
						_log.Write(LogLevel.Debug, $"VolumeFileRepository.Initialize - Delete empty track folder {trackPath}");
						Directory.Delete(trackPath, true);
						continue;
					}
				}
				catch (Exception)
				{
				}
				// Reached when date folders exist, and also when listing or deleting threw,
				// because those errors are swallowed above.
				CreateTrackRepository(trackInfo);
			}
		}

		public void ResetTrackFileHandlers()
		{
			foreach (var track in _trackFileRepository)
			{
				// Each handler is reset in place; the dictionary keeps all its entries.
				track.Value.Reset();
			}
		}

		/// <summary>
		/// With onlyExpiredFiles, returns the first track in dictionary enumeration order whose
		/// oldest file is expired, not the oldest one. Otherwise returns the track with the
		/// earliest oldest-file start, e.g. tracks starting 10:00 and 09:00 give the 09:00 track.
		/// Returns null when no track has files.
		/// </summary>
		public TrackFileHandler FindFirstTrackHandler(bool onlyExpiredFiles)
		{
			var foundMin = DateTime.MaxValue;
			TrackFileHandler foundTrack = null;
			foreach (var trackPair in _trackFileRepository)
			{
				var trackHandler = trackPair.Value;
				if (!trackHandler.PeekOldestFifoFile(out var fileInfo))
					continue;
				if (onlyExpiredFiles)
				{
					if (!trackHandler.TrackBestRetention.IsFileTimeExpired(fileInfo.StartTime))
						continue;
					return trackHandler;
				} 
				
				// Using >= keeps the first track found when two oldest files start at the same
				// time.
				if (fileInfo.StartTime >= foundMin) continue;
				foundMin = fileInfo.StartTime;
				foundTrack = trackHandler;
			}
			return foundTrack;
		}

		public bool PeekNextTrackFileDate(TrackFileHandler track, out DateTime fileTime, out bool isFileExpired)
		{
			fileTime = DateTime.MaxValue;
			isFileExpired = false;
			// A null or empty track returns false with fileTime MaxValue and isFileExpired false.
			if (track == null) return false;
			if (!track.PeekOldestFifoFile(out var fileInfo))
				return false;
			fileTime = fileInfo.StartTime;
			isFileExpired = track.TrackBestRetention.IsFileTimeExpired(fileInfo.StartTime);
			return true;
		}

		public RepositoryFileInfo PopNextTrackFileInfo(TrackFileHandler track)
		{
			if (track == null) return null;
			// Removes the oldest file from the track's FIFO; null when the track is null or empty.
			return !track.TryPopOldestFifoFile(out var oldestFile) ? null : oldestFile;
		}

		/// <summary>
		/// Returns the file creation time of the oldest file in the archive
		/// Returns DateTime.MaxValue if no files are found
		/// </summary>
		public DateTime GetOldestTime()
		{
			var min = DateTime.MaxValue;
			foreach (var handlerPair in _trackFileRepository)
			{
				var handler = handlerPair.Value;
				if (!handler.PeekOldestFifoFile(out var fileInfo))
					continue;

				if (fileInfo.StartTime < min)
					min = fileInfo.StartTime;
			}
			return min;
		}
		
		public IEnumerable<Guid> GetRecordingsSourceIds()
		{
			// Tracks without a summary or with a null SourceId are skipped, Guid.Parse throws on a
			// malformed id, and Distinct merges sources shared by several tracks.
			return _trackFileRepository.Values.Select(trackHandler => trackHandler.GetTrackRecordingSummary()?.SourceId)
                .Where(sid => sid != null)
                .Select(Guid.Parse)
                .Distinct();
		}
		
		public IEnumerable<Guid> GetRecordingIds()
		{
			// Not deduplicated: a recording with two tracks yields its id twice, and Guid.Parse
			// throws on a malformed RecordingUuid.
			return _trackFileRepository.Values.Select(trackHandler =>
					new { trackHandler, recId = trackHandler.GetTrackInfo().RecordingUuid  })
				.Select(a => Guid.Parse(a.recId));
		}
		
		
		public IEnumerable<Guid> GetRecordingIdsBySources(IReadOnlyCollection<string> sourceUuids)
		{
			// Matches SourceUuid by exact string content; a recording appears once per matching
			// track.
			return _trackFileRepository.Values.Select(track => new
				{
					track,
					trackInfo = track.GetTrackInfo()
				})
				.Where(a => sourceUuids.Contains(a.trackInfo.SourceUuid))
				.Select(a => Guid.Parse(a.trackInfo.RecordingUuid));
		}
		
		public IEnumerable<string> GetRecordingTrackPaths(Guid recordingGuid)
		{
			var recId = recordingGuid.ToString();
			// Guid.ToString gives the lowercase hyphenated form, so only stored uuids in that
			// exact form match.
			return _trackFileRepository.Values.Where(track => track.GetTrackInfo().RecordingUuid == recId)
				.Select(track => track.GetTrackRootPath());
		}

		public bool HasLocalRecording(string sourceId)
		{
			// True as soon as any registered track belongs to the source, even one whose files
			// have all been popped.
			return _trackFileRepository.Any(pair =>
				pair.Value != null && (pair.Value.GetTrackInfo().SourceUuid == sourceId));
		}

		public IEnumerable<TrackRecordingSummary> GetTracksRecordingSummaries()
		{
			var summaries = new List<TrackRecordingSummary>();
			foreach (var track in _trackFileRepository.Values)
			{
				var summary = track.GetTrackRecordingSummary();
				if (summary != null) summaries.Add(summary);
			}

			return summaries;
		}

		public IEnumerable<TrackRecordingSummary> GetSourceTracksRecordingSummaries(string sourceId)
		{
			var summaries = new List<TrackRecordingSummary>();
			var tracks = _trackFileRepository.Where(pair =>
				pair.Value != null && (pair.Value.GetTrackInfo().SourceUuid == sourceId)).Select(pair => pair.Value).ToArray();
			foreach (var track in tracks)
			{
				var summary = track.GetTrackRecordingSummary();
				if (summary != null) summaries.Add(summary);
			}

			// Summaries from the source's tracks are returned in ascending StartTime order.
			summaries.Sort((s1, s2) => s1.StartTime.CompareTo(s2.StartTime));
			return summaries;
		}

		public TrackRecordingSummary GetTrackRecordingSummary(string recordingUuid, long trackId)
		{
			var trackKey = BuildTrackKey(recordingUuid, trackId);
			return !_trackFileRepository.TryGetValue(trackKey, out var file) ? 
				null : file.GetTrackRecordingSummary();
		}

		/// <summary>
		/// Each track of the source is clipped to the window [later of minTime, retention minimum
		/// and oldest file start, earlier of maxTime and newest file end]. Example: request 08:00
		/// to 12:00, retention minimum 09:00, oldest file 08:30, newest end 11:00 gives 09:00 to
		/// 11:00. Tracks with no files, default times or an empty window add nothing.
		/// </summary>
		public IEnumerable<TimeSegment> GetTimeSegments(string sourceId, DateTime minTime, DateTime maxTime)
		{
			var result = new List<IEnumerable<TimeSegment>>();
			var tracks = _trackFileRepository.Where(pair =>
				pair.Value != null && (pair.Value.GetTrackInfo().SourceUuid == sourceId)).Select(pair => pair.Value).ToArray();
			foreach (var track in tracks)
			{
				try
				{
					if (!track.PeekOldestFifoFile(out var fileInfo) ||
					    (fileInfo.StartTime == default(DateTime)))
					{
						// A default start time is treated like an empty track, since it cannot
						// bound the window.
						continue;
					}

					if (!track.GetNewestFile(out var latest) ||
					    (latest.EndTime == default(DateTime)))
					{
						continue;
					}

					var oldestFileTime = track.TrackBestRetention.DetermineMinimumAcceptableTime();
					oldestFileTime = oldestFileTime.Max(fileInfo.StartTime);
					var minMinTime = minTime.Max(oldestFileTime);
					var maxMinTime = maxTime.Min(latest.EndTime);

					// Skips the track when the clipped window is empty or inverted, e.g. a request
					// that ends before the oldest kept file.
					if (minMinTime >= maxMinTime) continue;
					result.Add(track.GetTimeSegments(minMinTime, maxMinTime));
					// Old-format segment files are also read when the window starts before the
					// first segment of the newer format, or when no such segment start is known.
					if (minMinTime < track.OldestTsfSegmentStart || track.OldestTsfSegmentStart == default(DateTime))
					{
						result.Add(track.GetTimeSegmentsOldFiles(minMinTime, maxMinTime));
					}
				}
				catch (Exception e)
				{
					// A failure in one track is logged and that track is skipped, so the other
					// tracks still contribute segments.
					_log.Error(
						$"VolumeFileRepository - GetTimeSegments: Error getting time segments of track {track.GetTrackInfo()}  Storage:{_storageRootPath}. '{e.Message}");
				}
			}

			return new TimeSegmentsEnumerablesEnumerable(result);
		}
		
		public DateTime GetOldestTime(string recordingUuid, long trackId)
		{
			var trackKey = BuildTrackKey(recordingUuid, trackId);
			// An unknown or empty track yields DateTime.MinValue here, unlike the parameterless
			// GetOldestTime, which yields MaxValue.
			return !_trackFileRepository.ContainsKey(trackKey) || !_trackFileRepository[trackKey].PeekOldestFifoFile(out var fileInfo) 
				? DateTime.MinValue 
				: fileInfo.StartTime;
		}
		
		public DateTime GetNewestTime(string recordingUuid, long trackId)
		{
			var trackKey = BuildTrackKey(recordingUuid, trackId);
			// An unknown or empty track yields DateTime.MaxValue.
			return !_trackFileRepository.ContainsKey(trackKey) || !_trackFileRepository[trackKey].GetNewestFile(out var fileInfo) 
				? DateTime.MaxValue 
				: fileInfo.EndTime;
		}

		public RepositoryDateInfo[] GetAllDates(string recordingUuid, long trackId)
		{
			var trackKey = BuildTrackKey(recordingUuid, trackId);
			// An unknown track gives an empty array instead of null.
			return !_trackFileRepository.TryGetValue(trackKey, out var track) ? new RepositoryDateInfo[0] : track.GetAllDates();
		}
		
		public void PushBackFile(FileDescriptor fileDescriptor)
		{
			var trackKey = BuildTrackKey(fileDescriptor.RecordingUuid, fileDescriptor.TrackId);
			// The first file of a track not yet indexed creates its handler, so the indexer below
			// always finds an entry.
			if (!_trackFileRepository.ContainsKey(trackKey))
				CreateTrackRepository(new RepositoryTrackInfo(fileDescriptor));
			_trackFileRepository[trackKey].PushBackFile(fileDescriptor);
		}

		public void PersistTimeSegments(string sourceId, string recordingId, long trackId, IEnumerable<TimeSegment> segments, bool startNewSegment)
		{
			var trackKey = BuildTrackKey(recordingId, trackId);
			// Same lazy creation as PushBackFile, with the track info built from the given source,
			// recording and track ids.
			if (!_trackFileRepository.ContainsKey(trackKey))
				CreateTrackRepository(new RepositoryTrackInfo(sourceId, recordingId, trackId));
			_trackFileRepository[trackKey].PersistTimeSegments(segments, startNewSegment);
		}

		public static void DeleteTimeSegmentFiles_OldFormat(string repositoryFilePath, ILogger log)
		{
			// The two lookups run outside the try, so their ArgumentException propagates; within
			// the loop, the first failed delete stops the remaining deletes and is only logged.
			var segmentFiles = FindSegmentFiles_OldFormat(repositoryFilePath);
			var tempSegmentFiles = FindTempSegmentFiles_OldFormat(repositoryFilePath);

			try
			{
				foreach (var file in segmentFiles.Concat(tempSegmentFiles))
				{
					File.Delete(file);
				}
			}
			catch (SystemException e)
			{
				log.Write(LogLevel.Error, "DeleteTimeSegmentFiles_OldFormat - TimeSegment(s) Deletion failed: {0}", e.Message);
			}
		}

		private static string[] FindSegmentFiles_OldFormat(string prefixedFilePath)
		{
			var fileName = Path.GetFileName(prefixedFilePath);
			if (fileName == null)
				throw new ArgumentException("FindSegmentFiles_OldFormat - GetFileName failed: " + prefixedFilePath);
			var fileExtension = RecordingFileTypeResolver.ResolveTimeSegmentExtensionByFileName(prefixedFilePath);

			// source.recording.trackid.seq.dateTime.media.format
			var dotIndex = fileName.IndexOf('.', fileName.IndexOf('.') + 1);
			// dotIndex is the second dot, so "s.r.3.1.x.mp4" keeps "s.r"; a name with fewer than
			// two dots makes Substring throw.
			var fileNameNoFormat = fileName.Substring(0, dotIndex);
			// find files with wildcard extension as part of filename
			var fileSpecifier = fileNameNoFormat + "*" + fileExtension;
			var dirPath = Path.GetDirectoryName(prefixedFilePath);
			if (dirPath == null)
				throw new ArgumentException("FindSegmentFiles_OldFormat - GetDirectoryName failed: " + prefixedFilePath);

			if (!Directory.Exists(dirPath))
				return new string[0];

			return Directory.GetFiles(dirPath, fileSpecifier);
		}

		private static string[] FindTempSegmentFiles_OldFormat(string mediaFile)
		{
			var fileExtension = RecordingFileTypeResolver.ResolveTimeSegmentExtensionByFileName(mediaFile);

			var fileName = Path.GetFileName(mediaFile);
			if (fileName == null)
				throw new ArgumentException("FindSegmentFiles_OldFormat - GetFileName failed: " + mediaFile);
			var dotIndex = fileName.IndexOf('.', fileName.IndexOf('.') + 1);
			var fileNameNoFormat = fileName.Substring(0, dotIndex);

			var repFile = PathBuilder.ParseRepositoryFile(mediaFile);
			var sb = new StringBuilder();
			// The pattern repeats source, recording, track, sequence and start time, then the
			// two-part name prefix and a wildcard, e.g. "s.r.3.1.<start>.s.r*.<ext>".
			sb.AppendFormat("{0}.{1}.{2}.", repFile.SourceUuid, repFile.RecordingUuid, repFile.TrackId);
			sb.AppendFormat("{0}.{1}.", repFile.TimeLineSequence, repFile.StartTime.ToString(FilesUtils.DateFormat));
			sb.AppendFormat("{0}*.{1}", fileNameNoFormat, fileExtension);
			var searchFile = sb.ToString();

			// The temp folder sits under the file's root path, joined with a hard-coded backslash.
			var tempDirPath = repFile.RootPath + @"\temp";
			if (!Directory.Exists(tempDirPath))
				return new string[0];
			return Directory.GetFiles(tempDirPath, searchFile);
		}
	}
}
