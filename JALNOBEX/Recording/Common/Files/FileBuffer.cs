using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// Append the file buffer
    /// this is the memory mapped object that the file io is using
    /// </summary>
    public class FileBuffer
    {
        private readonly ILogger log;
        private BufferPool bufferPool;

        public IntPtrPoolBuffer IntPtrBuffer { get; private set; }
        public IntPtr buffer => IntPtrBuffer.buffer;
        public int bufferSize { get; private set; }
        private int currentBufferOffset { get; set; } // next uncommitted append offset
        public long fileStartOffset { get; set; } // files main buffer virtual offset

        /// <summary>
        /// The range is half-open: with fileStartOffset 4096 and bufferSize 1024, offsets 4096 to
        /// 5119 are inside. A negative start marks a buffer that maps no file region.
        /// </summary>
        public bool ContainsOffset(long bufferFileOffset)
        {
            if (fileStartOffset < 0) {
                return false;
            }
            return fileStartOffset <= bufferFileOffset && bufferFileOffset < fileStartOffset + bufferSize;
        }

        public void AddReference()
        {
            IntPtrBuffer?.AddReference();
        }

        public void Release()
        {
            IntPtrBuffer?.Release();
        }

        /// <summary>
        /// inits a new file buffer
        /// </summary>
        /// <param name="fileStartOffset">virtual offset of starting position in the file</param>
        /// <param name="bufferSize">size in bytes of the map file</param>
        public FileBuffer(long fileStartOffset, int bufferSize)
        {
            log = TenantLocator.ResolveLog("NVR.MediaFile");
            this.fileStartOffset = fileStartOffset;
            currentBufferOffset = 0;
            this.bufferSize = bufferSize;
            bufferPool = BufferPool.Resolve();
            IntPtrBuffer = bufferPool.Allocate();
            // A zero size or an empty allocation makes the object unusable, so construction fails
            // instead of leaving a null buffer.
            if (bufferSize == 0 || IntPtrBuffer == null || buffer == IntPtr.Zero) {
                GC.SuppressFinalize(this);
                throw new Exception("No file buffers Found");
            }
        }

        /// <summary>
        /// Gives the offset the write position would reach after appending size bytes. It does not
        /// count the index kept at the end of the buffer.
        /// </summary>
        public long CheckNextSize(int size)
        {
            return currentBufferOffset + size;
        }

        /// <summary>
        /// Append a Frame to memory stream as bytes
        /// </summary>
        /// <param name="frame">Frame to append to buffer</param>
        /// <returns>last file pos</returns>
        public long AppendFrame(IFrame frame)
        {
            // The limit is the whole buffer, including the tail that FileIndex fills with entries
            // and the header, so the caller has to keep room for those.
            if (currentBufferOffset + frame.Size > bufferSize) {
                throw new Exception("AppendBuffer exceeds file size");
            }
            // Returns the frame's virtual file offset. With fileStartOffset 4096 and 100 bytes
            // already appended, the frame lands at 4196.
            var retVal = fileStartOffset + currentBufferOffset;

            frame.WriteToBuffer(buffer + currentBufferOffset, frame.Size);
            currentBufferOffset += frame.Size;
            return retVal;
        }

        /// <summary>
        /// Read from buffer
        /// if file is not in buffer return null
        /// </summary>
        /// <param name="size"></param>
        /// <param name="bufferFileOffset"></param>
        /// <returns></returns>
        public byte[] ReadBuffer(int size, long bufferFileOffset)
        {
            if (!ContainsOffset(bufferFileOffset)) {
                return null;
            }

            // Fits in int because ContainsOffset keeps the distance below bufferSize.
            int memoryOffset = (int) (bufferFileOffset - fileStartOffset);
            if ((memoryOffset + size) > bufferSize) {
                throw new Exception("ReadBuffer exceeds file size");
            }
            byte[] data = new byte[size];
            Marshal.Copy(buffer + memoryOffset, data, 0, size);
            return data;
        }
    }
}
