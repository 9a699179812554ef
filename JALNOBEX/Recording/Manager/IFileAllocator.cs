/*
 * Declares how writable files are handed out per time sequence value and later returned, marked as
 * closed or faulted.
 */
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Files;

namespace JALNOBEX.Recording.Manager
{
    public enum FileUpdateState
    {
        IsClose,
        IsFault,
    }


    public interface IFileAllocator
    {
        IWritableFile AllocateNextFile(ulong timeSequenceValue);
        void PushBackFile(FileDescriptor file, FileUpdateState updateGuide);
    }
}
