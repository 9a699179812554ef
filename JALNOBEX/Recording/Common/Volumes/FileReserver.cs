/*
 * Keeps a per-volume FIFO queue of reserve media files. Initialize must run first: it drains the
 * queue, queues every media file found in the reserve directory and marks the instance ready.
 * CopyToReserve and EnqueueToReserve throw until then. CopyToReserve renames a media file to its
 * reserve path and deletes its companion files, but does not queue it. The caller adds the
 * returned path with EnqueueToReserve, and Pop hands paths out oldest first.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.Configurations;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;


namespace JALNOBEX.Recording.Common.Volumes
{
    public class FileReserver
    {
        public delegate bool DeleteFileIfNeededDlg(string f, out long c);
        
        private ConcurrentQueue<string> reservedFiles = new ConcurrentQueue<string>();

        private ILogger log = new NullLog();
        
        private Guid volumeId;
        private string volumeStorageRoot;
        private bool initialized = false;
        private readonly string reserveDirPath;

        public string ReserveDirPath { get { return reserveDirPath; } }

        public FileReserver(string volumeStorageRoot,Guid volumeId)
        {
            this.volumeId = volumeId;
            this.volumeStorageRoot = volumeStorageRoot;
            this.reserveDirPath = PathBuilder.BuildReservedPath(volumeStorageRoot);
        }

        public int Count()
        {
            return this.reservedFiles.Count;
        }
        /// <summary>
        /// Draining the queue before loading means a repeated call reloads the directory instead of
        /// queuing duplicates.
        /// </summary>
        public void Initialize(ILogger log)
        {
            this.log = log;

            ///////////////////////////////////////////
            //   Loading all reserved files
            ///////////////////////////////////////////
            
            string reservedMedia;
            while (reservedFiles.TryDequeue(out reservedMedia)) ;

            log.Write(LogLevel.Warning,"---------- Volume start loading reserved files  ---------------");
           
           
            // A missing reserve directory yields an empty queue, not an error. Files that
            // RecordingFileTypeResolver does not accept as media are skipped.
            var files = Directory.Exists(reserveDirPath) ? Directory.GetFiles(reserveDirPath) : new string[] { };
                
            foreach(var f in files)
            {
               if (!RecordingFileTypeResolver.IsMediaFile(f))
                   continue;

               reservedFiles.Enqueue(f);

            }
            initialized = true;
            log.Write(LogLevel.Warning, string.Format("---------- Volume done loading reserved files - total: {0} ---------------", reservedFiles.Count));
        }

        
        

        /// <summary>
        /// Removes and returns the oldest path, or returns null when the queue is empty.
        /// </summary>
        public string Pop()
        {
            string file;
            if (reservedFiles.TryDequeue(out file))
            {
                return file;
            }
            else
            {
                return null;
            }
        }

        public string CopyToReserve(string mediaFilePath)
        {
            if (!initialized)
                throw new Exception("CopyToReserve - reservedFiles was not initialized yet");


            // The reserve path is built from three things: the descriptor parsed out of the media
            // path, its flags cast to int, and the original extension.
            FileDescriptor mediaFileDescriptor = PathBuilder.ParseMediaFile(volumeId, mediaFilePath);
            string ext = mediaFilePath.GetFileExtesion();
            var reserveFilePath = PathBuilder.BuildReservedFilePath(mediaFileDescriptor, (int)mediaFileDescriptor.Flags, ext);

            if (Directory.Exists(mediaFilePath))
            {
                throw new Exception(string.Format("CopyToReserve - File already in Reserve: {0}", mediaFilePath));
            }


            // After the rename, files in the old folder are deleted if their names start with the
            // media file name and match "*.ds*" or "@*.ts*".
            mediaFilePath.RenameFile(reserveFilePath);

            string dataSetDirPath = mediaFilePath.GetDirectoryName();
            string datasetWildcardPattern = string.Format("{0}*.ds*", mediaFilePath.GetFileName());

            dataSetDirPath.DeleteFile(datasetWildcardPattern);

            dataSetDirPath = mediaFilePath.GetDirectoryName();
            
            datasetWildcardPattern = string.Format("{0}@*.ts*", mediaFilePath.GetFileName());

            dataSetDirPath.DeleteFile(datasetWildcardPattern);
            
            return reserveFilePath;
        }
        /// <summary>
        /// Appends to the back of the queue, so Count rises by one.
        /// </summary>
        public void EnqueueToReserve(string reservedMediaFile)
        {
            if (!initialized)
                throw new Exception("EnqueueToReserve - reservedFiles was not initialized yet");

            reservedFiles.Enqueue(reservedMediaFile);
        }
    }
}
