/*
 * Implements IFileSys over FileStreamEx, treating every read and write offset as relative to the
 * base offset given to Open. Open must run first, since it creates the stream the other methods
 * share; for writing it creates missing directories and sets the file to the requested size, and
 * for reading it reports the actual size back. Reads and writes bridge the stream's Begin/End
 * calls to tasks through TaskCompletionSource, with reads bounded by a two-second wait. Open and
 * Close serialize on one lock, which the I/O methods do not take.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using JALNOBEX.Common.Win32;
using JALNOBEX.Log;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Common.Files
{
    public class NTFSFile : IFileSys
    {
        #region fields

        private string fileName;
        /// <summary>
        /// Added to every read and write offset, so callers address the file from this point.
        /// </summary>
        private long fileBaseOffset;

        private ILogger _log = new NullLog();
        private object locker = new object();

        private FileStreamEx fileStream = null;

        #endregion

        #region properties

        public ILogger log
        {
            protected get => _log;
            set => _log = value;
        }

        #endregion

        #region IFileSys

        public bool Open(string fileName, ref int Size, long fileBaseOffset, bool forWrite, bool useNoBuffering)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName", "NTFSFile file name is null");
            }

            // Both fields are stored before any check can fail, so a failed Open still leaves them
            // set.
            this.fileName = fileName;
            this.fileBaseOffset = fileBaseOffset;

            lock (locker)
            {
                try
                {
                    if (forWrite)
                    {
                        var path = Path.GetDirectoryName(fileName);
                        if (!Directory.Exists(path))
                        {
                            log.Write(LogLevel.DEBUG, "NTFSFile: Creating path {0} ", path);
                            Directory.CreateDirectory(path);

                        }
                    }
                    else  // read file
                    {
                        if (!File.Exists(fileName))
                        {
                            // file not found is normal state, events are going to be fired often and this will generate 
                            // a lot of unnecessary exceptions - so it's better to return bool error here. 
                            return false;
                        }
                    }

                    fileStream = new FileStreamEx();

                    // The write path passes Size to both SetFilePos and SetLength so the file
                    // takes that length before use; the position then moves to the base offset
                    // below.
                    if (forWrite)
                    {   
                        fileStream.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, useNoBuffering);
                        // ensure file has fixed size
                        fileStream.SetFilePos(Size);
                        fileStream.SetLength(Size);
                    }
                    else
                    {
                        fileStream.Open(fileName, FileMode.Open, FileAccess.Read, useNoBuffering);
                        // On the read path Size is an output: the file's actual length, cast to
                        // int.
                        Size = (int)fileStream.GetFileSize();
                    }
                    fileStream.SetFilePos(fileBaseOffset);
                }
                // NTFSFile might rethrow this derrived exception.
                catch (System.IO.IOException)
                {
                    // IO failures, including derived types such as a missing directory or file,
                    // reach the caller unlogged; every other exception is logged and turns into
                    // false.
                    throw;
                }
                catch (Exception e)
                {
                    log.Write(LogLevel.ERROR, "NTFSFile: Open File {0} for {1} failed [{2}]", fileName, forWrite ? "WRITE" : "READ", e.Message);

                    return false;
                }

                return true;
            }
        }

        public void Close()
        {
            lock (locker)
            {
                // Null-conditional, so Close before any stream was created does nothing.
                fileStream?.Close();
            }
        }

        /// <summary>
        /// Creates or reuses a file without buffering and, for a positive size, sets its length and
        /// flushes; size zero or less only creates it. The stream closes even if a step throws.
        /// </summary>
        public static void CreateFile(string fileName, long size)
        {
            FileStreamEx fs = new FileStreamEx();

            try
            {
                fs.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, true);

                if (size > 0)
                {
                    fs.SetFilePos(size);
                    fs.SetLength(size);
                    // flush file size into file system
                    fs.Flush();
                }

            }
            finally
            {
                fs.Close();
            }
        }

        public async Task<int> ReadAsync(IntPtr buffer, int size, long offset)
        {
            TaskCompletionSource<int> taskComplition = new TaskCompletionSource<int>();
            // With base 4096 and offset 100 the read starts at byte 4196, the position given both
            // to Seek and to BeginRead.
            fileStream.Seek(fileBaseOffset + offset, System.IO.SeekOrigin.Begin);
            fileStream.BeginRead(buffer, fileBaseOffset + offset, size,
                (IAsyncResult ar) =>
                {
                    fileStream.EndRead(ar, taskComplition);
                }, null);
            // Waits at most 2000 ms for EndRead to complete the task; nothing here cancels the
            // read when the delay wins.
            await Task.WhenAny(taskComplition.Task, Task.Delay(2000));
            if (taskComplition.Task.IsCompleted)
            {
                return taskComplition.Task.Result;
            }
            else if (taskComplition.Task.IsFaulted)
            {
                throw new Exception($"NTFSFile - ReadAsync, Error read from file {fileName}.", taskComplition.Task.Exception);
            }
            else
            {
                throw new TimeoutException($"NTFSFile - ReadAsync, Error read from file {fileName}, timeout. Status:{taskComplition.Task.Status}.");
            }

        }

        /// <summary>
        /// Writes bufferSize bytes from the buffer's start at fileBaseOffset plus fileStartOffset;
        /// the returned task is completed by the callback, with the stream passed as AsyncState.
        /// </summary>
        public Task WriteAsync(FileBuffer fileBuffer)
        {
            if (fileStream == null)
            {
                throw new ArgumentNullException(nameof(fileStream));
            }

            TaskCompletionSource<bool> taskComplition = new TaskCompletionSource<bool>();

            fileStream.BeginWrite(fileBuffer.buffer, 0, fileBuffer.bufferSize, fileBaseOffset + fileBuffer.fileStartOffset,
                (IAsyncResult ar) =>
                {
                    OnWriteCompleat(ar, taskComplition);
                }, fileStream);
            return taskComplition.Task;
        }

        /// <summary>
        /// Ends the write on the stream carried in AsyncState and resolves the task with true, or
        /// faults it with the thrown exception.
        /// </summary>
        private void OnWriteCompleat(IAsyncResult ar, TaskCompletionSource<bool> taskComplition)
        {
            try
            {
                ((FileStreamEx)(ar.AsyncState))?.EndWrite(ar);
                taskComplition.TrySetResult(true);
            }
            catch (Exception e)
            {
                taskComplition.SetException(e);
            }
        }

        public long GetFileSize()
        {
            return this.fileStream.GetFileSize();
        }

        #endregion
    }
}
