/*
 * Writes frames for one track into a fixed-size media file, whose last block holds the frame
 * index. TryAppendFrame appends into an in-memory block. When the block is full it becomes the
 * working buffer and a background task writes it, while a new block, or the index block once
 * reached, takes its place. The OS file is opened lazily on the first appended frame on a pool
 * thread, with retries. busyLock is shared by that open and by block flushes, so a rollover or
 * Close meanwhile returns Busy. Write failures are kept in writeState and returned by later
 * appends. Time segments are collected per frame and handed to the volume by FinalizeFile. The
 * expected order is OpenForWriting, then appends and flushes, then FinalizeFile and Close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.BasicThreadPool;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Common.Files
{
	public abstract class RecordingMediaFile : IWritableFile, IFile
	{
		private ILogger log;
		private readonly Volume volume;
		private FileDescriptor descriptor;
		private FileFlags fileFlags = FileFlags.None;
		private IFileSys fileSysStrategy;
		private WriteRes writeState;
		private IPerfCounter fileUsagePerfCounter;
		private IPerfCounter framesInFilePerfCounter;
		/// <summary>
		/// Set only after OsOpenFile succeeds. FinalizeFile does nothing without it.
		/// </summary>
		private bool wasOpend = false;
		private int isFileOpenForWriting = 0;
		/// <summary>
		/// Set to 1 while a background open or block flush is running, and cleared in their finally
		/// blocks.
		/// </summary>
		private int busyLock = 0;
        

		/// <summary>
		/// Receives appended frames.
		/// </summary>
		private FileBuffer writeFilebuffer { get; set; }
		/// <summary>
		/// The block being written to disk, kept reachable so CloneBuffer can still serve it.
		/// </summary>
		private FileBuffer workingFilebuffer { get; set; }
		public FileIndex fileIndex { get; private set; }
        private int FileSize => descriptor.FileSizeInKB * 1024;
		private bool IsEmpty => fileIndex.IsEmpty;
		public bool FileWasOpened{ get; private set; }
        private object fileLocker = new object();
		public readonly Guid fileGuid;

		public FileDescriptor Descriptor => descriptor;
		public string MediaFileName => descriptor.MediaFileName;
		public string MediaShortFileName => descriptor.ShortFileName;
		public DateTime StartTime => descriptor.StartTime;
		public DateTime EndTime => descriptor.EndTime;
		private bool lazyOpenFile = true;
		/// <summary>
		/// Cleared on the first append so AsyncOpenFile is queued only once.
		/// </summary>
		private bool needToOpenFile = true;

		public abstract string DiscriptionFileExtension { get; }
		public abstract string MediaFileExtension { get; }
		public abstract string TimeSegmentFileExtension { get; }

		private readonly List<TimeSegmentHolder> segments;
		private readonly object segmentsLock = new object();
		
		private int segmentsCount = 0;
		/// <summary>
		/// The newTimeSegment value of the first frame, passed to the volume when segments are
		/// persisted.
		/// </summary>
		private bool newFirstSegment = false;

		/// <summary>
		/// Time and frame count of the last FlushFile, used by FlushFileOnTimeOut to skip flushes
		/// with no new frames.
		/// </summary>
		private LastFlushData lastFlushData = new LastFlushData();

		class LastFlushData
		{
			public DateTime time = DateTime.MinValue;
			public long frameCount = 0;
		};
		

		public RecordingMediaFile(Volume volume,FileDescriptor fileDescriptor,bool print = true)
		{
			log = TenantLocator.ResolveLog("NVR.MediaFile");
			fileGuid = Guid.NewGuid();

			this.volume = volume;
			lazyOpenFile = true;

			fileSysStrategy = new NTFSFile(){log = log};

			descriptor = fileDescriptor;
			// Writes the default size back into the shared descriptor, so FileSize and path
			// building see it.
			if (descriptor.FileSizeInKB <= 0)
				descriptor.FileSizeInKB = FilesUtils.FileSizeInKB;
			
			FileStatus = FileStatusType.Opening ;

			// No-op counters until OpenForWriting supplies real ones, so appends can update them
			// unconditionally.
			framesInFilePerfCounter = fileUsagePerfCounter =new NullPerfCounter();
			segments = new List<TimeSegmentHolder>();
		}
		
		public long GetCurrentCapacity()
		{
			if (fileIndex == null)
			{
				return 0L;
			}
			
			// Percent of the file used, for example a last frame at 2 MiB in a 4 MiB file gives
			// 50.
			return fileIndex.GetLastFramePos() * 100 / FileSize;
		}


		public bool OpenForWriting(IPerfCounter pcFileUsage, IPerfCounter pcFramesInFile)
		{
			log.Write(LogLevel.Debug, $"BaseMediaFile: Open {descriptor.TrackId} {fileGuid}");

			// Only the caller that moves the flag from 0 to 1 opens. Others get false.
			if (Interlocked.CompareExchange(ref isFileOpenForWriting, 1, 0) == 1)
			{
				log.Write(LogLevel.Warn, $"BaseMediaFile: is aleardy Open {descriptor.TrackId} {fileGuid}");
				return false;
			}

			FileStatus = FileStatusType.Opening;

			if (pcFileUsage != null)
				this.fileUsagePerfCounter = pcFileUsage;

			if (pcFramesInFile != null)
				this.framesInFilePerfCounter = pcFramesInFile;

			if (FileSize < FilesUtils.BufferSize || FileSize % FilesUtils.BufferSize != 0)
			{
				throw new Exception(string.Format("OpenForWriting: FileSize={0} - NOT Multiple of {1}; {2}", FileSize, FilesUtils.BufferSize, descriptor.MediaFileName));
			}

			fileFlags = FileFlags.None;

			lock (fileLocker)
			{
				// The index takes the final block. A one-block file shares it as the write buffer
				// and adds a reference, so Close can release both fields.
				fileIndex = new FileIndex(FileSize - FilesUtils.BufferSize,true);
				if (FileSize != FilesUtils.BufferSize)
				{
					// The first data block starts at file offset 0.
					writeFilebuffer = new FileBuffer(0, FilesUtils.BufferSize);
				}
				else
				{
					writeFilebuffer = fileIndex.fileBuffer;
					writeFilebuffer.AddReference();
				}				
			};

			FileStatus = FileStatusType.Opened;
			return true;
		}

		public void SetFlag(FileFlags flag)
		{
			fileFlags |= flag;
		}

		public bool FinalizeFile()
		{
			if (!wasOpend)
				return false;

			// The final name depends on the flags gathered while writing. If it differs from the
			// temporary name, the description file is moved and its folder is created first.
			string correctFileName = PathBuilder.BuildFilePath(descriptor, (int)fileFlags, DiscriptionFileExtension);
			if (correctFileName != descriptor.DisctiptionFileName)
			{
				string folder = Path.GetDirectoryName(correctFileName);
				if (folder != null && !Directory.Exists(folder))
					Directory.CreateDirectory(folder);

				FilesUtils.RenameFile(descriptor.DisctiptionFileName, correctFileName);
				descriptor.DisctiptionFileName = correctFileName;
			}
			
			PersistTimeSegments();
			
			return true;
		}

		public CloseRes Close()
		{
			// Close is refused while a background open or flush holds busyLock, and the caller
			// gets Busy.
			if (busyLock == 1)
				return CloseRes.Busy;

			if (Interlocked.CompareExchange(ref isFileOpenForWriting, 0, 1) == 0)
			{
				log.Warn($"BaseMediaFile: close - file already closed ,track:{descriptor.TrackId} {fileGuid}");
				return CloseRes.Success;
			}


			log.Debug($"BaseMediaFile: Close {descriptor.TrackId} {fileGuid}");
			
			try
			{
				lock (fileLocker)
				{
					writeFilebuffer?.Release();
					fileIndex?.fileBuffer?.Release();

					writeFilebuffer = null;
					fileIndex = null;
				}

				fileSysStrategy?.Close();
				
				framesInFilePerfCounter = null;
				fileUsagePerfCounter = null;

				FileStatus = FileStatusType.Closed;
				// The file is closed, so the finalizer no longer needs to run Close.
				GC.SuppressFinalize(this);

			}
			catch (Exception e)
			{
				log.Write(LogLevel.Error,
						string.Format("BaseMediaFile: close {0} {1} failed {2}, track:{3}",
						descriptor.ShortFileName, fileGuid,e.Message,descriptor.TrackId));

				return CloseRes.Failed;
			}

			return CloseRes.Success;
		}

		public async Task FlushFileOnTimeOut(TimeSpan timeOut)
		{
			if (lastFlushData.time == DateTime.MinValue)
				lastFlushData.time = StartTime;
			

			// Flushes only when the timeout has passed since the last flush, or since StartTime
			// before any flush, and frames were added since.
			if (DateTime.UtcNow > lastFlushData.time.Add(timeOut) && lastFlushData.frameCount < FrameCount)
			{
				log.Verbose(
					$"BaseMediaFile: FlushFile file on timeout is needed ,track:{descriptor.TrackId} {fileGuid}, time:{StartTime}");

				await FlushFile();
			}
			
		}

		public async Task<bool> FlushFile()
		{
			// FileWasOpened is set only when the background open succeeds, so there is nothing on
			// disk to write before that.
			if (!FileWasOpened)
			{
				log.Warn($"BaseMediaFile: FlushFile file was not actualy opened ,track:{descriptor.TrackId} {fileGuid}");
				return false;
			}

			lastFlushData.time = DateTime.UtcNow;
			lastFlushData.frameCount = FrameCount;
			
			await WriteBuffer(writeFilebuffer);

			// When the write buffer is a separate block, the index block is written too, so the
			// file on disk has an index for the frames flushed.
			if (!fileIndex.IsEqual(writeFilebuffer))
				await WriteBuffer(fileIndex.fileBuffer);
			
			return true;
		}

		private async Task WriteBuffer(FileBuffer fileBuffer)
		{
			await fileSysStrategy.WriteAsync(fileBuffer);
		}

		private Task AsyncFlushWorkingBuffer(FileBuffer bufferToFlushToFile)
		{
			return Task.Run(async () =>
			{
				lock (fileLocker)
				{
					// Published under the lock so CloneBuffer can find the block while it is
					// written.
					workingFilebuffer = bufferToFlushToFile;
				}

				try
				{
					await WriteBuffer(workingFilebuffer);
					
				}
				catch (IOException e)
				{
					log.Write(LogLevel.Warn, $"BaseMediaFile - TryAppendFrame -AsyncFlushWorkingBuffer, IO Error write buffer track:{descriptor.TrackId} {fileGuid} ex:{e.Message}");

					// Any of these states makes every later TryAppendFrame return it.
					writeState = WriteRes.IOError;
				}
				catch (AggregateException e)
				{
					if (e.InnerException is IOException)
					{
						log.Write(LogLevel.Warn, $"BaseMediaFile - TryAppendFrame -AsyncFlushWorkingBuffer, IO Error write buffer track:{descriptor.TrackId} {fileGuid} ex:{e.InnerException?.Message} ");

						writeState = WriteRes.IOError;

					}
					else
					{
						log.Write(LogLevel.Warn, $"BaseMediaFile - TryAppendFrame, Error write buffer track:{descriptor.TrackId}  {fileGuid} ex:{e.Message}");
						writeState = WriteRes.Failed;
					}
				}
				catch (Exception e)
				{
					log.Write(LogLevel.Warn, $"BaseMediaFile - TryAppendFrame, Error write buffer track:{descriptor.TrackId} {fileGuid} ex:{e.Message}");

					writeState = WriteRes.Failed;
				}
				finally
				{
					// busyLock is cleared after the buffer is released. This lets the next
					// rollover or Close go ahead.
					try
					{
						lock (fileLocker)
						{
							workingFilebuffer?.Release();
							workingFilebuffer = null;
						}

					}
					catch (Exception e)
					{
						log.Write(LogLevel.Warn, $"BaseMediaFile - TryAppendFrame -AsyncFlushWorkingBuffer, Error dispose buffer track:{descriptor.TrackId} {fileGuid} ex:{e.Message}");
					}

					// Cleared last, after the block is released, so the next rollover cannot reuse
					// state still in use.
					Interlocked.Exchange(ref busyLock, 0);
				}
			});
		}

		private void OsOpenFile()
		{
			needToOpenFile = false;

			string fileMediaName = descriptor.MediaFileName;

			// Media and temporary description paths are rebuilt from the descriptor and the
			// current flags.
			descriptor.DisctiptionFileName = PathBuilder.BuildTempDescriptionFilePath(descriptor,(int)fileFlags, DiscriptionFileExtension);
			descriptor.MediaFileName = PathBuilder.BuildMediaFilePath(descriptor,MediaFileExtension);
			
			log.Write(LogLevel.Info, "BaseDynamicNameFile TrackId:{0}- OpenFile {1}", descriptor.TrackId, descriptor.ShortFileName);

			if (descriptor.ReusedFile && string.IsNullOrEmpty(fileMediaName))
			{
				log.Write(LogLevel.Error, "BaseDynamicNameFile {fileDescriptor.TrackId} - reused file without media file name");
			}

			NTFSFile.CreateFile(descriptor.DisctiptionFileName, 0);

			if (!string.IsNullOrEmpty(fileMediaName))
			{
				try
				{
					// A reused file is renamed into the new media path. A rename failure is logged
					// and the open continues.
					if (descriptor.ReusedFile)
						FilesUtils.RenameFile(fileMediaName, descriptor.MediaFileName);
				}
				catch (Exception e)
				{
					log.Write(LogLevel.Warn, "BaseDynamicNameFile {0} - RenameFile readableFile faild:{1}, ex:{2} ", descriptor.TrackId, fileMediaName, e.Message);
				}
			}

			int size = descriptor.FileSizeInKB * 1024;
			// The media file is opened for writing at the full descriptor size.
			fileSysStrategy.Open(descriptor.MediaFileName, ref size, 0, true, false);

			FileStatus = FileStatusType.Opened | FileStatusType.Ready;
			wasOpend = true;
		}

		private void AsyncOpenFile()
		{
			// Taken before queueing, so appends that need a rollover return Busy until the open
			// ends either way.
			Interlocked.Exchange(ref busyLock, 1);

			LongRuningThreadPool.QueueUserWorkItem(dummy =>
			{
				try
				{
					const int retry = 3;
					int i = retry;
					// Up to three attempts. writeState is set to OpenIOError only after all
					// attempts fail.
					while (i-- > 0)
					{
						try
						{
							OsOpenFile();
							FileWasOpened = true;
							return;
						}
						catch (Exception e)
						{
							log.Write(LogLevel.Warn, $"BaseMediaFile - OpenFile failed track:{descriptor.TrackId} retry:{retry-i} : {e.Message}");
						}
					}

					writeState = WriteRes.OpenIOError;
					log.Write(LogLevel.Error, $"BaseMediaFile - OpenFile failed track:{descriptor.TrackId}");
				}
				finally
				{
					Interlocked.Exchange(ref busyLock, 0);
				}
			});
		}

        public WriteRes TryAppendFrame(Frame frame, bool newTimeSegment)
        {
            // A frame must be strictly smaller than a block to fit in one.
            if (frame.Size >= FilesUtils.BufferSize)
			{
				log.Write(LogLevel.Error, "BaseMediaFile - TryAppendFrame frame.Size :{0} > FilesUtils.BufferSize:{1}", frame.Size, FilesUtils.BufferSize);
                return WriteRes.BufferError;
			}

			if (writeState == WriteRes.IOError || writeState == WriteRes.OpenIOError || writeState == WriteRes.Failed)
			{
				return writeState;
			}

			// Full once the index block has no room for another entry.
			if (fileIndex.CheckNextSize() > FilesUtils.BufferSize)
				return WriteRes.Full;


			// When frames go into the index block itself, the block offset plus index size plus
			// the new frame must stay within the file, or the file is full.
			if (fileIndex.IsEqual(writeFilebuffer))
			{
				if (writeFilebuffer.fileStartOffset + fileIndex.CheckNextSize() + writeFilebuffer.CheckNextSize(frame.Size) > FileSize)
					return WriteRes.Full;
			}

			WriteRes res = WriteRes.Success;

			// The frame does not fit in the current block, so a rollover is needed. Only one can
			// run at a time.
			if (writeFilebuffer.CheckNextSize(frame.Size) > FilesUtils.BufferSize)
			{
				if (Interlocked.CompareExchange(ref busyLock, 1, 0) == 1)
					return WriteRes.Busy;

				FileBuffer fileBufferToFlush = writeFilebuffer;
				lock (fileLocker)
				{
					// The next block follows the current one. When it reaches the index block,
					// frames continue inside that shared block with an extra reference.
					long offset = writeFilebuffer.fileStartOffset + FilesUtils.BufferSize;
					if (offset == fileIndex.fileStartOffset)
					{
						writeFilebuffer = fileIndex.fileBuffer;
						writeFilebuffer.AddReference();
					}
					else
					{
						writeFilebuffer = new FileBuffer(offset, FilesUtils.BufferSize);
					}
				}

				// Not awaited. The task releases the old block and clears busyLock when the write
				// ends.
				AsyncFlushWorkingBuffer(fileBufferToFlush);
				res = WriteRes.WrittenBuffer;
			}

			// Runs before the frame is appended so IsEmpty still reports the first frame.
			UpdateFileState(frame);

			descriptor.UpdateEndTime(frame.Time);

			// The offset returned by the block is recorded in the index with the frame.
			long fileBufferoffset = writeFilebuffer.AppendFrame(frame);
			fileIndex.AppendFrame(fileBufferoffset, frame);


			try
			{
				fileUsagePerfCounter.Update(GetCurrentCapacity());
				framesInFilePerfCounter.Update(FrameCount);

			}
			catch (Exception e)
			{
				log.Write(LogLevel.Warn, "BaseMediaFile - UpdatePerfCounter readableFile:{0} ex:{1}", MediaFileName, e.Message);
			}

			// The first appended frame triggers the background open.
			if (needToOpenFile && lazyOpenFile)
			{
				needToOpenFile = false;
				AsyncOpenFile();
			}

			// For example a frame at offset 1 MiB in a 4 MiB file gives 25.
			fileUsage = fileBufferoffset * 100 / FileSize;

            UpdateTimeSegment(frame,newTimeSegment);
            
            return res;
        }
        
        private void UpdateFileState(Frame frame)
		{
			if (IsEmpty)
			{
				descriptor.SetTimeData(frame.Time, frame.Time);

				// Bit 128 of the frame type on the first frame sets Motion, and on any later frame
				// sets ContinuumMotion.
				if(BitwizeHelper.HasFlag((int)frame.Type, 128))
					SetFlag(FileFlags.Motion);

			}
			else
			{
				if (BitwizeHelper.HasFlag((int)frame.Type, 128))
					SetFlag(FileFlags.ContinuumMotion);
			}
		}
        
        public IReadableFile Clone()
        {
            return new CloneMediaFile(this);
        }
        
        public FileBuffer CloneBuffer(long bufferFileOffset)
        {
            // Looks in the write buffer, then the block being flushed. The returned block carries
            // an added reference that the caller owns.
            FileBuffer fileBuffer = CloneBuffer(writeFilebuffer, bufferFileOffset);
            if (fileBuffer == null)
                fileBuffer = CloneBuffer(workingFilebuffer, bufferFileOffset);

            return fileBuffer;
        }
        
        private FileBuffer CloneBuffer(FileBuffer filebuffer, long bufferFileOffset)
        {
            lock (fileLocker)
            {
                FileBuffer fb = filebuffer;
                if (fb == null || !fb.ContainsOffset(bufferFileOffset)) 
                    return null;

                fb.AddReference();
                return fb;
            }
        }

		public FileStatusType FileStatus { get; set; }

		public long FrameCount => fileIndex.FrameCount;

		public long fileUsage { get; private set; }

		public object FileLocker => fileLocker;

		public Guid FileGuid => fileGuid;

		public IEnumerable<TimeSegment> TimeSegments
		{
			get
			{
				lock (segmentsLock)
				{
					// Returns a copy so callers can iterate while appends continue.
					return segments?.Select(holder => holder.Segment).ToArray();
				}
			}
		}
        
        private void UpdateTimeSegment(Frame frame,bool newSegment)
        {
			lock (segmentsLock)
			{
				// The first frame always opens a segment. Later frames open one only when
				// newSegment is true, and otherwise extend the last segment.
				bool firstSegment = !segments.Any();

				if (firstSegment || newSegment)
				{
					if (firstSegment)
						newFirstSegment = newSegment;

					segments.Add(new TimeSegmentHolder(new TimeSegment(
						frame.TimeLineSequence,
						frame.Time,
						frame.Time,
						frame.ContiguesTime
						)));

					segmentsCount++;
				}
				else
				{
					segments[segmentsCount - 1].Update(frame.Time);
				}
			}
        }

        private void PersistTimeSegments()
        {
	        bool lockTaken = false;
	        try
	        {
		        // lockTaken makes sure the lock is released only if it was acquired. If the volume
		        // throws, the segments are kept for a later call.
		        Monitor.Enter(segmentsLock, ref lockTaken);
		        if (segments.Any())
		        {
			        var timeSegments = segments.Select(holder => holder.Segment).ToArray();
			        volume.PersistTimeSegments(descriptor.SourceUuid, descriptor.RecordingUuid, descriptor.TrackId, timeSegments, newFirstSegment);
			        segmentsCount = 0;
			        segments.Clear();
		        }
	        }
	        catch (Exception ex)
	        {
		        log.Write(LogLevel.Warn,$"RecordingMediaFile: Error PersistTimeSegments. Source:{descriptor.SourceUuid}  '{ex.Message}'");
	        }
	        finally
	        {
		        if (lockTaken)
			        Monitor.Exit(segmentsLock);
	        }
        }

        ~RecordingMediaFile()
        {
	        // Runs only if Close never completed, since Close suppresses finalization. Here Close
	        // may return Busy without closing.
	        log.Alert($"{nameof(RecordingMediaFile)} - file was finalized");
	        Close();
        }
    }
}
