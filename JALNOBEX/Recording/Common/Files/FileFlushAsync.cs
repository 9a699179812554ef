/*
 * Runs file writes one at a time on a single background loop. Write queues a request and returns a
 * task. That task completes when the buffer's WriteAsync finishes, faults with its exception, or
 * is cancelled if Dispose runs while it is still queued. The loop started in the constructor takes
 * requests in queue order and waits 10 ms after each one. It keeps going past failures until
 * Dispose clears active and closes the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Files
{
    public class FileFlushAsync : IDisposable
    {
        public struct Request
        {
            public readonly IFileSys file;
            public readonly FileBuffer buffer;
            public readonly TaskCompletionSource<bool> taskComplition;

            public Request(IFileSys file, FileBuffer buffer, TaskCompletionSource<bool> taskComplition)
            {
                this.file = file;
                this.buffer = buffer;
                this.taskComplition = taskComplition;
            }

            public async Task Execute()
            {
                try
                {
                    await file.WriteAsync(buffer);
                    taskComplition.TrySetResult(true);
                }
                catch (Exception e)
                {
                    taskComplition.SetException(e);
                }
            }
        }

        #region Property

        
        /// <summary>
        /// Created with 10000 and read only by RequestExecuter, so writes run in the order they
        /// were queued.
        /// </summary>
        readonly AsyncProducerOneConsumer<Request> queue = new AsyncProducerOneConsumer<Request>(10000);

        /// <summary>
        /// Tasks not yet taken by the loop; only the keys matter, and Dispose cancels them.
        /// </summary>
        readonly ConcurrentDictionary<TaskCompletionSource<bool>, bool> pending = new ConcurrentDictionary<TaskCompletionSource<bool>, bool>();
        
        bool active = true;
        
        #endregion



        public FileFlushAsync()
        {
            Task.Run(async () => await RequestExecuter());
        }

        public static FileFlushAsync Resolve()
        {
            return TenantLocator.Resolve<FileFlushAsync>();
        }

        public Task Write(IFileSys file, FileBuffer buffer)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            TaskCompletionSource<bool> taskComplitionSource = new TaskCompletionSource<bool>();
            // Registered before queuing, so the loop's TryRemove finds it once the request is
            // dequeued.
            pending.TryAdd(taskComplitionSource, true);
            queue.Add(new Request(file, buffer, taskComplitionSource), true);
            return taskComplitionSource.Task;
        }

        async Task RequestExecuter()
        {
            var log = TenantLocator.ResolveLog("NVR.Services.Recording");

            while (active)
            {
                try
                {
                    var req = await queue.GetAsync();
                    // Removed before running, so Dispose cannot cancel a write that is already
                    // under way.
                    pending.TryRemove(req.taskComplition, out bool removed);
                    await req.Execute();
                    await Task.Delay(10);
                }
                catch (ObjectDisposedException e)
                {
                    // Reached after Dispose closes the queue, and logged as info rather than as a
                    // failure.
                    log.Write(LogLevel.Info, $"FileFlushAsync is done {e.Message}");
                }
                catch (Exception e)
                {
                    log.Write(e, "FileFlushAsync fail to flush file with exception");
                }
            }
        }
        
        public void Dispose()
        {
            active = false;
            queue.Close();
            foreach (var pendingSource in pending.Keys)
            {
                pendingSource.TrySetCanceled();
            }
        }
    }
}
