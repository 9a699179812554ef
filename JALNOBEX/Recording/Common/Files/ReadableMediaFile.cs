/*
 * Opens a recorded media file read-only and serves its header, frame entries, frames and time
 * segments. The file is a run of FilesUtils.BufferSize blocks, and the last block holds the index.
 * OpenForReading checks the size, opens the file, loads that index block and takes StartTime and
 * EndTime from its header. It must succeed before GetFileHeader, GetFrameEntry, ReadFrame or
 * ReadTimeSegments are used. ReadFrame serves a frame from the cached data block, from the index
 * block, or by loading the aligned block that holds it. An interlocked isOpen flag guards open and
 * close, and fileLocker guards creating and releasing buffers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.TimeSegments;

namespace JALNOBEX.Recording.Common.Files
{
	public class ReadableMediaFile : IReadableFile, IFile
	{
		private FileIndex fileIndex;
        private FileBuffer fileBuffer;
		private IFileSys fileSysStrategy;
		/// <summary>
		/// 0 when closed and 1 when open. It changes only through Interlocked, so of two racing
		/// Open or Close calls only one makes the transition.
		/// </summary>
		private int isOpen;

		public bool IsOpen => isOpen == 1;
		public bool IsCloneFile => false;
		public string MediaFileName { get; private set; }
		public string MediaShortFileName { get; private set; }
		public DateTime StartTime { get; private set; } = DateTime.MinValue;

		public DateTime EndTime { get; private set; } = DateTime.MinValue;

		public ulong TimeLineSequence { get; set; }
		/// <summary>
		/// Size in bytes. It comes from the descriptor or the default, and OpenForReading replaces
		/// it with the size on disk.
		/// </summary>
		private int FileSize { get; set; }

		private object fileLocker = new object();
		private ILogger log = new NullLog();

		public ReadableMediaFile(FileDescriptor fileDescriptor)
		{
			log = TenantLocator.ResolveLog("NVR.MediaFile");
            fileSysStrategy = new NTFSFile(){log = log};

			// A zero or negative size in the descriptor falls back to the default
			// FilesUtils.FileSizeInKB.
			if (fileDescriptor.FileSizeInKB <= 0)
				FileSize = FilesUtils.FileSizeInKB * 1024;
			else
				FileSize = fileDescriptor.FileSizeInKB * 1024;

			MediaFileName = fileDescriptor.MediaFileName;
			StartTime = fileDescriptor.StartTime;
			EndTime = fileDescriptor.EndTime;
			TimeLineSequence = fileDescriptor.TimeLineSequence;
		}

		public async Task<bool> OpenForReading()
		{
			// Only the caller that moves the flag from 0 to 1 goes on. A second open logs and
			// returns true without reopening.
			if (Interlocked.CompareExchange(ref isOpen, 1, 0) == 1)
			{
				log.Write(LogLevel.Warn, string.Format("ReadableMediaFile: open BaseMediaFile {0} file already open", MediaFileName));
				return true;
			}

			log.Write(LogLevel.Debug, "ReadableMediaFile: Open readableFile for read {0}", MediaFileName);

			// The file must be at least one block and a whole number of blocks. The flag is reset
			// before throwing so a later open can try again.
			if (FileSize < FilesUtils.BufferSize || FileSize % FilesUtils.BufferSize != 0)
			{
				Interlocked.Exchange(ref isOpen, 0);
				throw new Exception(string.Format("OpenForReading: FileSize={0} - NOT Multiple of {1}; {2}", FileSize, FilesUtils.BufferSize, MediaFileName));
			}

			int actualFileSize = 0;
			if (!fileSysStrategy.Open(MediaFileName, ref actualFileSize, 0, false, false))
			{
				log.Write(LogLevel.Error, "ReadableMediaFile: Open readableFile failed {0}", MediaFileName);
				Interlocked.Exchange(ref isOpen, 0);
				return false;
			}

			// The alignment check above used the descriptor size. The size on disk now replaces it
			// without being checked again.
			if (actualFileSize != FileSize)
			{
				FileSize = actualFileSize;
				log.Write(LogLevel.Warn, "ReadableMediaFile: Open readableFile {0} size is not normal size {1}", MediaFileName, FileSize);
			}

			// The index sits in the final block, for example FileSize 4 MiB with BufferSize 1 MiB
			// puts it at offset 3 MiB.
			int bufferFileStart = FileSize - FilesUtils.BufferSize;
			lock (fileLocker)
			{
				fileIndex = new FileIndex(bufferFileStart, false);
				// A file larger than one block gets its own data buffer at offset -1, the marker
				// ReadFrame also uses while loading. A one-block file shares the index buffer and
				// adds a reference, which Close balances by releasing both fields.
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

			// A read result of zero or less closes the file, so the flag and buffers are undone,
			// and reports failure.
			if (await fileSysStrategy.ReadAsync(fileIndex.buffer, FilesUtils.BufferSize, fileIndex.fileStartOffset) <= 0)
			{
				log.Write(LogLevel.Error, "ReadableMediaFile: Open readableFile & Read failed {0}", MediaFileName);
				Close();
				return false;
			}

			UpdateDiscriptorFromHeader();

			return true;
		}

 

		public CloseRes Close()
		{
			if (Interlocked.CompareExchange(ref isOpen, 0, 1) == 0)
			{
				log.Write(LogLevel.Warn, string.Format("ReadableMediaFile: close BaseMediaFile {0} file already closed", MediaFileName));
				return CloseRes.Success;
			}
			log.Write(LogLevel.Debug, "ReadableMediaFile - Closing: {0}", MediaFileName);

			lock (fileLocker)
			{
				fileIndex?.fileBuffer?.Release();
				fileBuffer?.Release();
				fileSysStrategy?.Close();
			}
			return CloseRes.Success;
		}

		private void UpdateDiscriptorFromHeader()
		{
			var fileHeader = GetFileHeader();
			StartTime = fileHeader.startTime;
			EndTime = fileHeader.endTime;
		}

		public FileHeader GetFileHeader()
		{
			// Before OpenForReading the index is null, so the header cannot be read.
			if (fileIndex == null)
				throw new NullReferenceException("ReadableMediaFile - GetFileHeader, Error fileIndex is null");

			return fileIndex.GetFileHeader();
		}

      public FrameEntryExt GetFrameEntry(int index)
		{
			// There is no null check, so this requires a successful OpenForReading.
			return fileIndex.GetFrameEntry(index);
		}
        
        public async Task<Frame> ReadFrame(FrameEntryExt frameEntry, FramePool framePool, PacketPool packetPool, bool readOnlyHeader = false)
		{
			if (fileBuffer == null)
			{
				log.Write(LogLevel.Error, "ReadableMediaFile: ReadFrame ReadBuffer on {0} not found ", MediaFileName);
				throw new Exception("ReadFrame - ReadBuffer: " + MediaFileName + " not found");
			}

            // The lookup works on this local reference, and only its contents are replaced when a
            // new block is loaded.
            FileBuffer myFileBuffer = fileBuffer;
			if (!myFileBuffer.ContainsOffset(frameEntry.fileframeOffset))
            {
                if (fileIndex.fileBuffer.ContainsOffset(frameEntry.fileframeOffset))
                {
                    myFileBuffer = fileIndex.fileBuffer;

                }
                else
                {
                    // Rounds down to the block start, for example offset 2500000 with BufferSize
                    // 1048576 gives 2097152.
                    var newStartOffset = frameEntry.fileframeOffset / FilesUtils.BufferSize * FilesUtils.BufferSize;
                    // The buffer is marked as holding no block while loading, so a failed read
                    // does not leave it claiming the new offset.
                    myFileBuffer.fileStartOffset = -1;
                    if (await fileSysStrategy.ReadAsync(myFileBuffer.buffer, FilesUtils.BufferSize, newStartOffset) <= 0)
                    {
                        log.Write(LogLevel.Warn, "ReadableMediaFile: ReadFrame Read {0} failed ", MediaFileName);
                        return null;
                    }
                    myFileBuffer.fileStartOffset = newStartOffset;
                }
			}

			// A null result from ReadBuffer is treated as end of file.
			byte[] frameBuffer = myFileBuffer.ReadBuffer(frameEntry.frameSize, frameEntry.fileframeOffset);

			if (frameBuffer == null)
			{
				log.Write(LogLevel.Debug, "ReadableMediaFile: ReadFrame {0} EndOfFile found - ", MediaFileName);
				return null;
			}

			var frame = framePool.Allocate();
			try
			{
				// If BuildFrame throws, the pooled frame is released before rethrowing so it is
				// not lost.
				frame.BuildFrame(frameBuffer, 0, frameEntry, packetPool);
			}
			catch (Exception)
			{
				log.Warn($"ReadableMediaFile: ReadFrame {MediaFileName} - {frameEntry.time} bad frame ");
				frame?.Release();
				throw;
			}

			return frame;
		}

		public List<Recording.Common.TimeSegments.TimeSegment> ReadTimeSegments()
		{
			List<Recording.Common.TimeSegments.TimeSegment> timeSegments = new List<Recording.Common.TimeSegments.TimeSegment>();

			DateTime contiguesTime = DateTime.MinValue;

			Recording.Common.TimeSegments.TimeSegment stm = new Recording.Common.TimeSegments.TimeSegment();

			var fh = GetFileHeader();

			// Entries are numbered from 1 to entityCount. A count of zero yields an empty list.
			for (int i = 1; i <= fh.entityCount; i++)
			{
				FrameEntryExt fe = GetFrameEntry(i);

				// A new segment starts whenever contiguesTime changes. For example, entries with
				// contiguesTime A, A, B give segments covering entries 1 to 2 and entry 3.
				if (i == 1 || contiguesTime != fe.contiguesTime)
				{
					if (i != 1)
					{
						timeSegments.Add(stm);
					}

					stm = new Recording.Common.TimeSegments.TimeSegment(
						fh.timeLineSequence,
						fe.time,
						fe.contiguesTime);

					contiguesTime = fe.contiguesTime;
				}

				stm.UpdateEnd(fe.time);

				// The open segment is added after the last entry, because no later change will
				// close it.
				if (i == fh.entityCount)
				{
					timeSegments.Add(stm);
				}
			}
			
			return timeSegments;
		}
	}
}
