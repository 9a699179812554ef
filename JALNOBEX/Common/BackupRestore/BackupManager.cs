/*
 * Backup makes the Database subfolder under the destination, copies the database copy file into
 * it, saves the backup info beside it, and only then runs the job's operations; Restore runs the
 * operations alone. Both share Run, which carries out operations in array order. An exception from
 * a copy, a delete or an unsupported operation stops the run, and earlier operations stay done.
 * DefaultLocation and UploadDirectory are looked up from the tenant's MapPath on every read.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Serialization;

namespace JALNOBEX.Common.BackupRestore
{
    /// <summary>
    /// Base of a server's backup and restore. Backup writes a backup folder: the database copy
    /// and its info file under Database, then the job's file operations; Restore runs the file
    /// operations of a restore. Backups go to the Backups folder of the tenant's root, uploads to
    /// its Uploads folder.
    /// </summary>
    public abstract class BackupManager<T> : TenantInstance<T> where T : class
    {
        public const string DatabaseFolderName = "Database";
        public const string BackupInfoFileName = "database-backup.info.xml";

        protected BackupManager()
            : base("Common.BackupRestore")
        {
        }

        public string DefaultLocation
        {
            get { return TenantInstance<MapPath>.Instance.Get("Backups"); }
        }

        public string UploadDirectory
        {
            get { return TenantInstance<MapPath>.Instance.Get("Uploads"); }
        }

        protected async Task Backup(BackupData backupData)
        {
            var databaseDirectory = Path.Combine(backupData.DestinationDirectory, DatabaseFolderName);
            // Creates missing parent folders, and does nothing when the folder already exists.
            Directory.CreateDirectory(databaseDirectory);

            if (!string.IsNullOrEmpty(backupData.DatabaseCopyFilePath))
            {
                // The name comes from DatabaseFilePath and the content from DatabaseCopyFilePath:
                // "main.sqlite" gives "main.db-backup". No copy is made when the copy path is null
                // or empty.
                var backupFile = Path.Combine(databaseDirectory, Path.GetFileNameWithoutExtension(backupData.DatabaseFilePath) + ".db-backup");
                Logger.Debug("Copying database copy '{0}' to '{1}'.", backupData.DatabaseCopyFilePath, backupFile);
                await FileOperations.CopyFile(backupData.DatabaseCopyFilePath, backupFile);
            }

            // The info file is written even when no database copy was made.
            if (backupData.BackupInfo != null)
                await SerializationHelper.SaveObject(backupData.BackupInfo, Path.Combine(databaseDirectory, BackupInfoFileName));

            await Run(backupData.Operations);
        }

        protected Task Restore(FileSystemOperation[] operations)
        {
            return Run(operations);
        }

        private async Task Run(FileSystemOperation[] operations)
        {
            // A null array does nothing, so a backup or restore without operations still
            // completes.
            if (operations == null)
                return;

            foreach (var operation in operations)
            {
                Logger.Debug("{0} '{1}' to '{2}'.", operation.Operation, operation.Source, operation.Destination);
                switch (operation.Operation)
                {
                    case OperationType.CopyFile:
                        await FileOperations.CopyFile(operation.Source, operation.Destination);
                        break;

                    case OperationType.CopyDirectoryContent:
                        // A missing source directory is skipped without error. CopyFile operations
                        // have no such check.
                        if (Directory.Exists(operation.Source))
                            await FileOperations.CopyDirectory(operation.Source, operation.Destination);
                        break;

                    case OperationType.RestoreDirectoryContent:
                        // The restored content replaces what is there.
                        if (Directory.Exists(operation.Source))
                        {
                            // The recursive delete removes everything under the destination before
                            // the copy.
                            if (Directory.Exists(operation.Destination))
                                Directory.Delete(operation.Destination, true);
                            await FileOperations.CopyDirectory(operation.Source, operation.Destination);
                        }
                        break;

                    default:
                        // Thrown in the middle of the run, after the operations before it have
                        // been carried out.
                        throw new NotSupportedException($"File system operation {operation.Operation} is not supported.");
                }
            }
        }
    }
}
