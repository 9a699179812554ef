/*
 * Hands out writable media files for one track by recycling existing files through the volume
 * manager. A prefetched reserved file is taken first; if there is none, the manager is asked to
 * find a reusable file, and a subclass turns the chosen file into an IWritableFile. Before the
 * file is created, the track's info file and segments folder are written in the background, once
 * per storage root. Files handed back are routed by their update state, either to the volume
 * manager or into its reserve queue.
 */
namespace JALNOBEX.Recording.Manager
{
    using Common;
    using Common.Files;
    using Common.Repository;
    using Common.TimeSegments;
    using Common.Volumes;
    using FileAllocator.Allocation;
    using Log;
    using NVR.Types;
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Class implements a base file allocator.
    /// </summary>
    internal abstract class BaseFileAllocator : IFileAllocator
    {
        /// <summary>
        /// Recording logger
        /// </summary>
        protected readonly ILogger log;
        /// <summary>
        /// Volume manager.
        /// </summary>
        private VolumeManager volumeManager;
        /// <summary>
        /// NVR performance counter
        /// </summary>
        private NVRPerfCounters perfCounter;

        /// <summary>
        /// Gets the track's info.
        /// </summary>
        protected TrackInfo trackInfo { get; private set; }
        /// <summary>
        /// Storage roots whose track info file is known to exist; only the keys matter. A root is
        /// added only after the info file is created or found, so a failed creation leaves it
        /// absent and the next allocation on that root tries again.
        /// </summary>
        private ConcurrentDictionary<string, bool> trackRoot = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="volumeManager">A VolumeManager.</param>
        /// <param name="trackInfo">TrackInfo</param>
        public BaseFileAllocator(VolumeManager volumeManager, TrackInfo trackInfo, NVRPerfCounters perfCounter)
        {
            this.log = JALNOBEX.Common.TenantLocator.ResolveLog("NVR.Services.Recording");
            this.volumeManager = volumeManager;
            this.perfCounter = perfCounter;
            this.trackInfo = trackInfo;
        }

        /// <summary>
        /// Creates a media file in a specific volume.
        /// </summary>
        /// <param name="volume">A volume.</param>
        /// <param name="targetPath">A target path.</param>
        /// <param name="timeSequenceValue">A time sequence value.</param>
        /// <param name="mediaFile">A media file name.</param>
        /// <param name="reusedFile">A flag to indecate a reused file.</param>
        protected abstract IWritableFile CreateMediaFile(Volume volume, string targetPath, ulong timeSequenceValue, string mediaFile, bool reusedFile);

