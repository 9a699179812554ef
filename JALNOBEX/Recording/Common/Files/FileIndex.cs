/*
 * Keeps a frame index inside the tail of a FileBuffer. A FileHeader fills the last bytes of the
 * buffer, and fixed-size FrameEntry records stack downward beneath it, with entry 1 nearest the
 * header. AppendFrame fills in the header on the first frame, writes each new entry and then
 * rewrites the header with the new count. Readers call GetFileHeader to load and check the stored
 * header; GetFrameEntry and GetLastFramePos then read entries through the same pointer arithmetic.
 * The in-memory fileHeader is the shared state: its entityCount decides where the next entry goes
 * and how far the index reaches.
 */
using System;
using System.Runtime.InteropServices;
using JALNOBEX.Common;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Common.Files
{
    public class FileIndex
    {
        /// <summary>
        /// Starts as the marshaled size of FrameEntry and is replaced by header.entrySize each time
        /// SetFileHeader runs.
        /// </summary>
        private int sizeOfFrameEntry = Marshal.SizeOf(typeof (FrameEntry));
        private FileHeader fileHeader;
        private IntPtr endOfBuffer;
        private bool writeMode = true;
        private bool headerLoaded;
        public int SizeOfFileHeader => Marshal.SizeOf(typeof(FileHeader));
        /// <summary>
        /// Virtual file position of the header: fileStartOffset 0, bufferSize 1000 and a 100-byte
        /// header give 900.
        /// </summary>
        public int HeaderOffset => (int)fileStartOffset + fileBuffer.bufferSize - SizeOfFileHeader;

        public IntPtr GetHeaderPtr()
        {
            return endOfBuffer - SizeOfFileHeader;
        }

        public int SizeOfFileFrames => fileHeader.entityCount * sizeOfFrameEntry;
        /// <summary>
        /// Start of the lowest-addressed entry, which is the newest: with the header at 900,
        /// 20-byte entries and 3 entries this gives 840.
        /// </summary>
        public int FramesOffset => HeaderOffset - SizeOfFileFrames;

        public IntPtr GetFramesPtr()
        {
            return endOfBuffer - SizeOfFileHeader - SizeOfFileFrames;
        }

        public IntPtr GetFramePtr(int index)
        {
            // Index is 1-based and counted down from the header. With a 100-byte header and
            // 20-byte entries, entry 1 starts 120 bytes before the end and entry 2 starts 140
            // bytes before. Index 0 would land on the header itself, which is why the readers
            // reject it.
            return endOfBuffer - SizeOfFileHeader - (index) * sizeOfFrameEntry;
        }


        public IntPtr buffer => fileBuffer.IntPtrBuffer.buffer;
        public long fileStartOffset => fileBuffer.fileStartOffset;
        public FileBuffer fileBuffer { get; private set; }

        /// <summary>
        /// Init a new File to Map 
        /// </summary>
        /// <param name="fileStartOffset"></param>
        public FileIndex(long fileStartOffset, bool writeMode)
        {
            this.writeMode = writeMode;
            // Reset only clears the in-memory count and load flag, so it can run before the buffer
            // exists and touches no buffer bytes.
            Reset();
            fileBuffer = new FileBuffer(fileStartOffset, FilesUtils.BufferSize);
            // Every header and entry pointer is measured back from endOfBuffer, so it can only be
            // set once the buffer is allocated.
            endOfBuffer = buffer + fileBuffer.bufferSize;
        }

        /// <summary>
        /// Checks for File Start offset in the buffer
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool IsEqual(FileBuffer file)
        {
            // Compares start offsets only, not buffer contents.
            return file.fileStartOffset == fileStartOffset;
        }

        /// <summary>
        /// reset the number of frames in index
        /// </summary>
        public void Reset()
        {
            fileHeader.entityCount = 0;
            headerLoaded = false;
        }

        /// <summary>
        /// check if "empty" index
        /// </summary>
        public bool IsEmpty => fileHeader.entityCount == 0;

        /// <summary>
        /// get the frame number in the file
        /// </summary>
        public long FrameCount => fileHeader.entityCount;

        /// <summary>
        /// last frame ending position in buffer
        /// </summary>
        /// <returns></returns>
        public long GetLastFramePos()
        {
            if (fileHeader.entityCount == 0) {
                return 0;
            }
            // The highest index is the last entry appended, and its offset plus size is where the
            // next frame's data begins; offset 4096 with size 512 gives 4608.
            var frameEtry = GetCloneFrameEntry(fileHeader.entityCount);

            return frameEtry.fileframeOffset + frameEtry.frameSize;
        }

        public long CheckNextSize()
        {
            // Bytes the index would take after one more entry: a 100-byte header with 20-byte
            // entries and 3 entries gives 100 + 4*20 = 180.
            return SizeOfFileHeader + (fileHeader.entityCount + 1)*sizeOfFrameEntry;
        }

        /// <summary>
        /// Append a Frame to memory stream as bytes
        /// </summary>
        public bool AppendFrame(long frameOffset, Frame frame)
        {
            // Sync markers, version, id, start time, encoding and system id are set only for the
            // first frame; later frames only move endTime.
            if (fileHeader.entityCount == 0) {
                fileHeader.SyncStart = 0xFA;
                fileHeader.FileVersion = 1;
                fileHeader.FileId = 1;
                fileHeader.startTime = frame.Time;
                fileHeader.entrySize = sizeOfFrameEntry;
                fileHeader.SyncEnd = 0xFB;

                fileHeader.timeLineSequence = frame.TimeLineSequence;
                fileHeader.EncodingType = frame.EncodingType;
                fileHeader.NVRId = TenantInstance<JALNOBEX.Common.SystemInfoFile>.Instance.Get().SystemUniqueId.ToString();
            }
            
            fileHeader.endTime = frame.Time;

            FrameEntry frameEntry = new FrameEntry
            {
                streamSequence = frame.FrameSequence,
                fileframeOffset = frameOffset,
                frameType = frame.Type,
                time = frame.Time,
                frameSize = frame.Size,
                frameMediaOffset = frame.MediaOffset,
                contiguesTime = frame.ContiguesTime
            };

            // The entry is written before the count rises and the header is rewritten, so the
            // stored header never counts an entry that is not yet in the buffer.
            SetFrameEntry(frameEntry, (fileHeader.entityCount + 1));
            fileHeader.entityCount++;
            SetFileHeader(fileHeader);
            return true;
        }

        public FileHeader GetCloneFileHeader()
        {
            // Returns the in-memory header as it stands, without reading the buffer again.
            return fileHeader;
        }



        /// <summary>
        /// Reads straight from the buffer using whatever header is in memory, skipping
        /// GetFileHeader's load and check; this suits a writer that appended the entries itself.
        /// </summary>
        public FrameEntryExt GetCloneFrameEntry(int index)
        {
            if (index <= 0) {
                throw new Exception("GetFrameEntry is not zero base");
            }
            FrameEntryExt frameEntrynEXT = new FrameEntryExt
            {
                encodingType = (int) fileHeader.EncodingType,
                fileVersion = fileHeader.FileVersion,
                frameEntry = (FrameEntry) Marshal.PtrToStructure(GetFramePtr(index), typeof (FrameEntry))
            };

            // SpecifyKind labels the time as UTC without changing its ticks.
            frameEntrynEXT.frameEntry.time = DateTime.SpecifyKind(frameEntrynEXT.frameEntry.time, DateTimeKind.Utc);

            return frameEntrynEXT;
        }

        public FileHeader GetFileHeader()
        {
            headerLoaded = true;
            fileHeader = (FileHeader) Marshal.PtrToStructure(GetHeaderPtr(), typeof (FileHeader));
            // The version and both sync markers must match what AppendFrame writes. In write mode
            // a mismatch is reported as a pending write, otherwise as corruption.
            if ((fileHeader.FileVersion != 1) || (fileHeader.SyncStart != 0xFA) || (fileHeader.SyncEnd != 0xFB)) {
                if (writeMode) {
                    throw new Exception("File Is Write Pending");
                }
                else {
                    throw new Exception("File Is corrupted");
                }
            }
            fileHeader.startTime = DateTime.SpecifyKind(fileHeader.startTime, DateTimeKind.Utc);
            fileHeader.endTime = DateTime.SpecifyKind(fileHeader.endTime, DateTimeKind.Utc);
            return fileHeader;
        }

        public FrameEntryExt GetFrameEntry(int index)
        {
            if (index <= 0) {
                throw new Exception("GetFrameEntry is not zero base");
            }
            // The header is read from the buffer only on the first call after construction or
            // Reset.
            if (!headerLoaded) {
                GetFileHeader();
            }
            FrameEntryExt frameEntrynEXT = new FrameEntryExt
            {
                encodingType = (int) fileHeader.EncodingType,
                fileVersion = fileHeader.FileVersion,
                frameEntry = (FrameEntry) Marshal.PtrToStructure(GetFramePtr(index), typeof (FrameEntry))
            };
            
            frameEntrynEXT.frameEntry.time = DateTime.SpecifyKind(frameEntrynEXT.frameEntry.time, DateTimeKind.Utc);

            // Only entry 1 is compared with the header start time, since AppendFrame takes
            // startTime from that same frame.
            if (index == 1 && frameEntrynEXT.frameEntry.time < fileHeader.startTime) {
                throw new Exception("GetFrameEntry is older then file");
            }
            return frameEntrynEXT;
        }


        private void SetFileHeader(FileHeader header)
        {
            Marshal.StructureToPtr(header, GetHeaderPtr(), true);
            // Keeps the entry stride in step with the stored header, so later pointer arithmetic
            // uses the size recorded in the file.
            sizeOfFrameEntry = header.entrySize;
        }

        private void SetFrameEntry(FrameEntry frameEntry, int index)
        {
            Marshal.StructureToPtr(frameEntry, GetFramePtr(index), true);
        }
    }
}
