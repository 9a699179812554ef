using System.IO;

namespace JALNOBEX.Recording.Common.Volumes
{
    /// <summary>
    /// Facts about the drives volumes live on.
    /// </summary>
    public static class VolumeUtils
    {
        /// <summary>
        /// Bytes the current user may still write on the drive of root.
        /// </summary>
        public static long DriveFreeBytes(string root)
        {
            return new DriveInfo(root).AvailableFreeSpace;
        }
    }
}
