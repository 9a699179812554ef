/*
 * Turns device status events into suspend and resume requests for every recording stored for that
 * device. Initialize subscribes to the event distributor; each DeviceStatus event loads the
 * device's recordings from the database and raises one event per recording with the OFFLINE
 * reason.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingDeviceStateMonitor : BaseRecordingMonitor
    {
        ILogger log;

        public RecordingDeviceStateMonitor()
        {
        }

        void OnNewEvent(SystemEvent systemEvent)
        {
            // Event types other than DeviceStatus are ignored.
            switch (systemEvent.EventType)
            {
                case EventType.DeviceStatus:
                    // The event's state value is cast straight to DeviceStates.
                    OnDeviceState(systemEvent.SourceId, (DeviceStates)systemEvent.EventState);
                    break;
            }
        }

        

        public override void Initialize()
        {
            EventDistributer distributor = TenantLocator.Resolve<EventDistributer>();
            // Each call to Initialize registers under a new random subscriber id.
            Guid subscriberId = Guid.NewGuid();
            distributor.RegisterNoAggrigate(subscriberId, OnNewEvent);


            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            
        }

        private void OnDeviceState(Guid deviceId, DeviceStates state)
        {
            try
            {
                DBRecording dBRecording = new DBRecording();
                var recordings = dBRecording.GetAllRecordingByDevice(deviceId);
                foreach (var recording in recordings)
                {
                    // Any state with the Online flag set resumes the recording; every other state
                    // suspends it.
                    if (state.HasFlag(DeviceStates.Online))
                    {
                        log.Info(string.Format("RecordingDeviceStateMonitor - OnDeviceState, recordingId:{0} deviceId:{1}, state:{2}", recording.Id, deviceId, state));
                        ResumeRecording(recording.Id, SuspendReason.OFFLINE);
                    }
                    else
                    {
                        log.Info(string.Format("RecordingDeviceStateMonitor - OnDeviceState, recordingId:{0} deviceId:{1}, state:{2}", recording.Id, deviceId, state));
                        SuspendRecording(recording.Id, SuspendReason.OFFLINE);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Warn(string.Format("RecordingDeviceStateMonitor - OnDeviceState, Error deviceId:{0}, state:{1} ex:{2}", deviceId, state, ex.Message));
                log.Verbose(string.Format("RecordingDeviceStateMonitor - OnDeviceState, Error deviceId:{0}, state:{1} ex:{2}", deviceId, state, ex));
            }
        }
    }
}
