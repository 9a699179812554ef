/*
 * Storage status for recording; Ok is 0, the default value.
 */
namespace JALNOBEX.Common.Types
{
    public enum RecordingStorageStatus
    {
        Ok,
        MissingVolume,
        MissingStorageData,
        Initializing
    }
}
