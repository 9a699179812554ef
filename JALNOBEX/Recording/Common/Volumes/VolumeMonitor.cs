using System;
using System.IO;
using System.Threading;

namespace JALNOBEX.Recording.Common.Volumes
{
    /// <summary>
    /// Watches that a volume's drive is ready and its storage folder exists, and sets the volume
    /// accessible or not (marking a failure) when that changes; once started it checks every
    /// CheckInterval.
    /// </summary>
    public class VolumeMonitor : IDisposable
    {
        public static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(30);

        private readonly Volume volume;
        private readonly object locker = new object();
        private Timer timer;
        private bool disposed;

        public VolumeMonitor(Volume volume)
        {
            this.volume = volume;
        }

        public void InitiateMonitor()
        {
            lock (this.locker)
            {
                if (this.disposed || this.timer != null)
                    return;

                this.timer = new Timer(_ => this.ValidateVolumeState(), null, CheckInterval, CheckInterval);
            }
        }

        /// <summary>
        /// The volume found its folder under another drive letter: check it there at once.
        /// </summary>
        public void RefreshVolumePath()
        {
            this.ValidateVolumeState();
        }

        public void ValidateVolumeState()
        {
            if (this.disposed)
                return;

            this.volume.SetVolumeAccessibleStatus(IsAccessible(this.volume.VolumeRoot, this.volume.StoragePath), true);
        }

        private static bool IsAccessible(string root, string storagePath)
        {
            try
            {
                return new DriveInfo(root).IsReady && Directory.Exists(storagePath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            lock (this.locker)
            {
                this.disposed = true;
                this.timer?.Dispose();
                this.timer = null;
            }
        }
    }
}
