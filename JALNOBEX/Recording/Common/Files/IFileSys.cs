/*
 * Low-level storage contract: open with base offset and by-reference size, asynchronous raw-memory
 * reads, buffered writes, size query.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Common.Files
{
    public interface IFileSys
    {
        bool Open(string fileName, ref int Size, long fileBaseOffset, bool forWrite, bool useNoBuffering = false);

        void Close();

        Task<int> ReadAsync(IntPtr buffer, int size, long offset);

        Task WriteAsync(FileBuffer fileBuffer);

        long GetFileSize();
    }

}
