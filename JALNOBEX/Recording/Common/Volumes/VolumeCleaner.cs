/*
 * Prunes recording storage on active volumes by walking each volume's track folders, then their
 * date folders, then hour folders. Hour folders with no entries are deleted, and date folders left
 * empty are deleted after them. Removing a date folder also trims the track's time-segment files.
 * ReserveAbandonedFiles separately moves media files that start before the volume manager's last
 * extracted FIFO time into each volume's reserve. Most deletion failures are logged as warnings,
 * but GetHourFolderTime throws on any hour path it cannot parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.TimeSegments;

namespace JALNOBEX.Recording.Common.Volumes
{
    public class VolumeCleaner
    {
        readonly ILogger log;

        public VolumeCleaner()
        {
            log = TenantLocator.ResolveLog("NVR.Services.Volume");
        }

        /// <summary>
        /// Delegates to RemoveEmptyFolders with identical behaviour.
        /// </summary>
        public void RemoveAllEmptyFolders(IEnumerable<Volume> activeVolumes)
        {
            RemoveEmptyFolders(activeVolumes);
        }

        public void RemoveEmptyFolders(IEnumerable<Volume> activeVolumes)
        {
            foreach (var volume in activeVolumes)
            {
                // Each top-level directory under StoragePath is treated as a track folder, and
                // only its subfolders matching the recording date pattern are visited.
                foreach (var trackFolder in Directory.EnumerateDirectories(volume.StoragePath, "*"))
                {
                    var trackId = Path.GetFileName(trackFolder);
                    if (String.IsNullOrEmpty(trackId) == false)
                    {
                        // The comparison is ordinal and case-sensitive, so only a folder named
                        // exactly "temp" is skipped.
                        if (trackId != "temp")
                        {
                            var datePathList = Directory.EnumerateDirectories(trackFolder, FilesUtils.RecordingDateFolderPatern);
                            RemoveEmptyDateFolders(datePathList);
                        }
                    }
                }
            }
        }

        public void RemoveEmptyDateFolders(IEnumerable<string> datePathList)
        {
            foreach (var folderName in datePathList)
            {
                RemoveEmptyDateFolder(folderName);
            }
        }

        /// <summary>
        /// Returns how many folders were found empty and passed to a delete call, including
        /// deletions that failed and were only logged.
        /// </summary>
        public int RemoveEmptyDateFolder(string dateFolderName)
        {
            var removeCount = 0;
            foreach (var hourFolder in Directory.EnumerateDirectories(dateFolderName, "*"))
            {
                // Only hour folders with no entries at all are passed on, and all of them are
                // handled before the date folder is checked.
                if (IsFolderEmpty(hourFolder))
                {
                    DeleteHourFolder(hourFolder);
                    removeCount++;
                }
            }
            // Checked after the hour loop, so a date folder whose only content was empty hour
            // folders is removed in the same pass.
            if (IsFolderEmpty(dateFolderName))
            {
                DeleteFolder(dateFolderName);
                removeCount++;
                try
                {
                    var trackFolder = Path.GetDirectoryName(dateFolderName);
                    // With no date folders left, the whole segments folder is deleted recursively;
                    // otherwise segment files older than the removed date go, provided no older date
                    // folder remains.
                    if (!Directory.GetDirectories(trackFolder, FilesUtils.RecordingDateFolderPatern).Any())
                    {
                        log.Info($"VolumeCleaner.RemoveEmptyDateFolder: Deleting segments folder {trackFolder}");
                        Directory.Delete(TimeSegmentsUtil.SegmentsPath(trackFolder), true);
                    }
                    else
                    {
                        // With date folders D2 and D3 left after removing D1, none is earlier than
                        // D1, so segments older than D1 go; if D0 remained, nothing is deleted. A
                        // removed folder whose name does not parse skips this step, and remaining
                        // folders that do not parse are ignored.
                        if (PathBuilder.ParseDateDirTime(dateFolderName, out var date)
                            && !Directory.GetDirectories(trackFolder, FilesUtils.RecordingDateFolderPatern)
                                .Any(d => PathBuilder.ParseDateDirTime(d, out var other) && other < date))
                        {
                            DeleteSegmentsFile(trackFolder, date);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is only logged, and the date folder already stays counted in
                    // removeCount.
                    log.Warn($"Error VolumeCleaner.RemoveEmptyDateFolder: {e.Message}");
                }
            }
            if (removeCount > 0)
            {
                log.Write(LogLevel.Info, $"VolumeClean: Remove {removeCount} Empty Folders ");
            }
            return removeCount;
        }

        /// <summary>
        /// The non-recursive Directory.Delete throws IOException when the folder is not empty,
        /// which is caught and logged. Other exception types, such as UnauthorizedAccessException,
        /// propagate to the caller.
        /// </summary>
        private void DeleteFolder(string folder)
        {
            try
            {
                Directory.Delete(folder);
                log.Write(LogLevel.Info, "VolumeCleaner - DeleteFolder: Folder is empty and deleted: {0}", folder);
            }
            catch (IOException e)
            {
                log.Write(LogLevel.Warn, "VolumeCleaner - DeleteFolder: - Failed: {0}; {1}", e.Message, folder);
            }
        }

        /// <summary>
        /// Removes the folder only if it holds no .vid or .aud files. Files matching "*.?s?" are
        /// deleted first so that the non-recursive delete can succeed.
        /// </summary>
        private void DeleteHourFolder(string folder)
        {
            try
            {
                if (IsHourFolderEmpty(folder))
                {
                    //we want to delete temp files in empty folders s1,s2,s3...
                    FilesUtils.DeleteFile(folder, "*.?s?");
                    Directory.Delete(folder);
                }
                log.Write(LogLevel.Info, "VolumeCleaner - DeleteHourFolder: Folder is empty was deleted: {0}", folder);
            }
            catch (IOException e)
            {
                log.Write(LogLevel.Warn, "VolumeCleaner - DeleteHourFolder: - Failed: {0}; {1}", e.Message, folder);
            }
        }

        public void DeleteSegmentsFile(string trackPath, DateTime date)
        {
            TimeSegmentsUtil.DeleteTimeSegmentFilesOlderThan(trackPath, date, log);
        }

        /// <summary>
        /// Counts both files and subdirectories, so a single entry of either kind keeps the folder.
        /// </summary>
        private static bool IsFolderEmpty(string folderName)
        {
            return !Directory.EnumerateFileSystemEntries(folderName, "*", SearchOption.TopDirectoryOnly).Any();
        }

        /// <summary>
        /// Only .vid and .aud files count as media, so any other files do not keep an hour folder
        /// alive.
        /// </summary>
        private static bool IsHourFolderEmpty(string folderName)
        {
            return !Directory.EnumerateFileSystemEntries(folderName, "*.vid", SearchOption.TopDirectoryOnly).Any()
                   && !Directory.EnumerateFileSystemEntries(folderName, "*.aud", SearchOption.TopDirectoryOnly).Any();
        }

        /// <summary>
        /// Does nothing when no last FIFO time is available. Hour folders are filtered first, then
        /// each media file by its parsed start time. With a FIFO time of 10:30, hour folder 10
        /// (10:00) is scanned, a file starting at 10:15 is moved, and one starting at 10:45 stays.
        /// </summary>
        public void ReserveAbandonedFiles(VolumeManager volumeManager)
        {
            if (volumeManager.TryGetLastExtractedFifoTime(out var lastFifoTime))
            {
                foreach (var volume in volumeManager.ActiveVolumes)
                {
                    foreach (var file in GetVolumeHoursOlderThan(volume.StoragePath, lastFifoTime)
                        .SelectMany(hour => Directory.EnumerateFiles(hour), (hour, fileName) => new {hour, fileName})
                        .Where(a => RecordingFileTypeResolver.IsMediaFile(a.fileName))
                        .Select(a=> new {a, fileInfo = PathBuilder.ParseRepositoryFile(a.fileName)})
                        .Where(a => a.fileInfo.StartTime < lastFifoTime).Select(a => a.a.fileName))
                    {
                        volume.MoveToReserve(file);

                    }
                }
            }
        }

        /// <summary>
        /// Assumes the layout storage, track, date, hour. Unlike RemoveEmptyFolders, it skips no
        /// track folder and applies no date pattern, so every directory at the date and hour levels
        /// must parse. Because enumeration is lazy, a parse failure throws while
        /// ReserveAbandonedFiles iterates.
        /// </summary>
        private IEnumerable<string> GetVolumeHoursOlderThan(string storagePath, DateTime timeFilter)
        {
            return Directory.EnumerateDirectories(storagePath)
                                .SelectMany(track => Directory.EnumerateDirectories(track), (track, date) => new {track, date})
                                .SelectMany(a => Directory.EnumerateDirectories(a.date), (a, hour) => new { a.track, a.date, hour })
                                .Select(a => new {a, hourTime = GetHourFolderTime(a.hour)})
                                .Where(a => a.hourTime < timeFilter).Select(a => a.a.hour);
        }

        /// <summary>
        /// Splits the path at the last backslash, parses the part before it as the date folder and
        /// the part after it as an integer hour. A path ending in "\7" yields the parsed date plus
        /// 7 hours, and '/' is not treated as a separator.
        /// </summary>
        private static DateTime GetHourFolderTime(string hourFolderName)
        {
            var dateEndIndex = hourFolderName.LastIndexOf('\\');
            if (dateEndIndex < 0)
                throw new ArgumentException($"{nameof(GetHourFolderTime)} - NO Path Separator: {hourFolderName}");

            if (!PathBuilder.ParseDateDirTime(hourFolderName.Substring(0, dateEndIndex), out var date))
                throw new ArgumentException($"{nameof(GetHourFolderTime)} - Parsing Date Part failed: {hourFolderName}");

            if (!int.TryParse(hourFolderName.Substring(dateEndIndex+1), out var hour))
                throw new ArgumentException($"{nameof(GetHourFolderTime)} - Parsing Hour Part failed: {hourFolderName}");

            return date + TimeSpan.FromHours(hour);
        }
    }
}
