/*
 * Describes one backup: system id, database file and copy paths, destination directory, result,
 * backup type, and the file system operations, each pairing a source, destination and operation
 * type.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.BackupRestore
{
    public class BackupData
    {
        public System.Guid SystemUniqueId { get; set; }
        public string DatabaseFilePath { get; set; }
        public string DatabaseCopyFilePath { get; set; }
        public string DestinationDirectory { get; set; }
        /// <summary>
        /// Typed as the abstract base, so a BackupInfo&lt;T&gt; with any record type fits here.
        /// </summary>
        public BackupInfo BackupInfo { get; set; }
        public FileSystemOperation[] Operations { get; set; }
        public BackupType BackupType { get; set; }
    }

    public class FileSystemOperation
    {        
        public string Source { get; set; }
        public string Destination { get; set; }
        public OperationType Operation { get; set; }
    }
}
