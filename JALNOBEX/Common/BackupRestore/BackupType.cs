namespace JALNOBEX.Common.BackupRestore
{
    /// <summary>
    /// Kind of backup job.
    /// </summary>
    public enum BackupType
    {
        FullBackup,
        BackupAndUpgradeOnRestore
    }

    /// <summary>
    /// What one FileSystemOperation of a backup job does with its source and destination.
    /// </summary>
    public enum OperationType
    {
        CopyFile,
        CopyDirectoryContent,
        RestoreDirectoryContent
    }
}
