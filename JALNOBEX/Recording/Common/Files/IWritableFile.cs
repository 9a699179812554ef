using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.TimeSegments;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// Write side of a recording file. TryAppendFrame reports its outcome as a WriteRes value.
    /// Clone returns a readable view of the same file.
    /// </summary>
    public interface IWritableFile : IFile
    {
        long GetCurrentCapacity();

        FileDescriptor Descriptor { get; }

        /// <summary>
        /// FileStatusType is a flags enum, so several states may be set at once.
        /// </summary>
        FileStatusType FileStatus { get; set; }

        bool FileWasOpened { get; }

        Guid FileGuid { get; }

        long FrameCount { get; }

        IEnumerable<TimeSegment> TimeSegments { get; }

        bool OpenForWriting(IPerfCounter pcFileUsage, IPerfCounter pcFramesInFile);

        WriteRes TryAppendFrame(Frame frame, bool newTimeSegment);

        /// <summary>
        /// Wait till Timeout for this File lock, flush contents.
        /// </summary>
        /// <param name="timeOut">time to wait for file lock</param>
        /// <returns></returns>
        Task FlushFileOnTimeOut(TimeSpan timeOut);

        /// <summary>
        /// Flush contents of this File.
        /// </summary>
        /// <returns></returns>
        Task<bool> FlushFile();

        bool FinalizeFile();

        void SetFlag(FileFlags flag);

        IReadableFile Clone();
    }
}
