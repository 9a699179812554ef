/*
 * Records one media track by decoupling frame arrival from disk writes: producers call OnFrame,
 * which applies queue back-pressure and enqueues frames, while a background loop started by the
 * constructor peeks each frame, allocates and opens files through the abstract AllocateNextFile,
 * and appends to the current file. A frame leaves the queue only when it is written or
 * deliberately discarded, so anything that fails is retried, usually on a fresh file. Files marked
 * for closing go to flushQ, where a background task flushes, closes, finalizes and hands them back
 * to the allocator one at a time. Dispose sets isTerminated, which the loop and OnFrame both
 * check, then waits briefly for the last close before tearing down counters.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Trace;
using JALNOBEX.Common.Types;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Manager.FileAllocator.Allocation;
using JALNOBEX.Recording.Manager.Recordings;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Utilities;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;

namespace JALNOBEX.Recording.Manager
{
    public abstract class BaseRecordingStrategy : IRecordingIntervalController, IDisposable
    {
        /// <summary>
        /// Sentinel meaning no file hour is tracked yet; it is restored each time a file is handed
        /// off for closing.
        /// </summary>
        const int NullHour = -1;
        /// <summary>
        /// Number of consecutive write exceptions against a volume before onVolumeError is raised
        /// for it.
        /// </summary>
        const int Max_IO_Faults = 5;
        /// <summary>
        /// Seconds used when the FlushBufferInterval setting is absent.
        /// </summary>
        const int FLUSH_BUFFER_TIME_Default = 120;
        readonly TimeSpan flushBufferTimeOut;
        bool notifyNewTrack;
        /// <summary>
        /// Frames from OnFrame to the writer loop; its capacity is QHighThreshold and a frame stays
        /// at its head until ReleaseFrame is called.
        /// </summary>
        readonly AsyncFramesQueue framesQ;
        private int FaultCount = 0;
        private int ioFaultCount = 0;
        private int storageFaultCount = 0;
        /// <summary>
        /// QHighThreshold sizes the queue; QLowThreshold is the depth above which OnFrame accepts
        /// key frames only.
        /// </summary>
        int QHighThreshold;
        int QLowThreshold;
        readonly TrackInfo trackInfo;
        readonly IFileAllocator fileAllocator;
        readonly TimeSequenceManager timeSequenceManager;
        /// <summary>
        /// Sequence value stamped on the last written frame, compared with
        /// timeSequenceManager.Sequence to detect a timeline break.
        /// </summary>
        private ulong lastTimeSequence = 0;
        public ulong FileSequence = 0;

        protected abstract IWritableFile AllocateNextFile(bool preEventFile = false);

        bool isTerminated;

        RecordingPerfCounters perfCounter;
        private BitRateAgrigator bitRateStatistics;
        private RecordingNotificationPublisher publisher;
        private bool isStreamingNow = false;
        private SuppressRepeatLogger verboseLog;
        private SuppressRepeatLogger verboseTrackBusyLog;
        private long trackId;
        private readonly long flowContextId;

        /// <summary>
        /// Compared against TotalMilliseconds; backward jumps within this range are patched in
        /// TryAppendFrame instead of forcing a new file.
        /// </summary>
        const long TimeGoBackThreashold = 6000; // Ignore up to 6 sec time jump,

        FrameType lastFrameType = default(FrameType);
        /// <summary>
        /// Hour of the first frame written to the current file, used to split files at hour
        /// boundaries.
        /// </summary>
        int lastFileHour = NullHour;
        DateTime lastFrameTime = DateTime.MinValue;
        DateTime lastFrameContiguesTime = DateTime.MinValue;
        Guid lastRecordingVolumeId = Guid.Empty;

        public IWritableFile CurrentFile { get; private set; }

        FirstTimeChecker firstFrame = new FirstTimeChecker();
        public DateTime startTime { get; private set; }
        public DateTime endTime { get; private set; }
        ContiguesMarker contiguesMarker = new ContiguesMarker();


        TaskCompletionSource<bool> shutdownTaskCompletion;

        public event Action onAbort;
        public event Action<Guid> onVolumeError;
        public event Action onStorageError;
        public ILogger log { get; set; }
        public RecordingNotificationPublisher NotificationPublisher
        {
            set
            {
                publisher = value;
            }
        }

        /// <summary>
        /// The writer loop is started at the end, so every field it reads (log, queue, flush
        /// timeout, sequence manager) must be assigned before the Task.Run call.
        /// </summary>
        protected BaseRecordingStrategy(bool isNewTrack, TrackInfo trackInfo, IFileAllocator fileAllocator,
            int QHighThreshold, int QLowThreshold, RecordingPerfCounters perfCounter,
            BitRateAgrigator bitRateStatistics)
        {
            this.trackId = trackInfo.TrackId;
            FileSequence = 0;
            // FileSequence therefore starts at 1 for every new strategy.
            FileSequence++;
            this.trackInfo = trackInfo;
            this.fileAllocator = fileAllocator;
            this.QHighThreshold = QHighThreshold;
            this.QLowThreshold = QLowThreshold;
            startTime = DateTime.MinValue;
            endTime = DateTime.MinValue;
            this.perfCounter = perfCounter;
            this.flowContextId = FlowContext.GetFlow();
            this.bitRateStatistics = bitRateStatistics;
            notifyNewTrack = isNewTrack;

            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            verboseLog = new SuppressRepeatLogger(log, TimeSpan.FromSeconds(10));
            verboseTrackBusyLog = new SuppressRepeatLogger(log, TimeSpan.FromSeconds(10));
            timeSequenceManager = new TimeSequenceManager(trackInfo.RecordingId);
            var configFlushTime = Configuration.Get<int>("Configuration/NVR/Timers/FlushBufferInterval", FLUSH_BUFFER_TIME_Default);
            // Values below one second are clamped to 1, so a zero or negative setting cannot
            // produce a zero-length wait.
            if (configFlushTime < 1)
                configFlushTime = 1;
            flushBufferTimeOut = TimeSpan.FromSeconds(configFlushTime);
            framesQ = new AsyncFramesQueue(QHighThreshold);
            Task.Run(async () => await AsyncHandleRecordingFrames()).LogIfFault(LogLevel.Warn, "BaseRecordingStrategy - AsyncHandleRecordingFrames");
        }

        /// <summary>
        /// Uses the current timeline sequence so a file allocated after a time jump belongs to the
        /// new sequence; asTempFile does not affect the call.
        /// </summary>
        protected IWritableFile ProvideAllocatedFile(bool asTempFile)
        {
            var seq = timeSequenceManager.Sequence;
            return fileAllocator.AllocateNextFile(seq);
        }

        /// <summary>
        /// Holds files waiting to be closed; CloseOneFile waits until it is empty before enqueuing,
        /// so it effectively carries one file at a time.
        /// </summary>
        ConcurrentQueue<IWritableFile> flushQ = new ConcurrentQueue<IWritableFile>();

        /// <summary>
        /// Works on the head of flushQ with TryPeek and only dequeues in the finally block, so
        /// CloseOneFile keeps seeing the queue as busy until the file is fully finalized and
        /// returned to the allocator.
        /// </summary>
        async Task RunCloseFiles()
        {
            int retries = 0;
            while (flushQ.TryPeek(out var fileToClose))
            {
                // swWrite is reused for each file to time the full flush, close and finalize
                // sequence.
                swWrite.Restart();
                if (fileToClose == null)
                {
                    log.Write(LogLevel.Error, $"{nameof(BaseRecordingStrategy)} TrackId:{trackId} {nameof(RunCloseFiles)} - null file in queue");
                    flushQ.TryDequeue(out fileToClose);
                    continue;
                }
                try
                {
                    log.Write(LogLevel.Debug, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid}   TrackId:{trackId} {nameof(RunCloseFiles)} - flush file {fileToClose?.MediaFileName} ");
                    // Non-empty files get up to three flush attempts, each preceded by a random 0
                    // to 199 ms delay; an empty file skips flushing but is still closed and
                    // finalized.
                    if (fileToClose.FrameCount > 0)
                    {
                        bool flushed = false;
                        int retry = 3;
                        do
                        {
                            await Task.Delay(rand.Next(200));
                            flushed = await fileToClose.FlushFile();
                            if (flushed)
                                break;
                            retry--;

                        } while (retry > 0);
                    }
                    else
                    {
                        log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid}  TrackId:{trackId} {nameof(RunCloseFiles)} - file is empty no need to flush {fileToClose?.MediaFileName} ");
                    }
                    retries = 0;
                }
                catch (Exception ex)
                {
                    // An exception while flushing re-peeks the same file after 100 ms on the first
                    // two failures; on the third the flush is abandoned and control falls through
                    // to closing.
                    retries++;
                    if (retries == 3)
                    {
                        log.Write(LogLevel.Error, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid}  TrackId:{trackId} {nameof(RunCloseFiles)} - file {fileToClose?.MediaFileName} Abandon file - closeing");

                    }
                    else
                    {
                        log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid}  TrackId:{trackId} {nameof(RunCloseFiles)} - file {fileToClose?.MediaFileName} close error {ex.Message} - retry #{retries}");
                        log.Write(LogLevel.Verbose, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid}  TrackId:{trackId} {nameof(RunCloseFiles)} - file {fileToClose?.MediaFileName} close error {ex} - retry #{retries}");
                        await Task.Delay(100);
                        continue;
                    }
                }

   
                retries = 0;
                var finalizeOk = false;
                try
                {                  
                    log.Write(LogLevel.Debug, $"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid} TrackId:{trackId} {nameof(RunCloseFiles)} - close file {fileToClose?.MediaFileName} ");
                    var closeRes = CloseRes.Busy;
                    // Close is retried every second for as long as it reports Busy; a Failed
                    // result is logged but finalization is still attempted.
                    while ((closeRes = fileToClose.Close()) == CloseRes.Busy)
                    {
                        log.Warn($"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid} TrackId:{trackId} {nameof(RunCloseFiles)} - close file {fileToClose?.MediaFileName} is busy");
                        await Task.Delay(1000);
                    }
                    if (closeRes == CloseRes.Failed)
                    {
                        log.Error($"{nameof(BaseRecordingStrategy)} {fileToClose?.FileGuid} TrackId:{trackId} {nameof(RunCloseFiles)} - close file {fileToClose?.MediaFileName} failed");
                    }

                    finalizeOk = fileToClose.FinalizeFile();
                }
                catch (Exception ex)
                {
                    // A close or finalize exception is reported as a volume error for the file's
                    // volume; finalizeOk stays false so the file is pushed back as IsFault.
                    log.Write(ex, $"{nameof(BaseRecordingStrategy)} : {nameof(RunCloseFiles)} {nameof(fileToClose.FinalizeFile)} on [{fileToClose?.FileGuid} ] {fileToClose?.MediaFileName} failed");
                    onVolumeError?.Invoke(fileToClose.Descriptor.VolumeId);
                }
                finally
                {
                    // Dequeues the file that was just processed and returns its descriptor to the
                    // allocator with IsClose or IsFault depending on FinalizeFile.
                    if(flushQ.TryDequeue(out fileToClose))
                        fileAllocator.PushBackFile(fileToClose.Descriptor, finalizeOk ? FileUpdateState.IsClose : FileUpdateState.IsFault);
                    else
                        log.Warn($"Flush queue is empty after closing the file");
                }

                swWrite.Stop();
                // Raises an alert when one file's flush and close took longer than 10 seconds.
                if (swWrite.ElapsedMilliseconds > 10000)
                {
                    LogAlert($"**** Performance - {nameof(RunCloseFiles)} - {fileToClose?.FileGuid}  TrackId:{trackId} - " +
                        $"file {fileToClose?.MediaShortFileName}  elapse time {swWrite.ElapsedMilliseconds} exceeds ");
                }
            }
        }

        /// <summary>
        /// Hands a file to the background closer and returns without waiting for the close to
        /// finish.
        /// </summary>
        async Task CloseOneFile(IWritableFile file)
        {
            try
            {
                // Resetting the hour lets the next file take its hour from its own first written
                // frame.
                lastFileHour = NullHour;
                if (file == null)
                    return;
                log.Write(LogLevel.Verbose, $"{nameof(BaseRecordingStrategy)} TrackId:{trackId} -  {file?.FileGuid} CloseFileAsync {file?.MediaShortFileName}");
                // Polls every 500 ms until the previous file has left flushQ, which keeps closes
                // serialized and in order.
                while (flushQ.TryPeek(out var x))
                {
                    log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} TrackId:{trackId} - {file?.FileGuid} CloseFileAsync {file?.MediaFileName} close is blocked state ");
                    await Task.Delay(500);
                }
                flushQ.Enqueue(file);
                // The closing task is not awaited; after termination it signals
                // terminationResetEvent, which Dispose waits on.
                Task.Run(async () =>
                {
                    await RunCloseFiles();
                    if(isTerminated)
                        terminationResetEvent.Set();
                }).LogIfFault(LogLevel.Warn, "BaseRecordingStrategy - RunCloseFiles");
            }
            catch (Exception ex)
            {
                log.Write(ex);
                log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} TrackId:{trackId} - {file?.FileGuid} CloseFileAsync failed {file?.MediaFileName} ,ex:{ex.Message}");
            }
        }

        /// <summary>
        /// Set only by the close task started after termination; Dispose waits on it for at most 5
        /// seconds.
        /// </summary>
        private ManualResetEvent terminationResetEvent = new ManualResetEvent(false);
        private Stopwatch swWrite = new Stopwatch();

        void LogAlert(string msg)

        {
            log.Write(LogLevel.Alert, msg);
        }

       
        /// <summary>
        /// Producer side, called per incoming frame; it never blocks and only enqueues, drops or
        /// filters frames.
        /// </summary>
        public void OnFrame(Frame frame)
        {
            if (frame.Type.HasFlag(FrameType.I))
            {
                log.Verbose($"{nameof(BaseRecordingStrategy)} onFrame. First frame of TrackId:{trackId}");
            }

            // Restores the flow context captured at construction so logging from this caller is
            // tied to the recording flow.
            FlowContext.SetFlow(flowContextId);
            if (isTerminated)
            {
                log.Write(LogLevel.Alert, $"{nameof(BaseRecordingStrategy)} onFrame TrackId:{trackId} -  receive Frame after AbortRecording");
                return;
            }
            // Frames without a timestamp are dropped; like queue-full drops, this resets
            // contiguesMarker, whose state SetOnce uses to stamp ContiguesTime on the next
            // enqueued frame.
            if (frame.Time == DateTime.MinValue)
            {
                verboseLog.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} onFrame ===============>>>>> " +
                                $"Recording TrackId:{trackId} drop bad frames <<<<<<===============");
                contiguesMarker.Reset();
                return;
            }
            if (framesQ.IsFull)
            {
                verboseLog.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} onFrame ===============>>>>> " +
                $"Recording TrackId:{trackId} drop frames <<<<<<=============== ");
                contiguesMarker.Reset();
                return;
            }
            // Between QLowThreshold and full capacity only key frames are queued, so the writer
            // can catch up; non-key frames are silently discarded here.
            if (framesQ.Count > QLowThreshold)
            {
                verboseLog.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)} onFrame ===============>>>>>  Recording TrackId:{trackId} Write Only key frames <<<<<<=============== {framesQ.Count}");
                if (frame.IsKeyFrame)
                {
                    frame.ContiguesTime = contiguesMarker.SetOnce(frame.Time, frame.ContiguesTime);
                    perfCounter.framesQueuePerfCounter.Update(framesQ.Count);
                    framesQ.TryEnqueueAndSignal(frame);
                }
            }

            else
            {
                frame.ContiguesTime = contiguesMarker.SetOnce(frame.Time, frame.ContiguesTime);
                perfCounter.framesQueuePerfCounter.Update(framesQ.Count);
                framesQ.TryEnqueueAndSignal(frame);
            }
        }

        /// <summary>
        /// Shared source of the random jitter before each flush attempt in RunCloseFiles.
        /// </summary>
        private static Random rand = new Random();

        /// <summary>
        /// Waits one second per failed allocation; storageFaultCount passes 3 on the fourth
        /// consecutive failure, and onStorageError then fires on every further failure until an
        /// allocation succeeds and resets the count.
        /// </summary>
        async Task HandleFileAllocationFault()
        {
            log.Write(LogLevel.Error, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)} : Allocate on track {trackId} no file found ,retry:{storageFaultCount + 1}");
            await Task.Delay(1000);
            storageFaultCount++;
            if (storageFaultCount > 3)
            {
                onStorageError?.Invoke();
            }
        }

        /// <summary>
        /// Single consumer of framesQ; each pass closes a file that was marked for closing, waits
        /// for frames, ensures a file is open, then tries to append the head frame.
        /// </summary>
        async Task AsyncHandleRecordingFrames()
        {
            IWritableFile file = null;
            while (true)
            {
                try
                {
                    try
                    {
                        // == Close handle == 
                        if (file != null)
                        {
                            // A file is closed once TryAppendFrame or HandleWriteException has set
                            // a closing status, or on termination.
                            if (file.FileStatus.HasFlag(FileStatusType.NotWritten_Closing)
                                || file.FileStatus.HasFlag(FileStatusType.AppendError_Closing) || isTerminated)
                            {
                                await CloseOneFile(file);
                                file = null;
                                CurrentFile = null;
                            }
                        }
                        if(isTerminated)
                        {
                            log.Write(LogLevel.Info, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)} recording on {trackId} was stoped");
                            break;
                        }
                        // Peek leaves the frame in the queue; it is removed only by ReleaseFrame,
                        // which lets a failed append retry the same frame.
                        if (!framesQ.TryPeek(out var frame))
                        {
                            // When no frame arrives within flushBufferTimeOut the open file is
                            // still given its timed flush so idle data reaches storage.
                            var signaled = await framesQ.BlockAsync(flushBufferTimeOut);
                            FlowContext.SetFlow(flowContextId);

                            // == Flush handle == 
                            // No signal: Timeout - 
                            // Flush file after 2 minutes event if it's not been get Termmination from container
                            if (!signaled && file != null)
                            {
                                await file.FlushFileOnTimeOut(flushBufferTimeOut);
                            }

                            continue;
                        }
                        if (file == null)
                        {
                            // The pre-event flag passed to the allocator comes from the type of
                            // the last frame written, not from the frame now waiting.
                            file = this.AllocateNextFile(lastFrameType.HasFlag(FrameType.FirstFrame));
                            if (file == null)
                            {
                                await HandleFileAllocationFault();
                                continue;
                            }
                            // A successful allocation clears the consecutive allocation-failure
                            // count.
                            storageFaultCount = 0;
                            try
                            {
                                file.OpenForWriting(perfCounter.fileUsagePerfCounter, perfCounter.framesInFilePerfCounter);
                            }
                            catch(Exception ex)
                            {
                                log.Write(ex, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)} : {nameof(file.OpenForWriting)} - {file?.FileGuid} on track {trackId} fail");
                                // If opening fails, the file is marked for closing so the next
                                // pass hands it to the closer and allocates another one.
                                file.FileStatus = FileStatusType.AppendError_Closing;
                                await Task.Delay(1000);
                                continue;
                            }
                            CurrentFile = file;
                        }
                        if (await TryAppendFrame(file, frame))
                        {
                            // Write OK
                            if (FaultCount > 0)
                            {
                                FaultCount = 0;
                            }
                            // The IO fault counter is only cleared once the file reports it was
                            // actually opened.
                            if (file.FileWasOpened && ioFaultCount > 0)
                            {
                                ioFaultCount = 0;
                            }
                            // == Flush handle == 
                            await file.FlushFileOnTimeOut(flushBufferTimeOut);
                        }
                        else
                        {
                            log.Write(LogLevel.Verbose, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)} : {file?.FileGuid} {nameof(TryAppendFrame)} on track {trackId} return false");
                        }
                    }
                    // unwrap aggregate exceptions 
                    catch (AggregateException io)
                    {
                        // Rethrowing the inner exception lets the typed handlers below see the
                        // real cause.
                        throw io.InnerException;
                    }
                }
                catch (BadFrameException badFrame)
                {
                    // Bad frame
                    log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)}  - {file?.FileGuid} Ignore Bad frame on TrackId={trackId} {badFrame.Message}");
                    // A bad frame is released so it is not retried, then the loop pauses one
                    // second.
                    framesQ.ReleaseFrame();
                    await Task.Delay(1000);
                }
                catch (RecordingQueueWasDisposedException recAborted)
                {
                    log.Write(LogLevel.Info, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)}  - {file?.FileGuid} Recording on TrackId={trackId} was stoped {recAborted.Message}");
                }
                catch (RecordingNoStorageException nostorage)
                {
                    // No frame is released here, so the same frame is retried after the 5 second
                    // pause.
                    log.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)}  - {file?.FileGuid}  RecordingNoStorage on TrackId={trackId} {nostorage.Message}");
                    await Task.Delay(5000);
                }
                catch (RecordingBufferException ex)
                {
                    log.Write(LogLevel.Error, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)}  {file?.FileGuid} RecordingBufferException on TrackId={trackId}, Buffer Size:{ex?.BufferSize} Frame Size:{ex?.FrameSize}");
                    // A frame that does not fit the write buffer is released and skipped.
                    framesQ.ReleaseFrame();
                    await Task.Delay(5000);
                }
                catch (Exception ex)
                {
                    // Any other failure, including the IOException from a write error, marks the
                    // current file for closing and may raise a volume error.
                    await Task.Delay(2000);
                    HandleWriteException(file, ex);
                }
            }

            log.Write(LogLevel.Info, $"{nameof(BaseRecordingStrategy)}-{nameof(AsyncHandleRecordingFrames)} - {nameof(AsyncHandleRecordingFrames)} - {file?.FileGuid} Recording on TrackId={trackId} done !!!");

        }

        /// <summary>
        /// Exposes the strategy itself as its interval controller.
        /// </summary>
        public IRecordingIntervalController IntervalController { get { return this; } }

        public void SetIntervalStarted(DateTime frameTime)
        {
            SetStreamingStatus(true, frameTime);
        }

        /// <summary>
        /// Uses the time of the last written frame as the end of the streaming interval.
        /// </summary>
        public void SetIntervalCompleted()
        {
            SetStreamingStatus(false, lastFrameTime);
        }

        /// <summary>
        /// Notifies the publisher only on a real change of state; the comparison happens outside
        /// the lock, so the lock only serializes the update and its notification.
        /// </summary>
        private void SetStreamingStatus(bool streamingStatus, DateTime frameTime)
        {
            if (isStreamingNow != streamingStatus)
            {
                lock (locker)
                {
                    isStreamingNow = streamingStatus;
                    publisher?.NotifyRecordingIntervalState(trackInfo.MediaType, trackInfo.SourceUuid,
                                                                          frameTime, streamingStatus);
                }
            }
        }
     
        object locker = new object();
        /// <summary>
        /// Returns true when the frame was handled (written, or left in place because the file is
        /// full) and false when the caller should just loop again; frames are released only on a
        /// successful write or a discard.
        /// </summary>
        private async Task<bool> TryAppendFrame(IWritableFile file, Frame frame)
        {
            if (file == null)
            {
                log.Write(LogLevel.Warn, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} file is null");
                return false;


            }
            if (frame == null)
            {
                log.Write(LogLevel.Warn, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} frame is null");
                return false;
            }

            // The first frame seeds the contiguous time so it is not counted as a stream change.
            if (lastFrameContiguesTime == DateTime.MinValue)
            {
                lastFrameContiguesTime = frame.ContiguesTime;
            }


            if (isStreamingNow && frame.ContiguesTime != this.lastFrameContiguesTime)
            {
                log.Write(LogLevel.Info,
                $"WriteFrameToFile[track={trackInfo.TrackId}]: new ContiguousTime[{frame.TimeLineSequence}.{frame.ContiguesTime.ToString(FilesUtils.TimeFormat)}] <> Prev[{lastFrameContiguesTime.ToString(FilesUtils.TimeFormat)}]");

            }



            // Offset from the previous written frame in milliseconds; 0 for the first frame.
            var timeOffset = lastFrameTime == DateTime.MinValue ? 0 : (frame.Time - lastFrameTime).TotalMilliseconds;

            if (timeOffset < -TimeGoBackThreashold)
            {
          
                log.Write(LogLevel.Warn, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} TrackId:{trackId} - {file?.FileGuid} Time jump backward: {lastFrameTime:hh:mm:ss.fff} -> {frame.Time:hh:mm:ss.fff}");
                // Large jump 
                if (frame.RefCount == 0)
                {
                    log.Write(LogLevel.Warn, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} TrackId:{trackId} - {file?.FileGuid} Bad frame(no ref-count): Discarded");
                    framesQ.ReleaseFrame();
                    return false;
                }
                else
                {
                    // Change file
                    lastFrameTime = frame.Time;
                    file.SetFlag(FileFlags.TimeJump);
                    file.FileStatus = FileStatusType.AppendError_Closing;
                    timeSequenceManager.IncrementSequence();
                    return false;
                }
            }
            else if (timeOffset < 0)
            {
                verboseLog.Write(LogLevel.Warn, $"{nameof(BaseRecordingStrategy)}-{nameof(TryAppendFrame)} TrackId:{trackId} - fix time Time jump backward: {lastFrameTime:hh:mm:ss.fff} -> {frame.Time:hh:mm:ss.fff} sq:{frame.FrameSequence}  streamChanged={frame.ContiguesTime != lastFrameContiguesTime}");
                // A small backward step is patched: with the last frame at 10:00:05.000 and this
                // one at 10:00:02.000 (offset -3000 ms), the frame is rewritten to 10:00:05.010.
                frame.Time = lastFrameTime + TimeSpan.FromMilliseconds(10);
            }

            if (lastFileHour != NullHour)
            {
                if (lastFileHour != frame.Time.Hour)
                {
                    // A file may run up to two minutes into the next hour: with lastFileHour 13, a
                    // frame at 14:01 gives 13:59 and stays, while 14:03 gives 14:01 and forces a
                    // new file.
                    var midTimeFile = frame.Time - TimeSpan.FromMinutes(2);
                    if(lastFileHour != midTimeFile.Hour)
                    {
                        log.Write(LogLevel.Info, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} TrackId:{trackId} - {file?.FileGuid} Recording hour is {lastFileHour}, frame time is {frame.Time.ToString(FilesUtils.TimeFormat)} switch to new file.");
                        // The frame is not released, so it becomes the first frame of the next
                        // file.
                        file.FileStatus = FileStatusType.AppendError_Closing;
                        return false;
                    }

                }
            }
            SetIntervalStarted(frame.Time);
            // Change flags are computed before the last* fields are overwritten below, and any one
            // of them makes the file record a media state change.
            var contigesChanged = lastFrameContiguesTime != frame.ContiguesTime;
            var SequenceChanged = lastTimeSequence != timeSequenceManager.Sequence;
            var recordingVolumeChanged = lastRecordingVolumeId != file.Descriptor.VolumeId;
            lastFrameType = frame.Type;
            lastFrameTime = frame.Time;
            lastFrameContiguesTime = frame.ContiguesTime;
            lastRecordingVolumeId = file.Descriptor.VolumeId;
            // The frame is stamped with the current timeline sequence, which is also remembered
            // for the next comparison.
            lastTimeSequence = frame.TimeLineSequence = timeSequenceManager.Sequence;


            // ChangeMediaState if Append only if there is one ( performance )
            var wrRes = file.TryAppendFrame(frame, contigesChanged || SequenceChanged || recordingVolumeChanged);
            switch (wrRes)
            {
                case WriteRes.WrittenBuffer:
                case WriteRes.Success:
                    // Only a successful write fixes the hour of the file and updates the reported
                    // start and end times.
                    if (lastFileHour == NullHour)
                        lastFileHour = frame.Time.Hour;

                    // initialize variables for state reports
                    if (startTime == DateTime.MinValue)
                        this.startTime = frame.Time;
                    this.endTime = frame.Time;

                    // Bit rate is fed with the frame size in bits, then the frame is removed from
                    // the queue.
                    bitRateStatistics.SetBits(frame.Time, frame.Size * 8);
                    framesQ.ReleaseFrame();
                    {
                        var srcType = (trackInfo.MediaType == MediaType.InVideo) ? SourceType.VideoTrack : SourceType.AudioTrack;
                        // The New notification goes out once when the track was created by this
                        // strategy; otherwise firstFrame.IsFirstTime decides whether a Changed
                        // notification is sent.
                        if (notifyNewTrack)
                        {
                            notifyNewTrack = false;
                            publisher?.NotifyRecordingTrack(srcType, trackInfo.SourceId, JALNOBEX.Common.Events.EventOperation.New);
                        }
                        else if (firstFrame.IsFirstTime())
                        {
                            publisher?.NotifyRecordingTrack(srcType, trackInfo.SourceId, JALNOBEX.Common.Events.EventOperation.Changed);
                        }
                    }
                    break;


                case WriteRes.Busy:
                    verboseTrackBusyLog.Write(LogLevel.Warn, $"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} {file?.FileGuid} TrackId:{trackId} - file is busy");
                    // A busy file is retried with the same frame after 30 ms.
                    await Task.Delay(30);
                    return false;

                case WriteRes.Full:
                    // Returning true here still leaves the frame queued; the file is closed on the
                    // next pass and the frame is written to a new one.
                    file.FileStatus = FileStatusType.NotWritten_Closing;
                    break;

                case WriteRes.IOError:
                case WriteRes.OpenIOError:
                    throw new IOException($"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} {file?.FileGuid} TrackId:{trackId} - Error write buffer");
                case WriteRes.Failed:
                    throw new Exception($"{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy)}-{nameof(JALNOBEX.Recording.Manager.BaseRecordingStrategy.TryAppendFrame)} {file?.FileGuid} TrackId:{trackId} - WriteFrameToFile, Error write to file");
                case WriteRes.BufferError:
                    throw new RecordingBufferException(frame.Size, FilesUtils.BufferSize);
            }
            return true;
        }

        /// <summary>
        /// Marks the file for closing and counts faults per call; the volume comes from a
        /// VolumeException when present, else from the file.
        /// </summary>
        private void HandleWriteException(IWritableFile file, Exception ex)
        {
            try
            {
                log.Write(LogLevel.Error, $"{nameof(HandleWriteException)} - {file?.FileGuid}  Exception on TrackId={trackId} Retry={ioFaultCount}");

                var volumeId = Guid.Empty;
                if (ex != null) // Check for VolumeId
                {
                    if (ex is VolumeException volumeEx)
                        volumeId = volumeEx.VolumeId;
                }
                if (file != null)
                {
                    volumeId = volumeId == Guid.Empty ? file.Descriptor.VolumeId : volumeId;
                    log.Write(LogLevel.Warn, $"{nameof(HandleWriteException)} TrackId:{trackId} WriteFrameToFile - {file?.FileGuid} Failed volumeId {volumeId} with IOException ex:{ex?.Message} retry {ioFaultCount}");
                    file.FileStatus = FileStatusType.AppendError_Closing;
                }

                if (volumeId != Guid.Empty)
                {
                    // With Max_IO_Faults 5, calls one to four only count; the fifth resets the
                    // count to zero and raises onVolumeError for that volume.
                    if (++ioFaultCount < Max_IO_Faults)
                        return;

                    ioFaultCount = 0;
                    log.Write(LogLevel.Warn, $"{nameof(HandleWriteException)} TrackId:{trackId} WriteFrameToFile - volumeId {volumeId} error invoked");
                    onVolumeError?.Invoke(volumeId);
                }
            }
            catch (Exception ex1)
            {
                // Errors while handling a write error are only logged, so the writer loop keeps
                // running.
                var st = new StackTrace().ToString();
                log.Write(LogLevel.Error, $"{nameof(HandleWriteException)} : {nameof(HandleWriteException)} {trackId} - {st}");
                log.Write(LogLevel.Error, $"{nameof(HandleWriteException)} : {nameof(HandleWriteException)} ST {trackId} - {ex1.StackTrace}");
            }
        }

        /// <summary>
        /// The given completion source is completed with true at the end of Dispose.
        /// </summary>
        public void SetShutdownTaskCompletion(TaskCompletionSource<bool> taskComp)
        {
            shutdownTaskCompletion = taskComp;
        }

        public void Dispose()
        {
            // Interval completion is reported before termination so listeners see streaming stop
            // at the last frame time.
            SetIntervalCompleted();
            // Once set, OnFrame rejects frames and the writer loop closes its file and exits.
            isTerminated = true;
            log.Write(LogLevel.Debug, $"{nameof(BaseRecordingStrategy)} TrackId:{trackInfo.TrackId} - AbortRecording");
            framesQ.Dispose();
            // Waits up to 5 seconds for the final close; when no file was open at termination
            // nothing sets the event and the full 5 seconds elapse.
            terminationResetEvent.WaitOne(5000);
            startTime = DateTime.MinValue;
            endTime = DateTime.MinValue;
            // Counters are zeroed before they are disposed so their last reported values are
            // empty.
            perfCounter.framesQueuePerfCounter.Update(0);
            perfCounter.framesInFilePerfCounter.Update(0);
            perfCounter.fileUsagePerfCounter.Update(0);
            perfCounter.fileUsagePerfCounter.Dispose();
            perfCounter.framesInFilePerfCounter.Dispose();
            perfCounter.framesQueuePerfCounter.Dispose();

            shutdownTaskCompletion?.TrySetResult(true);
        }
    }
}
