/*
 * Takes NVR backups and restores them. RunNow reads the system info and a copy of the database,
 * builds a BackupData with optional directory-copy operations, and passes it to the inherited
 * Backup. SaveUploadedBackupAndRestore extracts an uploaded zip and checks that its database opens
 * and is not newer than the running one. It can carry over local recording volumes, then stages
 * the extracted tree in the DatabaseRecovery special folder and requests an automatic restart.
 * RestoreIfNeeded uses that staged folder: it swaps in the backed-up database file, queues copy
 * and restore operations for the gateway XML, sync and events folders, and runs the inherited
 * Restore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Application;
using JALNOBEX.Common;
using JALNOBEX.Common.BackupRestore;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Http;
using JALNOBEX.Common.Types;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using SystemInfo = JALNOBEX.Application.SystemInfo;
using OperationType = JALNOBEX.Common.BackupRestore.OperationType;

namespace JALNOBEX.NVR.Configurations.BackupRestore
{
    /// <summary>
    /// Specializes the generic BackupManager for the NVR, using its DefaultLocation,
    /// UploadDirectory, Logger, Backup and Restore members.
    /// </summary>
    public class NvrBackupManager : BackupManager<NvrBackupManager>
    {
        /// <summary>
        /// Returns the folder the backup was written to, named "nvr.&lt;SystemUniqueId&gt;" under
        /// DefaultLocation. For example, DefaultLocation "D:\Backups" and id "A1" give
        /// "D:\Backups\nvr.A1".
        /// </summary>
        public async Task<String> RunNow(BackupType backupType)
        {
            String backupDirectoryPath = this.DefaultLocation;

            this.Logger.Info($"Backing up NVR to '{backupDirectoryPath}'...");
            
            // Both values start as null, so a failure in either awaited call leaves a null that
            // the check below detects.
            SystemInfo systemInfo = null;
            String databaseCopyFile = null;

            // Get the NVR system info and database copy.
            try
            {
                systemInfo = await new DBSystemInfo().GetSystemInfo();
                databaseCopyFile = await DatabaseFile.Instance.CreateCopy();
            }
            catch (ErrorException e)
            {
                // Failures are only logged here; the null check after the try turns any failure
                // into one generic exception.
                this.Logger.Warn($"Backing up NVR to '{backupDirectoryPath}'. Failed to create the database copy. {e.Message}");
                this.Logger.Verbose($"Backing up NVR to '{backupDirectoryPath}'. Failed to create the database copy. {Environment.NewLine}{e}");
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Backing up NVR to '{backupDirectoryPath}'. Failed to create the database copy. {e.Message}");
                this.Logger.Verbose($"Backing up NVR to '{backupDirectoryPath}'. Failed to create the database copy. {Environment.NewLine}{e}");
            }

            // This also catches the case where the system info was read but the database copy
            // threw, because databaseCopyFile is still null.
            if(systemInfo == null || String.IsNullOrEmpty(databaseCopyFile))
            {
                throw new Exception("Failed to create a backup for the NVR.");
            }

            // BackupData carries both the live database path and the path of the copy just made,
            // along with the system record used as backup info.
            BackupData backupData = new BackupData()
            {
                DatabaseFilePath = DatabaseFile.Instance.FilePath,
                DatabaseCopyFilePath = databaseCopyFile,
                DestinationDirectory = Path.Combine(backupDirectoryPath, $"nvr.{systemInfo.SystemUniqueId}"),
                SystemUniqueId = systemInfo.SystemUniqueId,
                
                BackupInfo = new BackupInfo<SystemInfo>()
                {
                    ServerType = ServerType.NVR,
                    Record = systemInfo
                },
                
                BackupType = backupType
            };

            List<FileSystemOperation> fileSystemOperations = new List<FileSystemOperation>();
            
            // Reused for each directory, so its value only matters right after each assignment.
            String sourceDirectory = String.Empty;

            // Only these two backup types add directory operations. Any other BackupType leaves
            // the list empty, and Operations becomes an empty array.
            switch(backupType)
            {
                case BackupType.BackupAndUpgradeOnRestore:
                case BackupType.FullBackup:
                {
                    // Add the synchronization directory.
                    sourceDirectory = Path.GetDirectoryName(new SyncManager.TechnicalTable.TechnicalTableReader().FilePath);
                    // The destination keeps the source folder's own last name segment.
                    // RestoreIfNeeded relies on this when it rebuilds the source path from the
                    // live folder's name.
                    fileSystemOperations.Add(
                        new FileSystemOperation()
                        {
                            Operation = OperationType.CopyDirectoryContent,
                            Source = sourceDirectory,
                            Destination = Path.Combine(backupData.DestinationDirectory, Path.GetFileName(sourceDirectory))
                        });
                
                    // Add the events directory.
                    sourceDirectory = Path.GetDirectoryName(new EventTopicsMapFile().FilePath);
                    fileSystemOperations.Add(
                        new FileSystemOperation()
                        {
                            Operation = OperationType.CopyDirectoryContent,
                            Source = sourceDirectory,
                            Destination = Path.Combine(backupData.DestinationDirectory, Path.GetFileName(sourceDirectory))
                        });
                    break;
                }
                    
            }

            // Converted to an array only after every operation for the chosen type has been added.
            backupData.Operations = fileSystemOperations.ToArray();

            // Create the backup.
            await this.Backup(backupData);
            
            this.Logger.Info($"Backing up NVR to '{backupDirectoryPath}'. Done.");

            // The caller receives the per-system folder, not DefaultLocation itself.
            return backupData.DestinationDirectory;
        }

        /// <summary>
        /// Each step runs in order: ensure the upload folder exists, clear any old extraction,
        /// extract, delete the temp upload, validate the database, optionally copy volumes, stage
        /// for recovery, then restart. Any validation or staging failure throws before the restart
        /// is requested.
        /// </summary>
        public async Task SaveUploadedBackupAndRestore(UploadedFile uploadedFile, Boolean keepLocalRecordingVolumes = false)
        {
            this.Logger.Info($"Saving uploaded backup and restoring...");

            // Make sure the upload directory exists.
            try
            {
                if(!Directory.Exists(this.UploadDirectory))
                {
                    Directory.CreateDirectory(this.UploadDirectory);
                    await Task.Delay(50);
                }
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Failed to create the uploaded directory: '{this.UploadDirectory}'. {e.Message}");
                this.Logger.Verbose($"Failed to create the uploaded directory: '{this.UploadDirectory}'. {Environment.NewLine}{e}");
                
                // A missing upload folder cannot be worked around, so this failure is rethrown as
                // an ErrorException, unlike the cleanup failures below.
                throw ErrorException.CreateDirectoryError(this.UploadDirectory, e);
            }
            
            // The extraction folder is named after the uploaded file without its extension, so
            // "site.zip" extracts to UploadDirectory\site.
            String extractDirectory = Path.Combine(this.UploadDirectory, Path.GetFileNameWithoutExtension(uploadedFile.OriginalFileName));

            // Make sure the uploaded backup directory does not exist.
            try
            {
                // Leftovers from an earlier upload with the same name are removed. If deletion
                // fails it is only logged, and extraction then throws if it meets a file that
                // already exists.
                if(Directory.Exists(extractDirectory))
                {
                    Directory.Delete(extractDirectory, true);
                    await Task.Delay(50);
                }
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Failed to delete old extracted directory. {e.Message}");
                this.Logger.Verbose($"Failed to delete old extracted directory. {Environment.NewLine}{e}");
            }

            // Extract the backup file.
            try
            {
                // FileMode.Open throws if the saved upload is missing, and the catch below turns
                // that into UploadBackupFileFailed.
                using (FileStream zipToOpen = new FileStream(uploadedFile.SavedFilePath, FileMode.Open))
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
                {
                    archive.ExtractToDirectory(extractDirectory);
                }
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Failed to extract uploaded file: '{uploadedFile.OriginalFileName}'. {e.Message}");
                this.Logger.Verbose($"Failed to extract uploaded file: '{uploadedFile.OriginalFileName}'. {Environment.NewLine}{e}");
                
                throw ErrorException.UploadBackupFileFailed(uploadedFile.OriginalFileName, e);
            }
            
            // Delete the uploaded temp file.
            try
            {
                // The temp upload is deleted only after a successful extraction. A failed delete
                // is only logged.
                File.Delete(uploadedFile.SavedFilePath);
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Failed to delete temp uploaded file: '{uploadedFile.SavedFilePath}'. {e.Message}");
                this.Logger.Verbose($"Failed to delete temp uploaded file: '{uploadedFile.SavedFilePath}'. {Environment.NewLine}{e}");
            }
            
            // Find the database backup file.
            String uploadedDatabaseDirectory = Path.Combine(extractDirectory, "Database");
            // Takes the first "*.db-backup" file in the Database subfolder. GetFiles throws if
            // that subfolder is absent, and no match yields null.
            String databaseFile = Directory.GetFiles(uploadedDatabaseDirectory, "*.db-backup").FirstOrDefault();
            
            // File.Exists returns false for null, so a missing backup file ends up here.
            if(!File.Exists(databaseFile))
            {
                throw ErrorException.UploadBackupFileFailed(databaseFile, new Exception("Uploaded database file could not be found."));
            }

            // The running system's info supplies the version the upload is compared against.
            JALNOBEX.Application.SystemInfo systemInfo = await NvrDatabaseManager.Instance.GetSystemInfo();

            // Make sure we can open the database file and read the system info from it.
            JALNOBEX.Application.SystemInfo uploadedSystemInfo = await NvrDatabaseManager.Instance.GetSystemInfo(databaseFile);
            
            // A null result means the uploaded file could not be read as an NVR database.
            if(uploadedSystemInfo == null)
            {
                throw ErrorException.DatabaseRecoveryFailed(databaseFile, new Exception("Uploaded database file could not be opened."));
            }

            // Make sure the uploaded database version is lower or equal to this systems database version.
            if(uploadedSystemInfo.DBVersion > systemInfo.DBVersion)
            {
                // Newer uploads are rejected: an uploaded version of 5.2 against a running 5.1
                // throws, while 5.1 or older is accepted.
                throw ErrorException.DatabaseRecoveryNvrUpgradeNeeded(uploadedSystemInfo.DBVersion.ToString(), systemInfo.DBVersion.ToString());
            }
            
            // Move local recording volumes from the current database to the restored one.
            if(keepLocalRecordingVolumes)
            {
                // This writes into the uploaded database file before it is staged, so the restored
                // database gets the current volumes.
                await this.CopyLocalVolumes(databaseFile);
            }
            
            
            // Move the uploaded backup to the restore location.
            try
            {
                // Directory.Move only works within one volume, so it is used only when both paths
                // share a root. Otherwise the tree is copied and the extracted copy is then
                // deleted.
                if(Path.GetPathRoot(extractDirectory) == Path.GetPathRoot(MapPath.Instance.Get(MapPath.SpecialFolder.DatabaseRecovery)))
                {
                    Directory.Move(extractDirectory, MapPath.Instance.Get(MapPath.SpecialFolder.DatabaseRecovery));
                }
                else
                {
                    await FileOperations.CopyDirectory(extractDirectory, MapPath.Instance.Get(MapPath.SpecialFolder.DatabaseRecovery));
                    Directory.Delete(extractDirectory, true);
                }
            }
            catch (Exception e)
            {
                this.Logger.Warn($"Failed to move the extracted directory to the restore location. {e.Message}");
                this.Logger.Verbose($"Failed to move the extracted directory to the restore location. {Environment.NewLine}{e}");
                
                // A staging failure leaves no restore pending and is reported against the database
                // file.
                throw ErrorException.DatabaseRecoveryFailed(databaseFile, e);
            }
            
            this.Logger.Info($"Saving uploaded backup and restoring. Done.");
            
            // Restart the NVR.
            ShutdownToken shutdownToken = TenantLocator.Resolve<ShutdownToken>();

            // The restart happens only if a ShutdownToken resolves. Without one, the staged folder
            // waits for a later RestoreIfNeeded call.
            if(shutdownToken != null)
            {
                this.Logger.Info($"Restarting the NVR.");
                shutdownToken.Shutdown(ShutdownToken.ShutdownType.AutoRestart);
            }
        }

        /// <summary>
        /// Reads the recording volume records from the current database and writes them into the
        /// database file at filePath.
        /// </summary>
        private async Task CopyLocalVolumes(String filePath)
        {
            RecordingVolumeInfo[] recordingVolumes = await TenantInstance<NvrDatabaseManager>.Instance.GetRecodingVolumes();
            await TenantInstance<NvrDatabaseManager>.Instance.SetRecodingVolumes(filePath, recordingVolumes);
        }
        
        /// <summary>
        /// Does nothing unless the DatabaseRecovery folder exists, which is the folder
        /// SaveUploadedBackupAndRestore stages into.
        /// </summary>
        public async Task RestoreIfNeeded()
        {
            ErrorException errorException = null;

            String restoreDirectory = MapPath.Instance.Get(MapPath.SpecialFolder.DatabaseRecovery);
            
            // If the restore directory does not exist there is nothing to restore.
            if(!Directory.Exists(restoreDirectory))
            {
                return;
            }
            
            this.Logger.Info($"Restoring NVR...");

            // Move the database file to a known location.
            String nvrDatabaseDirectory = MapPath.Instance.Get(MapPath.SpecialFolder.DatabaseRecovery, "Database");
            // Uses the same "*.db-backup" lookup as the upload path, so the first match wins.
            String databaseBackupFile = Directory.GetFiles(nvrDatabaseDirectory, "*.db-backup").FirstOrDefault();

            if(!File.Exists(databaseBackupFile))
            {
                // Only logs and returns, leaving the staged folder where it is.
                this.Logger.Error($"Restoring NVR from '{restoreDirectory}' failed. Could not find backup database file.");
                return;
            }

            if(DatabaseFile.Instance.Exists())
            {
                // The current version goes into the name the old database is renamed to.
                System.Version databaseVersion = await NvrDatabaseManager.Instance.GetDBVersion();

                // Rename the existing database file to a backup file.
                String tempName = DatabaseFile.GetBackupDatabaseName(DatabaseFile.Instance.FilePath, databaseVersion);
                
                try
                {
                    DatabaseFile.Rename(DatabaseFile.Instance.FilePath, tempName);
                    await Task.Delay(50);
                }
                catch (Exception e)
                {
                    // A rename failure is kept and thrown at the end, not thrown at once. Because
                    // the old file is still in place, File.Move below throws when its destination
                    // exists.
                    errorException = ErrorException.DatabaseRecoveryRenameFailed(DatabaseFile.Instance.FilePath, tempName, e);
                    this.Logger.Error($"Restoring NVR from '{restoreDirectory}' failed. Failed to rename the database file. {e.Message}");
                    this.Logger.Verbose($"Restoring NVR from '{restoreDirectory}' failed. Failed to rename the database file. {Environment.NewLine}{e}");
                }
            }

            try
            {
                this.Logger.Debug($"Moving database file from '{databaseBackupFile}' to '{DatabaseFile.Instance.FilePath}'.");
                // This move consumes the staged database file, so it is no longer in the recovery
                // folder afterward.
                File.Move(databaseBackupFile, DatabaseFile.Instance.FilePath);
                await Task.Delay(50);
            }
            catch (Exception e)
            {
                throw ErrorException.DatabaseRecoveryRenameFailed(databaseBackupFile, DatabaseFile.Instance.FilePath, e);
            }
            
            List<FileSystemOperation> fileSystemOperations = new List<FileSystemOperation>();
            
            String destinationDirectory = String.Empty;
            String sourceDirectory = String.Empty;
            
            // Every XML file in the staged Database folder is copied into the Gateways folder
            // under its own name.
            string[] xmlFiles = Directory.GetFiles(nvrDatabaseDirectory, "*.xml");
            foreach(String xmlFile in xmlFiles)
            {
                String fileName = Path.GetFileName(xmlFile);

                // The backup info file describes the backup itself and is not restored as a
                // gateway file.
                if(fileName == "database-backup.info.xml")
                {
                    continue;
                }

                // Despite its name, this holds a full file path under the Gateways folder.
                destinationDirectory = Path.Combine(MapPath.Instance.Get(MapPath.SpecialFolder.Gateways), fileName);
                fileSystemOperations.Add(
                    new FileSystemOperation()
                    {
                        Operation = OperationType.CopyFile,
                        Source = xmlFile,
                        Destination = destinationDirectory
                    });
            }
            
            // Add the synchronization directory.
            destinationDirectory = Path.GetDirectoryName(new SyncManager.TechnicalTable.TechnicalTableReader().FilePath);
            // The source name is built as in RunNow: the staged subfolder named after the live
            // folder's last segment.
            sourceDirectory = Path.Combine(restoreDirectory, Path.GetFileName(destinationDirectory));
            fileSystemOperations.Add(
                new FileSystemOperation()
                {
                    Operation = OperationType.RestoreDirectoryContent,
                    Source = sourceDirectory,
                    Destination = destinationDirectory
                });
                
            // Add the events directory.
            destinationDirectory = Path.GetDirectoryName(new EventTopicsMapFile().FilePath);
            sourceDirectory = Path.Combine(restoreDirectory, Path.GetFileName(destinationDirectory));
            fileSystemOperations.Add(
                new FileSystemOperation()
                {
                    Operation = OperationType.RestoreDirectoryContent,
                    Source = sourceDirectory,
                    Destination = destinationDirectory
                });

            // The inherited Restore carries out the queued operations.
            await this.Restore(fileSystemOperations.ToArray());
            
            // If there was an error while restoring the database throw it.
            if(errorException != null)
            {
                // A recorded rename error is thrown only after the file operations have run, so
                // the directories are still restored.
                throw errorException;
            }
            
            this.Logger.Info($"Restoring NVR. Done.");
        }
    }
}
