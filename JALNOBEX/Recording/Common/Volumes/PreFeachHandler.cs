/*
 * Keeps a pool of reserved media files ready ahead of demand from registered tracks. Register and
 * Unregister keep a count of distinct track ids. Each PreFeach call lowers an estimated reserved
 * count, and when it falls below the low threshold, it asks ReservedFifo for a refill. The refill
 * runs on a long-running pool thread, one at a time. It resets the estimate from the active
 * volumes, then pulls reuse candidates from the VolumeManager until the target is met. Some
 * candidates are deleted while their volume exceeds its storage, and the rest are queued as
 * reserves. Folders the walk has left are then passed to the volume cleaner.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Common.BasicThreadPool;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Repository;

namespace JALNOBEX.Recording.Common.Volumes
{
    public class PreFeachHandler
    {
        /// <summary>
        /// Used as a set of registered track ids; the value is always true.
        /// </summary>
        private ConcurrentDictionary<long, bool> clients = new ConcurrentDictionary<long, bool>();
        /// <summary>
        /// Maps a file's grandparent folder to the folder of the last file seen under it. It is
        /// only touched inside ReservedFifo's work item, which prefeachlock limits to one run at a
        /// time.
        /// </summary>
        private Dictionary<string /*source root Path*/, string /*latest enqueue date folder*/> lastAllocations = new Dictionary<string, string>();
        private int prefeachlock = 0;

        /// <summary>
        /// Estimate of reserved files. Each PreFeach lowers it by one, and each refill resets it
        /// from the volumes.
        /// </summary>
        private int reservedCount = 0;
        private int clientCount = 0;

        private VolumeManager volumeManager = null;
        private ILogger log=null;
        private readonly int lowTreasholdFactor = 0;
        private readonly int highTreasholdFactor = 0;
        
        private bool toggleStorageExceeds;

        public PreFeachHandler(VolumeManager volumeManager)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Volume");
            this.volumeManager = volumeManager;
            // Thresholds scale with the track count. With the defaults 8 and 32 and 5 tracks, a
            // refill starts below 40 and targets 160.
            lowTreasholdFactor = JALNOBEX.Configurations.Configuration.Get<int>( "Configuration/NVR/Recording/LowPreFeachFactor",8);
            highTreasholdFactor = JALNOBEX.Configurations.Configuration.Get<int>( "Configuration/NVR/Recording/HighPreFeachFactor",32);
        }

        public void Register(long trakId)
        {
            if (clients.TryAdd(trakId , true))
            {
                Interlocked.Increment(ref clientCount);
            }
        }

        public void Unregister(long trakId)
        {
            bool removed;
            if (clients.TryRemove(trakId, out removed))
            {
                Interlocked.Decrement(ref clientCount);
            }
            
        }

        public void PreFeach()
        {
            int lowPreFeachTreashold = clientCount * lowTreasholdFactor;
            int highPreFeachTreashold = clientCount * highTreasholdFactor;
            // Example: with 2 tracks and factor 8, the low threshold is 16, so the call that
            // lowers the estimate to 15 requests a refill.
            if (Interlocked.Decrement(ref reservedCount) < lowPreFeachTreashold)
            {
                #region WTF
                // With no tracks, both thresholds are 0. A refill then starts only once the
                // estimate goes negative, and it targets ten times the high factor, which is 320
                // by default.
                if (highPreFeachTreashold == 0)
                {
                    highPreFeachTreashold = 10 * highTreasholdFactor;
                }
                #endregion

                ReservedFifo(highPreFeachTreashold);
            }
        }



        /// <summary>
        /// Example: for \a\b\c\f.ts the key is \a and the value is \a\b\c. If a later file under \a
        /// lies in \a\d\e, the value becomes \a\d\e and \a\b is added to the set. The first file
        /// under a key is only recorded. Paths with fewer than three parent levels are ignored.
        /// </summary>
        private void AddFile(HashSet<string /*Source root*/> datePathList, string fileName)
        {
            var sourceRootPath = System.IO.Path.GetDirectoryName(fileName);
            if (sourceRootPath == null) return;

            var fileDateDirPath = System.IO.Path.GetDirectoryName(sourceRootPath);
            if (fileDateDirPath == null) return;

            var fileDatePath = System.IO.Path.GetDirectoryName(fileDateDirPath);
            if (fileDatePath == null) return;

            string prevFileDateDirPath;
            if (lastAllocations.TryGetValue(fileDatePath, out prevFileDateDirPath))
            {
                if (prevFileDateDirPath != sourceRootPath)
                {
                    lastAllocations[fileDatePath] = sourceRootPath;
                    string removedDateDirPath = System.IO.Path.GetDirectoryName(prevFileDateDirPath);
                    datePathList.Add(removedDateDirPath);
                }
            }
            else
            {
                lastAllocations.Add(fileDatePath, sourceRootPath);
            }
        }

     

        /// <summary>
        /// Returns true only when it deleted the file. Because the toggle flips on each call with a
        /// value, storage is checked on every other one. When the volume reports excess, the file
        /// is removed if present and ConsumeExccedingStorageFiles is called.
        /// </summary>
        private bool DeleteFileIfNeeded(VolumeMediaFile? mediaFile)
        {
            if (!mediaFile.HasValue)
                return false;

            toggleStorageExceeds = !toggleStorageExceeds;
            if (toggleStorageExceeds)
            {
                if (mediaFile.Value.Volume.CalcExccedingStorageFiles())
                {
                    if (System.IO.File.Exists(mediaFile.Value.MediaName))
                        System.IO.File.Delete(mediaFile.Value.MediaName);
                    mediaFile.Value.Volume.ConsumeExccedingStorageFiles();

                    return true;
                }
            }

            return false;
        }
        
        private void ReservedFifo(int maxToFeach)
        {
            // A call made while a refill is queued or running returns at once.
            if (Interlocked.Exchange(ref prefeachlock, 1) == 1)
            return;

            LongRuningThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    log.Write(LogLevel.Warning, string.Format(" ReservedFifo - Start consuming fifo files - max to pre feach = {0}", maxToFeach));


                    int actualReservedCount = volumeManager.ActiveVolumes.Sum(v => v.ReservedFileCount());

                    if (maxToFeach > 10000)
                        maxToFeach = 10000;

                    Interlocked.Exchange(ref reservedCount, actualReservedCount);
                    // Example: a target of 160 with 100 files actually reserved gives toAdd 60,
                    // and the estimate is set to 160 before the loop.
                    int toAdd = maxToFeach - reservedCount;
                    if (toAdd <= 0)
                        return;

                    log.Write(LogLevel.Info, string.Format(" ReservedFifo request={0}, actual reserved Q = {1} , need to add {2}", maxToFeach, actualReservedCount, toAdd));

                    Interlocked.Exchange(ref reservedCount, actualReservedCount+toAdd);

                    HashSet<string/*Source root*/> prevFeachedDatePaths = new HashSet<string>();
                    string head = "";

                    bool firstTimeDelete = false;

                    // A deleted candidate adds one back to toAdd, so only queued files and failed
                    // lookups use up the count.
                    while (toAdd-- > 0)
                    {
                        bool isNew, isExpired;
						VolumeMediaFile? mediaFile;
						if (volumeManager.FindNextReuseFile(out isNew, out isExpired, out mediaFile))
						{

                            Volume volume = mediaFile.Value.Volume;
                            long c = 0;

                            if (DeleteFileIfNeeded(mediaFile))
                            {
                                if (!firstTimeDelete)
                                {
                                    firstTimeDelete = true;
                                    log.Write(LogLevel.Verbose , string.Format("Pre-Featch ReservedFifo :  StorageExceeds need to delete : {0} files, currently deleting {1} files", c, toAdd));
                                }
                                AddFile(prevFeachedDatePaths,  mediaFile.Value.OriginalMediaName);
                                toAdd++;
                            }
                            else
                            {
                                head = mediaFile.Value.MediaName;

                                volume.EnqueueReserve(mediaFile.Value.MediaName);
                                if (!string.IsNullOrEmpty(mediaFile.Value.OriginalMediaName))
                                {
                                    AddFile(prevFeachedDatePaths, mediaFile.Value.OriginalMediaName);
                                }
                            }

						}

                    }
                    log.Write(LogLevel.Info, string.Format(" ReservedFifo Done! - fifo head : {0}", head));
                    if (prevFeachedDatePaths.Count > 0)
                    {
                        volumeManager.VolumeCleaner.RemoveEmptyDateFolders(prevFeachedDatePaths);
                    }

                }
                catch( System.IO.DirectoryNotFoundException notFoundEx)
                {
                    log.Verbose(string.Format("ReservedFifo - '{0}'. Can be old type tsv", notFoundEx.Message));
                }
                catch (Exception ex)
                {
                    log.Write(ex, "ReservedFifo - Task");
                    volumeManager.DisableAllVolumes();
                }
                finally
                {
                    // Released in finally, including after the early return when nothing needs
                    // adding.
                    Interlocked.Exchange(ref prefeachlock, 0);
                }
            });

        }
    }
}
