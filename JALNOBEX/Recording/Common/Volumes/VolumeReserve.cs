using System;
using System.IO;

namespace JALNOBEX.Recording.Common.Volumes
{
    /// <summary>
    /// The space a volume holds on its drive and has not yet given to recording files, kept as
    /// the length of a reserve file in the volume folder. Each new media file takes its size out
    /// of the reserve; the volume is full when nothing is left.
    /// </summary>
    public class VolumeReserve : IDisposable
    {
        public const string ReserveFileName = "Volume.reserve";

        private readonly object locker = new object();
        private FileStream file;

        public VolumeReserve(string volumePath)
        {
            Directory.CreateDirectory(volumePath);
            this.file = new FileStream(Path.Combine(volumePath, ReserveFileName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// True when the volume folder has a reserve file; diffToRelease is its length, the space
        /// a shrink can give back.
        /// </summary>
        public static bool ExistsFile(string volumePath, out long diffToRelease)
        {
            var info = new FileInfo(Path.Combine(volumePath, ReserveFileName));
            diffToRelease = info.Exists ? info.Length : 0;
            return info.Exists;
        }

        public long ReserveSize
        {
            get
            {
                lock (this.locker)
                    return this.file.Length;
            }
            set
            {
                lock (this.locker)
                {
                    this.file.SetLength(Math.Max(0, value));
                    this.file.Flush(true);
                }
            }
        }

        public bool NoReserve => this.ReserveSize <= 0;

        /// <summary>
        /// Takes size bytes out of the reserve, or what is left when that is less; false when the
        /// reserve is already empty.
        /// </summary>
        public bool ReduceReserveSpace(long size)
        {
            lock (this.locker)
            {
                var current = this.file.Length;
                if (current <= 0)
                    return false;

                this.ReserveSize = current - size;
                return true;
            }
        }

        public void Dispose()
        {
            lock (this.locker)
            {
                this.file?.Dispose();
                this.file = null;
            }
        }
    }
}
