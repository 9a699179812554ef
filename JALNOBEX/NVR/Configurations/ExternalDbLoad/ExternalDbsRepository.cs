/*
 * Stores uploaded external NVR database files, one "<guid>.db" per NVR id, in a folder for the
 * current database version under the ExternalDBs special path, next to an XML index of
 * ExternalDbRecord entries. Set and Delete run under one static TaskMutex and copy the index and
 * db file to backup paths first. If a later step throws, they copy the backups back so the index
 * and the files stay in step. Reading the index through GetAllRecords takes the same lock.
 * Failures that reach callers of Set and Delete are wrapped in ErrorException values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Http;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Utilities.Tasks;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    internal class ExternalDbsRepository
    {
        /// <summary>
        /// Name of the XML index file; it also forms the backup name "Backup_ExternalDbs.xml" in
        /// the same folder.
        /// </summary>
        public const string ExternalDbsXmlFileName = "ExternalDbs.xml";

        private static readonly ILogger Log = TenantLocator.ResolveLog("NVR.Configuration");
        /// <summary>
        /// Static, so every repository instance shares this lock for its reads and writes of the
        /// index and db files.
        /// </summary>
        private static readonly TaskMutex AddDeleteLock = new TaskMutex(null, null);
        private readonly string externalDbsXmlFilePath;
        private readonly string outputDirectory;
        private readonly string externalDbsXmlBackupFilePath;

        public ExternalDbsRepository()
        {
            // The database version from the system info selects the subfolder, so db files and
            // index are kept per version; .Result blocks the constructor until the call completes.
            var dbVer = TenantInstance<ConfigurationMgrEngine>.Instance.GetSystemInfo().Result.DBVersion.ToString();
            outputDirectory = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.ExternalDBs, dbVer);
            // CreateDirectory does nothing when the folder already exists, so the later file
            // writes and copies can assume it is there.
            Directory.CreateDirectory(outputDirectory);
            externalDbsXmlFilePath = Path.Combine(outputDirectory, ExternalDbsXmlFileName);
            externalDbsXmlBackupFilePath = Path.Combine(outputDirectory, $"Backup_{ExternalDbsXmlFileName}");
        }

        public async Task<ExternalDbRecords> GetAllRecords()
        {
            ExternalDbRecords all = null;
            // Reading under the lock keeps this from seeing an index that Set or Delete is
            // rewriting.
            await AddDeleteLock.Lock(async () => { all = await this.GetRecordsFromXmlFile(); }, "GetAllRecords");
            return all;
        }

        /// <summary>
        /// Backs up both files, extracts the db, then rewrites the index. A failure while
        /// extracting restores only the db file, and a failure while writing the index restores
        /// both. Backups are deleted only after both steps succeed.
        /// </summary>
        public async Task Set(ExternalDbRecord nvrDbRecord, UploadedStream uploadedStream)
        {
            try
            {
                var nvrId = nvrDbRecord.NvrId;
                await AddDeleteLock.Lock(async () =>
                {

                    // Existence is checked before backing up: on a first upload for an id there is
                    // nothing to restore, so backup and rollback are skipped for that file.
                    var canRollbackXml = File.Exists(externalDbsXmlFilePath);
                    var canRollbackDb = File.Exists(GetDbFileFullPath(nvrId));
                    BackupXml(canRollbackXml);
                    BackupDB(nvrId, canRollbackDb);
                    try
                    {
                        WriteDbFileToDisk(uploadedStream, GetDbFileFullPath(nvrDbRecord.NvrId));
                    }
                    catch (Exception e)
                    {
                        Log.Warn($"ExternalDbsRepository. Set(). Failed to save db file to disk. Exception: {e}");
                        RollbackDB(nvrId, canRollbackDb);
                        throw;
                    }

                    try
                    {
                        var records = await GetRecordsFromXmlFile();
                        // Dropping any earlier record for the same id before adding keeps
                        // re-uploads from duplicating entries; the new record replaces the old
                        // one.
                        DeleteRecordIfExist(nvrDbRecord.NvrId, records);
                        records.Add(nvrDbRecord);
                        await SaveXmlRecordsToDisk(records);
                    }
                    catch (Exception e)
                    {
                        Log.Warn($"ExternalDbsRepository.Set(). Failed to save xml file to disk. Exception: {e}");
                        RollbackDB(nvrId, canRollbackDb);
                        RollbackXml(canRollbackXml);
                        throw;
                    }

                    // Reached only when both writes succeeded; problems deleting the backups are
                    // logged, not thrown.
                    DeleteBackups(nvrId);
                }, "Set");
            }
            catch (Exception e)
            {
                // Any failure in the locked block, including a failed backup, surfaces as
                // FailedToSaveExternalDb with the original exception inside.
                throw ErrorException.FailedToSaveExternalDb(nvrDbRecord.NvrId, e);
            }
        }

        /// <summary>
        /// Each delete has its own try, so a failure on the db backup still lets the XML backup be
        /// removed. File.Delete does not throw for a missing file, so this works after a first
        /// upload that made no backup.
        /// </summary>
        private void DeleteBackups(Guid nvrId)
        {
            var backupFilePath = GetDbBackupFullPath(nvrId);

            try
            {
                File.Delete(backupFilePath);
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to delete external db backup file '{backupFilePath}'. Exception: {e}");
            }

            try
            {
                File.Delete(this.externalDbsXmlBackupFilePath);
            }
            catch (Exception)
            {
                Log.Warn($"Failed to External DBs xml backup file '{this.externalDbsXmlBackupFilePath}'");
            }

        }

        /// <summary>
        /// Saves the index before touching the db file. If saving throws, the index is restored and
        /// the db file is left as it was. An id with no record or file still completes without
        /// error.
        /// </summary>
        public async Task Delete(Guid nvrId)
        {
            await AddDeleteLock.Lock(async () =>
            {
                try
                {
                    var canRollback = File.Exists(externalDbsXmlFilePath);
                    BackupXml(canRollback);
                    var records = await this.GetRecordsFromXmlFile();
                    DeleteRecordIfExist(nvrId, records);
                    try
                    {
                        await this.SaveXmlRecordsToDisk(records);
                    }
                    catch (Exception)
                    {
                        RollbackXml(canRollback);
                        throw;
                    }
                    DeleteDBFile(nvrId);
                }
                catch (Exception e)
                {
                    throw ErrorException.FailedToDeleteExternalDb(nvrId, e);
                }
            }, "Delete");
        }

        /// <summary>
        /// Returns the path only when the db file exists. Otherwise it looks up the index, which
        /// takes the lock, only to word the warning, and then throws FileNotFoundInternalError with
        /// the path.
        /// </summary>
        public async Task<string> TryGetFilePath(Guid nvrId)
        {
            var fullPath = GetDbFileFullPath(nvrId);

            if (!File.Exists(fullPath))
            {
                var exists = await this.Exists(nvrId);
                var existsStr = exists
                    ? "{although there is a record of it}"
                    : "and no record of it exists";
                var error = $"The requested db file not found {existsStr}, can't load it.";
                Log.Warn(error);
                throw ErrorException.FileNotFoundInternalError(fullPath);
            }

            return fullPath;
        }

        public async Task<bool> Exists(Guid nvrId)
        {
            return (await this.GetAllRecords()).Exists(x => x.NvrId == nvrId);
        }

        private void DeleteDBFile(Guid nvrId)
        {
            var attachmentDBPath = this.GetDbFileFullPath(nvrId);
            if (File.Exists(attachmentDBPath))
            {
                File.Delete(attachmentDBPath);
            }
        }

        private static void DeleteRecordIfExist(Guid nvrId, ExternalDbRecords allRecords)
        {
            // Only the first matching record is removed; if the file held several entries for one
            // id, the rest stay.
            var existing = allRecords.FirstOrDefault(rec => rec.NvrId == nvrId);
            if (existing != null)
            {
                allRecords.Remove(existing);
            }
        }

        private async Task SaveXmlRecordsToDisk(ExternalDbRecords records)
        {
            await SerializationHelper.DataContractSerializeToFileAsync(records, externalDbsXmlFilePath);
        }

        /// <summary>
        /// Guid.ToString gives the hyphenated lowercase form, e.g.
        /// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
        /// "&lt;outputDirectory&gt;/3f2504e0-4f89-11d3-9a0c-0305e82c3301.db"; the backup path adds
        /// a "backup_" prefix to the same name.
        /// </summary>
        private string GetDbFileFullPath(Guid nvrId) => Path.Combine(outputDirectory, GetDbFileName(nvrId));

        private string GetDbBackupFullPath(Guid nvrId) =>
            Path.Combine(outputDirectory, $"backup_{GetDbFileName(nvrId)}");

        private static string GetDbFileName(Guid nvrId) => $"{nvrId}.db";

        /// <summary>
        /// Treats the upload as a zip and extracts only the first entry whose file name, ignoring
        /// its folder, matches exactly. A missing entry or unreadable zip becomes
        /// UploadBackupFileFailed, while ErrorException values pass through unchanged.
        /// </summary>
        private static void WriteDbFileToDisk(UploadedStream uploadedStream, string filePath)
        {
            try
            {
                using (var archive = new ZipArchive(uploadedStream.Stream, ZipArchiveMode.Read))
                {
                    var dbFile = archive.Entries.FirstOrDefault(file => file.Name == "NVR.configuration.db.db-backup");

                    if (dbFile == null)
                    {
                        throw new Exception("'NVR.configuration.db.db-backup' is missing in the uploaded zip file");
                    }

                    ExtractDbZipEntry(filePath, dbFile);
                }
            }
            catch (ErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to extract uploaded zip file: '{uploadedStream.FileName}'. {e.Message}");
                throw ErrorException.UploadBackupFileFailed(uploadedStream.FileName, e);
            }
        }

        private static void ExtractDbZipEntry(string filePath, ZipArchiveEntry dbFile)
        {
            try
            {
                // Overwrite is on so a re-upload replaces the earlier db file for the id, which
                // Set has already backed up.
                dbFile.ExtractToFile(filePath, true);
            }
            catch (ErrorException e)
            {
                throw ErrorException.FailedToExtractTheDbFromTheUploadedZip(filePath, e);
            }
        }

        /// <summary>
        /// A missing index yields an empty collection, so the first Set starts a new index file.
        /// </summary>
        private async Task<ExternalDbRecords> GetRecordsFromXmlFile()
        {
            if (File.Exists(this.externalDbsXmlFilePath))
            {
                return await SerializationHelper.DataContractDeserializeFileAsync<ExternalDbRecords>(this.externalDbsXmlFilePath);
            }

            return new ExternalDbRecords();
        }

        private void BackupDB(Guid nvrId, bool canBackup)
        {
            if (!canBackup)
            {
                return;
            }
            var fullPath = this.GetDbFileFullPath(nvrId);
            var backupPath = this.GetDbBackupFullPath(nvrId);

            try
            {
                // Overwrite replaces any backup left from an earlier run; a failed copy is
                // rethrown, aborting Set before any file is changed.
                File.Copy(fullPath, backupPath, true);
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to backup '{fullPath}' to '{backupPath}'. Exception: {e}");
                throw;
            }
        }

        private void BackupXml(bool canBackup)
        {
            if (!canBackup)
            {
                return;
            }
            try
            {
                File.Copy(externalDbsXmlFilePath, externalDbsXmlBackupFilePath, true);
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to backup '{externalDbsXmlFilePath}' to '{externalDbsXmlBackupFilePath}'. Exception: {e}");
                throw;
            }
        }

        /// <summary>
        /// Failures are only logged so that the exception that caused the rollback is the one the
        /// caller sees.
        /// </summary>
        private void RollbackXml(bool canRollback)
        {
            if (!canRollback)
            {
                return;
            }
            try
            {
                File.Copy(externalDbsXmlBackupFilePath, externalDbsXmlFilePath, true);
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to rollback ExternalDb xml file '{externalDbsXmlFilePath}' to '{externalDbsXmlBackupFilePath}'. Exception: {e}");
            }
        }

        /// <summary>
        /// Like RollbackXml, a failed restore is logged and swallowed so the original error keeps
        /// propagating.
        /// </summary>
        private  void RollbackDB(Guid nvrId, bool canRollback)
        {
            if (!canRollback)
            {
                return;
            }
            var fullPath = this.GetDbFileFullPath(nvrId);
            var backupPath = this.GetDbBackupFullPath(nvrId);

            try
            {
                File.Copy(backupPath, fullPath, true);
            }
            catch (Exception e)
            {
                Log.Warn($"Failed to rollback db file '{backupPath}' to '{fullPath}'. Exception: {e}");
            }

        }

    }
}
