/*
 * Reads frames from a media file that a RecordingMediaFile is still writing, sharing the writer's
 * index, buffers and lock instead of holding its own copy. OpenForReading borrows the writer's
 * FileIndex and takes a reference on its in-memory buffer; Close gives that reference and any held
 * read buffer back. ReadFrame looks for a frame's bytes in order: the buffer it already holds, a
 * buffer the writer clones, the index's live buffer, and finally a buffer-sized block read from
 * disk. Releases and AddReference calls here are made under the writer's FileLocker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.TimeSegments;

namespace JALNOBEX.Recording.Common.Files
{
    public class CloneMediaFile : IReadableFile
    {
        #region Property

        public bool IsOpen => isOpen == 1;
        public FileStatusType StatusType => originFile?.FileStatus ?? FileStatusType.Closed;
        public FileDescriptor Descriptor => originFile.Descriptor;
        public bool IsCloneFile => true;
        
        public DateTime StartTime => Descriptor.StartTime;
        public DateTime EndTime => Descriptor.EndTime;
        public string MediaFileName => Descriptor.MediaFileName;
        public string MediaShortFileName => Descriptor.ShortFileName;
        public ulong TimeLineSequence => Descriptor.TimeLineSequence;
        #endregion



        #region Class Memebers
        
        private ILogger log;
        private readonly object fileLocker;
        /// <summary>
        /// 1 while open and 0 while closed; it changes only through Interlocked, so concurrent Open
        /// or Close calls have exactly one winner.
        /// </summary>
        private int isOpen;
        /// <summary>
        /// Set once the fallback disk file is opened, so later reads reuse it; cleared at Close.
        /// </summary>
        private bool isReadFileOpen;
        
        private IFileSys fileSysStrategy { get; set; }
        private FileIndex fileIndex { get; set; }
        
        private FileBuffer readFilebuffer { get; set; }
        
        private RecordingMediaFile originFile { get; set; }
        #endregion
        
        /// <summary>
        /// The origin must be a RecordingMediaFile or the cast throws; the clone borrows its
        /// FileLocker for all its own buffer reference changes.
        /// </summary>
        public CloneMediaFile(IWritableFile originFile)
        {
            log = TenantLocator.ResolveLog("NVR.MediaFile");
            fileSysStrategy = new NTFSFile() {log = log};
            readFilebuffer = null;
            this.originFile = (RecordingMediaFile)originFile;
            this.fileLocker = ((RecordingMediaFile)originFile).FileLocker;
        }

        public Task<bool> OpenForReading()
        {
            // Only the caller that moves isOpen from 0 to 1 borrows the index. A repeated open
            // returns true without taking another reference, so one Close balances it.
            if (Interlocked.CompareExchange(ref isOpen, 1, 0) == 1)
            {
                log.Write(LogLevel.Warning, "CloneFile: open BaseMediaFile {0} file already open", Descriptor.ShortFileName);
                return Task.FromResult(true);
            }

            log.Write(LogLevel.Debug, "CloneFile: Open Clone readableFile for read {0}", Descriptor.ShortFileName);

            lock (fileLocker)
            {
                fileIndex = originFile?.fileIndex;
                // The origin has no index; isOpen is reset so a later open can try again.
                if (fileIndex == null)
                {
                    Interlocked.Exchange(ref isOpen, 0);
                    return Task.FromResult(false);
                }

                fileIndex?.fileBuffer?.AddReference();
            }

            return Task.FromResult(true);
        }
        
        public CloseRes Close()
        {
            // Only the caller that moves isOpen from 1 to 0 releases anything; a second close
            // returns Success and does nothing.
            if (Interlocked.CompareExchange(ref isOpen, 0, 1) == 0)
            {
                log.Write(LogLevel.Warning, "CloneFile: close BaseMediaFile {0} file already closed", Descriptor.ShortFileName);
                return CloseRes.Success;
            }
            
            log.Write(LogLevel.Debug, "CloneFile: close BaseMediaFile {0}", Descriptor.ShortFileName);

            lock (fileLocker)
            {
                // Gives back the reference OpenForReading took on the index buffer and the one
                // ReadFrame holds.
                fileIndex?.fileBuffer?.Release();
                readFilebuffer?.Release();
                readFilebuffer = null;
                fileIndex = null;
            }
            
            fileSysStrategy?.Close();
            isReadFileOpen = false;
            return CloseRes.Success;
        }

        /// <summary>
        /// The segments the origin file has written so far.
        /// </summary>
        public List<TimeSegment> ReadTimeSegments()
        {
            return originFile.TimeSegments?.ToList() ?? new List<TimeSegment>();
        }

        /// <summary>
        /// This and GetFrameEntry read through the borrowed index, so both need a successful
        /// OpenForReading first.
        /// </summary>
        public FileHeader GetFileHeader()
        {
            return fileIndex.GetCloneFileHeader();
        }

        public FrameEntryExt GetFrameEntry(int index)
        {
            return fileIndex.GetCloneFrameEntry(index);
        }
        
        public async Task<Frame> ReadFrame(FrameEntryExt frameEntry, FramePool framePool, PacketPool packetPool, bool readOnlyHeader = false)
        {
            if (isOpen == 0)
            {
                log.Write(LogLevel.Warning, "ReadFrame: CloneMediaFile {0} file already closed", Descriptor.ShortFileName);
                return null;
            }
            

            // The held buffer is reused while the frame's offset lies inside it; otherwise it is
            // released and a new source is chosen.
            if (readFilebuffer == null || !readFilebuffer.ContainsOffset(frameEntry.fileframeOffset))
            {
                lock (fileLocker)
                {
                    readFilebuffer?.Release();
                    readFilebuffer = null;
                }

                // First choice is a buffer the origin gives out for this offset; null means it has
                // none.
                readFilebuffer = originFile.CloneBuffer(frameEntry.fileframeOffset);
                if (readFilebuffer == null)
                {
                    // Next choice is the index's live buffer, shared by taking one more reference.
                    if (fileIndex.fileBuffer.ContainsOffset(frameEntry.fileframeOffset))
                    {
                        lock (fileLocker)
                        {
                            readFilebuffer = fileIndex.fileBuffer;
                            readFilebuffer.AddReference();
                        }
                    }
                    else
                    {
                        // Last choice is a block aligned down to a BufferSize boundary: with
                        // 8388608-byte buffers, offset 10000000 gives a block starting at 8388608.
                        long startOffset = (frameEntry.fileframeOffset / FilesUtils.BufferSize) * FilesUtils.BufferSize;
                        lock (fileLocker)
                        {
                            readFilebuffer = new FileBuffer(startOffset, FilesUtils.BufferSize);
                        }

                        if (!isReadFileOpen)
                        {
                            // The file is opened once, with the descriptor's size in KB times 1024
                            // as the limit; if the open fails, the fresh buffer is dropped and
                            // null is returned.
                            int maxFileSize = Descriptor.FileSizeInKB * 1024;
                            if (!fileSysStrategy.Open(Descriptor.MediaFileName, ref maxFileSize, 0, true))
                            {
                                lock (fileLocker)
                                {
                                    readFilebuffer?.Release();
                                    readFilebuffer = null;
                                }
                                return null;
                            }

                            isReadFileOpen = true;
                        }
                        
                        // A read of zero bytes counts as failure, and the fresh buffer is
                        // released.
                        if (await fileSysStrategy.ReadAsync(readFilebuffer.buffer, FilesUtils.BufferSize, readFilebuffer.fileStartOffset) == 0)
                        {
                            log.Warn("CloneFile: ReadFrame Read {0} failed ", Descriptor.MediaFileName);
                            lock (fileLocker)
                            {
                                readFilebuffer?.Release();
                                readFilebuffer = null;
                            }
                            return null;
                        }

                    }

                }
            }


            // Null means the frame's bytes are not in the buffer, and it is logged as end of file.
            var data = readFilebuffer.ReadBuffer(frameEntry.frameSize, frameEntry.fileframeOffset);
            if (data == null)
            {
                log.Write(LogLevel.Debug, "CloneFile: ReadFrame {0} EndOfFile found - ", Descriptor.ShortFileName);
                return null;
            }

            // If BuildFrame throws, the frame is released back before the exception goes on.
            Frame readFrame = framePool.Allocate();
            try
            {
                readFrame.BuildFrame(data, 0, frameEntry, packetPool);
            }
            catch (Exception e)
            {
                readFrame?.Release();
                throw;
            }

            return readFrame;
        }
    }
}
