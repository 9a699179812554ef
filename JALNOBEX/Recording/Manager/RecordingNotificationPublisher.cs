/*
 * Builds system events about recording state, recording intervals, stream failures and track
 * changes, and submits them to the shared publisher resolved when the object is created. The first
 * three map VIDEO to a video track source, AUDIO to an audio track source, and any other media
 * type to Unknown. They send ON/OFF events whose state and KeepLastState follow the given flag,
 * while track notices are always active pulses.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingNotificationPublisher
    {
        private SystemEventPubSub notificationPublisher;

        public RecordingNotificationPublisher()
        {
            notificationPublisher = TenantLocator.Resolve<SystemEventPubSub>();
        }

        /// <summary>
        /// Publishes whether a recording is active. A media type other than video or audio maps to
        /// SourceType.Unknown.
        /// </summary>
        public void NotifyRecordingState(MediaType recordingMediaType, string recordingSourceUuid,
            DateTime changeTime, bool recordingState)
        {
            SourceType sourceType;
            switch (recordingMediaType)
            {
                case MediaType.VIDEO:
                    sourceType = SourceType.VideoTrack;
                    break;
                case MediaType.AUDIO:
                    sourceType = SourceType.AudioTrack;
                    break;
                default:
                    sourceType = SourceType.Unknown;
                    break;
            }

            // new Guid throws a FormatException when recordingSourceUuid is not a valid GUID
            // string, so nothing is published in that case.
            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.New,
                EventType = EventType.Recording,
                Time = changeTime,
                EventMode = EventMode.ONOFF,
                SourceType = sourceType,
                SourceId = new Guid(recordingSourceUuid),
                KeepLastState = recordingState,
                EventState = recordingState ? EventState.Active : EventState.Inactive,
                Scope = EventScope.System,
                OriginType = OriginType.NVR
            };
            notificationPublisher.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Same as NotifyRecordingState but with the RecordingInterval event type, so interval
        /// changes can be told apart from the recording being active.
        /// </summary>
        public void NotifyRecordingIntervalState(MediaType recordingMediaType, string recordingSourceUuid,
            DateTime changeTime, bool recordingIntervalState)
        {
            SourceType sourceType;
            switch (recordingMediaType)
            {
                case MediaType.VIDEO:
                    sourceType = SourceType.VideoTrack;
                    break;
                case MediaType.AUDIO:
                    sourceType = SourceType.AudioTrack;
                    break;
                default:
                    sourceType = SourceType.Unknown;
                    break;
            }

            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.New,
                EventType = EventType.RecordingInterval,
                Time = changeTime,
                EventMode = EventMode.ONOFF,
                SourceType = sourceType,
                SourceId = new Guid(recordingSourceUuid),
                KeepLastState = recordingIntervalState,
                EventState = recordingIntervalState ? EventState.Active : EventState.Inactive,
                Scope = EventScope.System,
                OriginType = OriginType.NVR
            };

            notificationPublisher.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Publishes a stream failure as ON/OFF: true marks the failure active and false clears it.
        /// </summary>
        public void NotifyRecordingFailureChange(MediaType mediaType, Guid sourceId, bool failureStatus)
        {
            SourceType sourceType;
            switch (mediaType)
            {
                case MediaType.VIDEO:
                    sourceType = SourceType.VideoTrack;
                    break;
                case MediaType.AUDIO:
                    sourceType = SourceType.AudioTrack;
                    break;
                default:
                    sourceType = SourceType.Unknown;
                    break;
            }

            // This event sets no Time and takes the source id as a Guid, so no string parsing
            // happens here.
            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.New,
                EventType = EventType.RecordingStreamFailure,
                KeepLastState = failureStatus,
                SourceType = sourceType,
                SourceId = sourceId,
                Scope = EventScope.System,
                EventMode = EventMode.ONOFF,
                EventState = failureStatus ? EventState.Active : EventState.Inactive,
                OriginType = OriginType.NVR
            };

            notificationPublisher.SubmitItem(systemEvent);
        }

        /// <summary>
        /// A pulse event carrying the given operation; it sets no OriginType, Time or
        /// KeepLastState.
        /// </summary>
        public void NotifyRecordingTrack(SourceType sourceType, Guid sourceId, EventOperation type)
        {
            notificationPublisher.SubmitItem(new SystemEvent
            {
                EventType = EventType.RecordingTrack, SourceType = sourceType, Operation = type, SourceId = sourceId,
                EventState = EventState.Active, EventMode = EventMode.PULSE, Scope = EventScope.System
            });
        }
    }


}
