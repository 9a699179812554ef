/*
 * Reads one recorded media file whose header and frame entries sit in its last BufferSize bytes,
 * and exposes the header, single frames and contiguous time segments. OpenForReading must run
 * first. It opens the file through the NTFSFile strategy, checks the size, reads that trailing
 * block into fileIndex and sets up fileBuffer for frame reads. GetFileHeader, GetFrameEntry,
 * ReadFrame and ReadTimeSegments then all read from fileIndex and fileBuffer. isOpen is flipped
 * with Interlocked so each open and close body runs once, and fileLocker guards creating and
 * releasing the buffers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Files
{
    public class ScutteredReadableMediaFile : IReadableFile
    {
        private FileIndex fileIndex = null;
        private FileBuffer fileBuffer = null;
        private IFileSys fileSysStrategy = null;
        /// <summary>
        /// 0 means closed and 1 means open. It is changed only through Interlocked, so a repeated
        /// OpenForReading or Close returns early without redoing work.
        /// </summary>
        private int isOpen = 0;
        private object fileLocker = new object();

        private ILogger log = new NullLog();

        public bool IsOpen => isOpen == 1;

        public bool IsCloneFile => false;

        public string MediaFileName { get; private set; }

        public string MediaShortFileName { get; private set; }

        public DateTime StartTime { get; private set; } = DateTime.MinValue;

        public DateTime EndTime { get; private set; } = DateTime.MinValue;

        public ulong TimeLineSequence { get; set; }

        /// <summary>
        /// Size in bytes. OpenForReading replaces it with the size the file system reports when the
        /// two differ.
        /// </summary>
        int FileSize { get; set; }

        public ScutteredReadableMediaFile(FileDescriptor fileDescriptor)
        {
            log = TenantLocator.ResolveLog("NVR.MediaFile");
            fileSysStrategy = new NTFSFile() { log = log };
            // A non-positive descriptor size falls back to FilesUtils.FileSizeInKB. In both
            // branches kilobytes are turned into bytes.
            if (fileDescriptor.FileSizeInKB <= 0)
            {
                FileSize = FilesUtils.FileSizeInKB * 1024;
            }
            else
            {
                FileSize = fileDescriptor.FileSizeInKB * 1024;
            }

            MediaFileName = fileDescriptor.MediaFileName;
            StartTime = fileDescriptor.StartTime;
            EndTime = fileDescriptor.EndTime;
            TimeLineSequence = fileDescriptor.TimeLineSequence;
        }

        async public Task<bool> OpenForReading()
        {
            if (Interlocked.CompareExchange(ref isOpen, 1, 0) == 1)
            {
                //// already open
                log.Write(LogLevel.WARNING, $"ScutteredReadableMediaFile: open BaseMediaFile {MediaFileName} file already open");
                return true;
            }

            log.Write(LogLevel.DEBUG, "ReadableMediaFile: Open readableFile for read {0}", MediaFileName);

            // The size must be at least one buffer and a whole multiple of BufferSize, because the
            // last buffer is read as the index block. The open flag is rolled back before
            // throwing, so a later call can try again.
            if ((FileSize < FilesUtils.BufferSize) || ((FileSize % FilesUtils.BufferSize) != 0))
            {
                Interlocked.Exchange(ref isOpen, 0);
                throw new Exception($"ScutteredReadableMediaFile OpenForReading: FileSize={FileSize} - NOT Multiple of {FilesUtils.BufferSize}; {MediaFileName}");
            }

            int calcOutFileSize = 0;
            if (!fileSysStrategy.Open(MediaFileName, ref calcOutFileSize, 0, false))
            {
                log.Write(LogLevel.ERROR, "ScutteredReadableMediaFile: Open readableFile failed {0}", MediaFileName);
                Interlocked.Exchange(ref isOpen, 0);
                return false;
            }

            // The on-disk size replaces the descriptor size, and the index offset below is
            // computed from it.
            if (calcOutFileSize != FileSize)
            {
                FileSize = calcOutFileSize;
                log.Write(LogLevel.WARNING, "ScutteredReadableMediaFile: Open readableFile {0} size is not normal size {1}", MediaFileName, FileSize);
            }

            int offsetToLastKB = FileSize - FilesUtils.BufferSize;
            lock (fileLocker)
            {
                ////open for file header
                fileIndex = new FileIndex(offsetToLastKB, false);
                // A file exactly one buffer long has no separate frame area, so the read buffer
                // shares the index buffer and takes an extra reference. Close releases both
                // references.
                if (FileSize != FilesUtils.BufferSize)
                {
                    fileBuffer = new FileBuffer(-1, FilesUtils.BufferSize);
                }
                else
                {
                    fileBuffer = fileIndex.fileBuffer;
                    fileBuffer.AddReference();
                }
            }

            // Reads the index block backwards in 16 KB chunks. Chunk 1 is the last 16 KB of the
            // block, chunk 2 is the 16 KB before it, and so on.
            int readSize = 1024 * 16;
            int chunck = 0;
            // Reading stops once header plus frame entries fit in the bytes read. For example, 40
            // KB of header and entries needs 3 chunks (48 KB).
            do
            {
                chunck++;
                await fileSysStrategy.ReadAsync(fileIndex.buffer + (fileBuffer.bufferSize - (readSize * chunck)), readSize, fileIndex.fileStartOffset + (fileBuffer.bufferSize - (readSize * chunck)));
                // The header is decoded after the first chunk, so it must lie in the last 16 KB.
                // Its times replace the descriptor's times.
                if (chunck == 1)
                {
                    FileHeader fileHeader = fileIndex.GetFileHeader();
                    StartTime = fileHeader.startTime;
                    EndTime = fileHeader.endTime;
                }
            } while ((fileIndex.SizeOfFileFrames + fileIndex.SizeOfFileHeader) > (readSize * chunck));

            return true;
        }

        public CloseRes Close()
        {
            // Only the call that moves isOpen from 1 to 0 releases resources. A repeated Close
            // still returns Success.
            if (Interlocked.CompareExchange(ref isOpen, 0, 1) == 0)
            {
                //// already closed
                log.Write(LogLevel.WARNING, $"ScutteredReadableMediaFile: close BaseMediaFile {MediaFileName} file already closed");
                return CloseRes.Success;
            }

            log.Write(LogLevel.DEBUG, "ScutteredReadableMediaFile - Closing: {0}", MediaFileName);
            lock (fileLocker)
            {
                // In the one-buffer case both references point to the same buffer, which balances
                // the AddReference made on open.
                fileIndex?.fileBuffer?.Release();
                fileBuffer?.Release();
                fileSysStrategy?.Close();
            }

            return CloseRes.Success;
        }

        public FileHeader GetFileHeader()
        {
            if (fileIndex == null)
            {
                throw new NullReferenceException("ScutteredReadableMediaFile - GetFileHeader, Error fileIndex is null");
            }
            return fileIndex.GetFileHeader();
        }

        public FrameEntryExt GetFrameEntry(int index)
        {
            return fileIndex.GetFrameEntry(index);
        }

        public async Task<Frame> ReadFrame(FrameEntryExt frameEntry, FramePool framePool, PacketPool packetPool, bool readOnlyHeader = false)
        {
            if (fileBuffer == null)
            {
                log.Write(LogLevel.ERROR, "ScutteredReadableMediaFile: ReadFrame ReadBuffer on {0} not found ", MediaFileName);
                throw new Exception($"ScutteredReadableMediaFile ReadFrame - ReadBuffer: {MediaFileName} not found");
            }

            // Every frame is read into the start of the same buffer, so its start offset is reset
            // before each read.
            fileBuffer.fileStartOffset = 0;
            if (readOnlyHeader)
            {
                // In header-only mode a zero frameMediaOffset returns null. Otherwise the entry's
                // frame size is overwritten with that offset, so only that many bytes are read and
                // parsed.
                if (frameEntry.frameMediaOffset == 0)
                {
                    return null;
                }
                frameEntry.frameEntry.frameSize = frameEntry.frameMediaOffset;
            }

            // Rounds up to the next 512-byte multiple and adds a whole block when the size is
            // already aligned. For example, 1000 gives 1024 and 1024 gives 1536.
            int frameSize = ((1 + (frameEntry.frameSize / 512)) * 512);
            // Zero bytes read counts as a failed read and yields null rather than an exception.
            int readBytes = await fileSysStrategy.ReadAsync(fileBuffer.buffer, frameSize, frameEntry.fileframeOffset);
            if (readBytes == 0)
            {
                log.Write(LogLevel.WARNING, $"ScutteredReadableMediaFile: ReadFrame Read {MediaFileName} failed ");
                return null;
            }

            byte[] frameData = fileBuffer.ReadBuffer(frameEntry.frameSize, 0);
            if (frameData == null)
            {
                log.Write(LogLevel.DEBUG, $"ScutteredReadableMediaFile: ReadFrame {MediaFileName} EndOfFile found - ");
                return null;
            }

            Frame frame = framePool.Allocate();
            // If building fails, the pooled frame is released before the exception is rethrown, so
            // the caller never holds a frame to release.
            try
            {
                frame.BuildFrame(frameData, 0, frameEntry, packetPool);
            }
            catch (Exception)
            {
                log.Warn($"ScutteredReadableMediaFile: ReadFrame {MediaFileName} - {frameEntry.time} bad frame ");
                frame?.Release();
                throw;
            }

            return frame;
        }

        public List<TimeSegment> ReadTimeSegments()
        {
            // Walks entries 1 to entityCount and starts a new segment whenever an entry's
            // contiguesTime differs from the previous entry's. Each entry's time extends the
            // current segment's end. For example, contiguesTime values A, A, B give two segments.
            // A header with zero entities gives an empty list.
            List<TimeSegment> timeSegments = new List<TimeSegment>();
            DateTime prevTimeStart = DateTime.MinValue;
            TimeSegment timeSegment = new TimeSegment();

            FileHeader header = GetFileHeader();
            for (int i = 1; i <= header.entityCount; i++)
            {
                FrameEntryExt entry = GetFrameEntry(i);
                if ((i == 1) || (prevTimeStart != entry.contiguesTime))
                {
                    if (i != 1)
                    {
                        ////save prev
                        timeSegments.Add(timeSegment);
                    }
                    ////new item
                    timeSegment = new TimeSegment(header.timeLineSequence, entry.time, entry.contiguesTime);
                    prevTimeStart = entry.contiguesTime;
                }

                //// last or same item
                timeSegment.UpdateEnd(entry.time);

                if (i == header.entityCount)
                {
                    ////save last
                    timeSegments.Add(timeSegment);
                }
            }
            return timeSegments;
        }
    }
}
