/*
 * Keeps a registry of volumes by id plus an ordered queue of volumes available for recording, both
 * guarded by one reader-writer lock. RefreshVolume appends an enabled, non-full volume to the
 * queue. FindFreeVolume returns the first queued volume that is still usable and drops stale ones
 * from the front. Remove takes a volume out of both collections and disposes it. Lookups and
 * snapshots run under the read lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JALNOBEX.Common.Locks;

namespace JALNOBEX.Recording.Common.Volumes
{
    class VolumeCollector
    {
        private ConcurrentDictionary<Guid, Volume> recordingVolumes = new ConcurrentDictionary<Guid, Volume>();
        /// <summary>
        /// LinkedList is not thread-safe, so every access to it is made while holding the lock.
        /// </summary>
        private readonly LinkedList<Volume> freeVolumes = new LinkedList<Volume>();
        readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);


        public bool Add(Volume volume)
        {
            using (locker.Write())
            {
                return recordingVolumes.TryAdd(volume.VolumeId, volume);
            }
        }

        public bool Remove(Guid volumeId)
        {
            using (locker.Write())
            {
                if (!recordingVolumes.TryRemove(volumeId, out var volume))
                {
                    return false;
                }
                // Contains and Remove are linear scans over the queue.
                if (freeVolumes.Contains(volume))
                {
                    freeVolumes.Remove(volume);
                }
                // Disposed while still holding the write lock, after it has left both collections.
                volume.Dispose();
                return true;
            }
        }

        /// <summary>
        /// The checks and the add take the lock separately, but AddFreeVolume rechecks Contains
        /// under the write lock, so the queue never holds duplicates.
        /// </summary>
        public void RefreshVolume(Guid volumeId)
        {
            var vol = FindVolume(volumeId);
            if (vol != null && vol.Enabled && vol.IsFull == false && !IsVolumeFree(vol))
            {
                AddFreeVolume(vol);
            }
        }

        private bool AddFreeVolume(Volume volume)
        {
            using (locker.Write())
            {
                if (freeVolumes.Contains(volume))
                {
                    return false;
                }
                freeVolumes.AddLast(volume);
                return true;
            }
        }

        /// <summary>
        /// Takes the write lock because it may remove entries. A returned volume stays at the head,
        /// so repeated calls keep returning it until it becomes full or disabled. For a queue [A
        /// full, B, C], A is dropped, B is returned, and the queue becomes [B, C].
        /// </summary>
        public Volume FindFreeVolume()
        {
            using (locker.Write())
            {
                while (freeVolumes.Any())
                {
                    var volume = freeVolumes.First.Value;
                    if (volume.Enabled && volume.IsFull == false)
                    {
                        return volume;
                    }
                    freeVolumes.RemoveFirst();
                }

                return null;
            }
        }

        public int Count()
        {
            using (locker.Read())
            {
                return recordingVolumes.Count;
            }
        }

        public int CountIf(Func<Volume, bool> predicateFunc)
        {
            using (locker.Read())
            {
                return recordingVolumes.Count(kv => predicateFunc(kv.Value));
            }
        }

        public IReadOnlyCollection<Volume> Volumes()
        {
            using (locker.Read())
            {
                // ToArray takes a snapshot, so callers can iterate it after the lock is released.
                return recordingVolumes.Select(v => v.Value).ToArray();
            }
        }


        public IReadOnlyCollection<Volume> VolumesIf(Func<Volume, bool> predicateFunc)
        {
            using (locker.Read())
            {
                return recordingVolumes.Where(kv => predicateFunc(kv.Value)).Select(kv => kv.Value).ToArray();
            }
        }

        public Volume FindVolume(Guid volumeId)
        {
            using (locker.Read())
            {
                if (recordingVolumes.TryGetValue(volumeId, out var volume))
                {
                    return volume;
                }
                return null;
            }
        }

        /// <summary>
        /// Matches on the path root, ignoring case and trailing separators, so "D:\rec\x" has root
        /// "D:\" and matches a VolumeRoot of "d:". When nothing matches, the default pair's Value
        /// is null, so null is returned.
        /// </summary>
        public Volume FindVolume(string path)
        {
            var root = Path.GetPathRoot(path);
            using (locker.Read())
            {
                var pair = recordingVolumes.FirstOrDefault(v => string.Equals(
                    v.Value.VolumeRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                    root?.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                    StringComparison.InvariantCultureIgnoreCase));
                return pair.Value;
            }
        }

        public bool IsVolumeFree(Volume volume)
        {
            using (locker.Read())
            {
                return freeVolumes.Contains(volume);
            }
        }
    }
}