        /// <summary>
        /// Push back a media file.
        /// </summary>
        /// <param name="file">A media file.</param>
        /// <param name="updateGuide">A file update state.</param>
        public void PushBackFile(FileDescriptor file, FileUpdateState updateGuide)
        {
            try
            {
                // IsClose returns the file to the volume manager and IsFault queues it into the
                // reserve; any other state leaves the file untouched.
                if (updateGuide == FileUpdateState.IsClose)
                {
                    volumeManager.PushBackFile(file);
                }
                else if (updateGuide == FileUpdateState.IsFault)
                {
                    log.Write(LogLevel.ERROR, $"PushBackFile: Push back falty file to reuse bin {file.VolumeId} {file.ShortFileName}");
                    volumeManager.EnqueueReserve(file);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the volume manager are logged here and not rethrown, so the
                // caller never sees a failed push back.
                log.Write(LogLevel.ERROR, "CreateFreeVolumeMediaFile PushBackFile - fail to pust back file {0} {1}", file.RootPath, e.Message);
            }
        }

        private void WriteTrackData(string root)
        {
            // The work runs on the thread pool, so this method returns before the info file or
            // segments folder exist and the allocation does not wait for them.
            if (!trackRoot.ContainsKey(root))
            {
                Task.Run(() =>
                {
                    string trackPath = PathBuilder.BuildTrackPath(root, trackInfo);

                    // If the info file already exists, the root is only marked as known.
                    if (!File.Exists(TrackInfo.GetFilePath(trackPath)))
                    {
                        try
                        {
                            TrackInfo.CreateFile(trackPath, trackInfo);
                            trackRoot.TryAdd(root, true);
                        }
                        catch (Exception e)
                        {
                            log.Write(LogLevel.ERROR, "CreateFreeVolumeMediaFile WriteTrackData - Failure: {0}", e.Message);
                        }
                    }
                    else
                    {
                        trackRoot.TryAdd(root, true);
                    }

                    // The segments folder is attempted on every run of the task, whether or not
                    // the info file step succeeded; Directory.CreateDirectory does not fail when
                    // the folder already exists.
                    try
                    {
                        Directory.CreateDirectory(TimeSegmentsUtil.SegmentsPath(trackPath));
                    }
                    catch (Exception e)
                    {
                        log.Write(LogLevel.ERROR, "CreateFreeVolumeMediaFile WriteTrackData - Failure creating track's segmens folder: {0}", e.Message);
                    }
                });
            }
        }

        /// <summary>
        /// Allocates a next file.
        /// </summary>
        /// <param name="timeSequenceValue">A time sequence value.</param>
        /// <returns>An allocated file</returns>
        public IWritableFile AllocateNextFile(ulong timeSequenceValue)
        {
            // Start of the timing that the finally block reports when the allocation is slow.
            long startTick = Environment.TickCount;

            try
            {
                var reservedFile = volumeManager.PopReservedFile();

                // PopReservedFile returns an empty value when nothing was prefetched, which is the
                // case handled by FindNextReuseFile.
                if (!reservedFile.HasValue)
                {
                    log.Info("BaseFileAllolcator: AllocateNextFile - no no prefeatch found - call FindNextReuseFile");
                    bool isNew;
                    bool isExpired;
                    if (!volumeManager.FindNextReuseFile(out isNew, out isExpired, out reservedFile))
                    {
                        // Caught by the handler below, which disables every volume before
                        // rethrowing.
                        throw new Exception("BaseFileAllolcator: AllocateNextFile no reserved file found");
                    }
                }

                return CreateReusedMediaFile(reservedFile.Value, timeSequenceValue);
            }
            catch (Exception e)
            {
                // Any failure, including the VolumeException from CreateReusedMediaFile, disables
                // all volumes, and `throw;` keeps the original stack.
                log.Write(e, "AllocateNextFile - Exception");
                volumeManager.DisableAllVolumes();
                throw;
            }
            finally
            {
                // Because this is in finally, the volume manager is asked to prefetch after every
                // allocation attempt, whether it succeeded or failed.
                volumeManager.PreFeach();

                // For example, a start of 1000 and a current count of 1250 give 250 ms, which is
                // above 100 and is logged at verbose level.
                var msToAll = Math.Abs(Environment.TickCount - startTick);

                if (msToAll > 100)
                {
                    log.Write(LogLevel.VERBOSE, "**** Performance -  AllocateNextFile elapse time {0}ms exceeds", msToAll);
                }
            }
        }

        /// <summary>
        /// Counts the reuse, starts the track data write for the volume's storage path, and has the
        /// subclass create the file with reusedFile set to true. Any exception is wrapped in a
        /// VolumeException carrying the volume ID.
        /// </summary>
        private IWritableFile CreateReusedMediaFile(VolumeMediaFile reusedMediaFile, ulong timeSequenceValue)
        {
            try
            {
                perfCounter.reusePerfCounter.Increment();

                // Only queues the background write, so CreateMediaFile below may run before the
                // track info exists.
                WriteTrackData(reusedMediaFile.Volume.StoragePath);

                var file = CreateMediaFile(
                    reusedMediaFile.Volume,
                    reusedMediaFile.Volume.StoragePath,
                    timeSequenceValue,
                    reusedMediaFile.MediaName,
                    true);

                log.Write(LogLevel.DBGTRACE, "BaseFileAllolcator - reuse file: {0}", file.MediaShortFileName);

                return file;
            }
            catch (Exception e)
            {
                throw new VolumeException(reusedMediaFile.Volume.VolumeId, e);
            }
        }
    }
}
