/*
 * Keeps one MediaStream per profile and forwards frames only from the current stream. It marks the
 * first frame after each start and tags every frame with the encoding type. SwitchStream starts
 * the target stream and queues it. The swap happens in onFrameResolve on that stream's first key
 * frame, and the old stream is stopped in the background. A one-shot timer, armed by StartStream
 * and re-armed from its own callback, checks a flag set by each forwarded frame. It reports loss
 * once through the publisher and onSignalLoss, and reports regain when frames return.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Trace;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager
{
    /// <summary>
    /// Retrieve media (Audeo & video streams and nofify when has failuer
    /// </summary>
    public class MediaListener: IDisposable
    {
        private readonly ILogger log;

        private BaseGateway gwMgr;
        private MediaType mediaType;
        private MediaStream currentStream;
        private int framePoolSize;
        private int encodingType;

        private bool isFirstFrame = true;
        Timer timeOutTimer;

        /// <summary>
        /// recording manager call it when signal lost (NVD down, camera diconnected..)
        /// </summary>
        public event Action onSignalLoss;

        /// <summary>
        /// Set for every forwarded frame and cleared by each timer tick, so a tick that finds it
        /// false saw no frame in the last period.
        /// </summary>
        bool frameFoundDurtyflag;

        RetryByInterval retryByInterval;

        /// <summary>
        /// Starts false because the constructor reports the stream as regained, so the first silent
        /// period always reports a loss.
        /// </summary>
        bool streamFailure;

        /// <summary>
        /// Streams that have been started but not yet taken over, in request order; only the head
        /// can take over.
        /// </summary>
        ConcurrentQueue<MediaStream> switchStreamToQ = new ConcurrentQueue<MediaStream>();

        readonly long flowContextId;

        Guid providerId;

        ConcurrentDictionary<Guid, MediaStream> streams
            = new ConcurrentDictionary<Guid, MediaStream>();

        object timerLock = new object();
        /// <summary>
        /// Watchdog period in milliseconds, used both to arm and to re-arm the one-shot timer.
        /// </summary>
        long noStreamTimeOut = 3000; //3 seconds

        /// <summary>
        /// Frame from low stream or HD
        /// </summary>
        public event Action<Frame> onFrame;

        private Action<StreamDescribeData> descriptionHandlers;

        private bool watchdogActive;

        public event Action<StreamDescribeData> onDescription
        {
            // A new handler goes to the current stream only; SwitchStream adds it to a stream when
            // that stream becomes a switch target.
            add
            {
                lock (currentLocker)
                {
                    descriptionHandlers += value;
                    currentStream.onDescription += value;
                }
            }
            // Removal walks every known stream, since a handler may still be attached to a stream
            // that was switched away from.
            remove
            {
                lock (currentLocker)
                {
                    descriptionHandlers -= value;
                    foreach (var stream in streams.Values)
                    {
                        stream.onDescription -= value;
                    }
                }
            }
        }


        public MediaListener(BaseGateway gwMgr, RecordingNotificationPublisher publisher, Guid profileId, Guid sourceId, Guid providerId, MediaType mediaType, int framePoolSize, int encodingType)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            
            this.providerId = providerId;

            this.gwMgr = gwMgr;

            this.mediaType = mediaType;

            this.framePoolSize = framePoolSize;

            this.encodingType = encodingType;
            
            currentStream = new MediaStream(gwMgr, profileId, mediaType, framePoolSize, providerId);

            currentStream.onFrame += onFrameResolve;

            streams[profileId] = currentStream;

            retryByInterval = new RetryByInterval(new TimeSpan(0, 0, 0, 10), 2);

            flowContextId = FlowContext.GetFlow();
            
            NotifyStreamRegain(publisher, profileId, sourceId);

            // Created disabled; nothing fires until StartStream arms it.
            timeOutTimer = new Timer((o) =>
            {
                // No frame since the last tick: loss is reported only on the first such tick, and
                // repeated silent ticks stay quiet until frames come back.
                if (!frameFoundDurtyflag)
                {
                    if (!streamFailure)
                    {
                        streamFailure = true;

                        NotifyStreamLoss(publisher, profileId, sourceId);

                        onSignalLoss?.Invoke();
                    }
                }
                else
                {
                    // Frames arrived, so a previous loss turns into a regain notice and the flag
                    // is cleared for the next period.
                    if (streamFailure)
                    {
                        streamFailure = false;

                        NotifyStreamRegain(publisher, profileId, sourceId);
                    }

                    frameFoundDurtyflag = false;
                }
         
                try
                {
                    // Re-arms only while the watchdog is active, so a tick racing with StopStream
                    // cannot restart the timer; after Dispose the null timer is skipped.
                    lock (timerLock)
                    {
                        if (watchdogActive)
                            timeOutTimer?.Change(noStreamTimeOut, Timeout.Infinite);
                    }
                }
                catch (Exception)
                {
                }

            }, null, Timeout.Infinite, Timeout.Infinite);
        }



        private void NotifyStreamRegain(RecordingNotificationPublisher publisher, Guid profileId, Guid sourceId)
        {
            FlowContext.SetFlow(flowContextId);

            log.Write(LogLevel.DEBUG, string.Format("MediaListener- Recording stream Restored, {0} sourceId:{1} ,profile:{2}", mediaType, sourceId, profileId));

            publisher.NotifyRecordingFailureChange(mediaType, sourceId,false);
        }

        private void NotifyStreamLoss(RecordingNotificationPublisher publisher, Guid profileId, Guid sourceId)
        {
            FlowContext.SetFlow(flowContextId);

            log.Write(LogLevel.ERROR, string.Format("MediaListener- Recording Sream was lost,{0} sourceId:{1} ,profile:{2}", mediaType, sourceId, profileId));

            publisher.NotifyRecordingFailureChange(mediaType, sourceId,true);

        }

        public void StartStream()
        {
            // Resetting here makes the next forwarded frame from the current stream carry
            // FirstFrame again after every restart.
            isFirstFrame = true;

            currentStream.StartStream();

            lock (timerLock)
            {
                // A null timer means the listener was disposed, so the watchdog stays off.
                if (timeOutTimer == null)
                    return;

                watchdogActive = true;

                timeOutTimer?.Change(noStreamTimeOut, Timeout.Infinite);
            }
        }

        public void StopStream()
        {
            currentStream.StopStream();

            lock (timerLock)
            {
                // Cleared under the same lock the callback uses, so a running tick will not re-arm
                // after this.
                watchdogActive = false;

                timeOutTimer?.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Restart stream
        /// </summary>
        public void RestartStream()
        {
            StopStream();

            StartStream();

        }

        public void UpdateStreamsReciver()
        {
            currentStream.UpdateStream();
        }

        object currentLocker = new object();

        object switchLocker = new object();
        /// <summary>
        /// Switch to the stream of the given profile
        /// </summary>
        /// <param name="profileId"></param>
        public void SwitchStream(Guid profileId)
        {
            // Asking for the profile already in use does nothing.
            lock (currentLocker)
            {
                if (currentStream.ProfileId == profileId)
                    return;
            }

            MediaStream stream = null;

            lock (switchLocker)
            {
                // Streams are kept per profile and reused, so each profile gets one MediaStream
                // and one onFrameResolve subscription.
                if (!streams.ContainsKey(profileId))
                {
                    stream = new MediaStream(gwMgr, profileId, mediaType, framePoolSize, providerId);

                    stream.onFrame += onFrameResolve;

                    streams[profileId] = stream;
                }
                else
                {
                    stream = streams[profileId];
                }

                // Queued before StartStream so its first frames are already recognised as coming
                // from the switch target.
                switchStreamToQ.Enqueue(stream);

            }
            lock (currentLocker)
            {
                if (descriptionHandlers != null)
                    stream.onDescription += descriptionHandlers;
            }

            // The old stream keeps delivering until this one produces a key frame, so viewers see
            // no gap; earlier frames from it are dropped in onFrameResolve.
            stream.StartStream();
        }


        private void onFrameResolve(MediaStream sender, Frame frame)
        {
            //Check if this is the switch to steam
            if (switchStreamToQ?.Count > 0)
            {
                MediaStream switchedTo = null;

                switchStreamToQ.TryPeek(out switchedTo);

                // Only a key frame from the head of the queue triggers the swap, so the new stream
                // begins on a decodable frame.
                if (switchedTo == sender && frame.IsKeyFrame)
                {
                    switchStreamToQ.TryDequeue(out switchedTo);

                    lock (currentLocker)
                    {

                        FlowContext.SetFlow(flowContextId);
                        log.Write(LogLevel.DEBUG, "MediaListener: Switch {0} to {1}", currentStream.ProfileId, switchedTo.ProfileId);

                        //If swithed in meantime            
                        var streamToStop = currentStream;

                        // Every description handler is detached from the outgoing stream;
                        // SwitchStream already attached them to the incoming one.
                        if (descriptionHandlers != null)
                        {
                            foreach (Action<StreamDescribeData> handler in descriptionHandlers.GetInvocationList())
                            {
                                streamToStop.onDescription -= handler;
                            }
                        }
                        
                        // Stopping runs on a separate task so this frame callback is not held up
                        // while the old stream shuts down.
                        Task.Run(() =>
                        {
                            streamToStop.StopStream();
                        }).LogIfFault(LogLevel.ERROR, "MediaListener - onFrameResolve");

                        currentStream = switchedTo;

                    }
                }
            }

            lock (currentLocker)
            {
                // Frames from streams that are not current, including a switch target before its
                // key frame, are discarded here.
                if (onFrame != null && sender == currentStream)
                {
                    if (isFirstFrame)
                    {
                        isFirstFrame = false;
                        frame.Type |= FrameType.FirstFrame;
                    }

                    frame.EncodingType = encodingType;

                    // Raised together with each forwarded frame so the watchdog counts only frames
                    // that actually reach subscribers.
                    frameFoundDurtyflag = true;
                    
                    onFrame(frame);
                }
            }
        }

       

        /// <summary>
        /// Frame box will be dipsosed
        /// </summary>
        public void Dispose()
        {
            // Every stream ever created for a profile is disposed, not just the current one.
            foreach (var stream in streams.Values)
            {
                stream.Dispose();
            }

            lock (timerLock)
            {
                timeOutTimer.Change(noStreamTimeOut, Timeout.Infinite);

                timeOutTimer.Dispose();

                // Setting the field to null makes StartStream return early and stops the callback
                // from re-arming.
                timeOutTimer = null;
            }

            retryByInterval.Dispose();

            onFrame = null;

            onSignalLoss = null;
        }
    }
}
