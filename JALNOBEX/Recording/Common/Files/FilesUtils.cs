/*
 * Holds the recorder's file settings and path helpers. The static constructor fills in the date
 * patterns, the descriptor extensions used to filter listings, the media file size and the I/O
 * buffer size, the last two read from configuration. All of these are set before any member is
 * used. The remaining methods convert sizes, list descriptor files in a folder, and rename, parse
 * or delete paths.
 */
using System;
using System.IO;
using System.Linq;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Files
{
    public static class FilesUtils
    {
        #region Properties

        public static string RecordingDateFolderPatern;

        public static string DateFormat;

        public static string TimeFormat;
        
        public static string DateTimeFormat;
        
        /// <summary>
        /// The default of 8 MB gives 8192 KB and 8388608 bytes.
        /// </summary>
        public static int FileSizeInMB;
        public static int FileSizeInKB;
        public static long FileSizeInBytes;

        /// <summary>
        /// Bytes per I/O buffer; it sizes each pooled buffer and the blocks that readers align to.
        /// </summary>
        public static int BufferSize;

        #endregion
        #region Class Members

        private static string[] extensions;

        public const long BytesInGiga = 1073741824L;
        public const long BytesInMega = 1048576L;

        /// <summary>
        /// Space a volume leaves free on its drive when it grows.
        /// </summary>
        public const long FreeSpaceToLeave = BytesInGiga;

        #endregion

        #region Constructors

        static FilesUtils()
        {
            RecordingDateFolderPatern = "*.*-*-*";
            DateFormat = "yyyy-MM-dd";
            TimeFormat = "HH-mm-ss`fff";
            DateTimeFormat = "yyyy-MM-ddTHH-mm-ss`fff";

            extensions = RecordingFileTypeResolver.GetDescriptionFilesExtension(true);

            FileSizeInMB = Configurations.Configuration.Get<int>("Configuration/NVR/File/FileSize", 8);
            FileSizeInKB = FileSizeInMB * 1024;
            FileSizeInBytes = FileSizeInKB * 1024;

            // The low setting applies below 2000 MB of physical memory or in a 32-bit process, and
            // the high one otherwise. Each is read in MB and multiplied by 1048576, so the default
            // 8 gives 8388608 bytes.
            var pc = new Microsoft.VisualBasic.Devices.ComputerInfo();
            var totalRamInMB = pc.TotalPhysicalMemory / BytesInMega;

            bool isProcess64Bit = Environment.Is64BitProcess;
            if (totalRamInMB < 2000 || !isProcess64Bit)
            {
                BufferSize = Configurations.Configuration.Get<int>("Configuration/NVR/File/LowBufferSizeInMb", 8)*1048576;

            }
            else
            {
                BufferSize = Configurations.Configuration.Get<int>("Configuration/NVR/File/HighBufferSizeInMb", 8)*1048576;
            }

        }

        #endregion

        #region Public

        /// <summary>
        /// Whole gigabytes only: integer division turns 1.5 GiB into 1.
        /// </summary>
        public static long BytesToGiga(long size)
        {
            return size / BytesInGiga;
        }

        public static long GigaToBytes(long size)
        {
            return size * BytesInGiga;
        }

        /// <summary>
        /// Returns full paths of files directly in the folder whose lowercased extension, dot
        /// included, is in the descriptor list. A missing folder gives an empty array, and so does
        /// any exception, which is logged as a warning.
        /// </summary>
        public static string[] GetFilesNames(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    return new string[] { };
                }
                else
                {
                    var directory = new DirectoryInfo(path);
                    return (from f in directory.GetFiles() where extensions.Contains(f.Extension.ToLower()) select f.FullName).
                        ToArray();
                }
            }
            catch (Exception exc)
            {
                JALNOBEX.Common.TenantLocator.ResolveLog("NVR.Recording.Repository.File")?.Write(LogLevel.Warning, $"FilesUtils:GetFilesNames on path {path} error {exc.Message}");
            }
            return new string[] { };
        }

        /// <summary>
        /// Rename the file name.
        /// </summary>
        /// <param name="fileName">Full name of the file.</param>
        /// <param name="newFileName">The new file name.</param>
        /// <exception cref="System.IO.IOException">Failure while renaming the file.</exception>
        public static void RenameFile(this string fileName, string newFileName)
        {

            // A missing source is skipped without error. The target folder is created if needed,
            // and only an IOException is wrapped with the source name.
            if (File.Exists(fileName))
            {
                try
                {
                    var newDir = Path.GetDirectoryName(newFileName);
                    if (!Directory.Exists(newDir))
                    {
                        Directory.CreateDirectory(newDir);
                    }

                    File.Move(fileName, newFileName);
                }
                catch (IOException exc)
                {
                    throw new IOException(string.Format("RenameFile - Failure: {0}", fileName), exc);
                }
            }
        }

        public static string GetFileExtesion(this string fileName)
        {
            return GetFileExtesion(fileName, false);
        }

        #endregion

        #region Protected

        internal static string GetFileExtesion(string fileName, bool removeTempExtension)
        {
            // Every dot is stripped, and every tilde too when asked: "cam.dsv~" gives "dsv~", or
            // "dsv" with removeTempExtension.
            var fileExtension = Path.GetExtension(fileName).Replace(".", string.Empty);

            if (removeTempExtension)
            {
                return fileExtension.Replace("~", string.Empty);
            }
            else
            {
                return fileExtension;
            }
        }

        internal static string GetDirectoryName(this string fileName)
        {
            return Path.GetDirectoryName(fileName);
        }

        internal static string GetFileName(this string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        internal static void DeleteFile(this string path, string fileName)
        {
            // fileName is a search pattern, so a wildcard deletes every matching file directly in
            // path.
            foreach (var f  in Directory.EnumerateFiles(path, fileName))
            {
                File.Delete(f);
            }
        }

        #endregion
    }
}
