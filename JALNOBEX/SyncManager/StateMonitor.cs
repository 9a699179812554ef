/*
 * Turns connection state changes into device state updates and sync runs. The constructor
 * subscribes the handler to the connection monitor's OnStateChange event, so each reported state
 * goes through ConnectionMonitor_OnStateChange. The handler compares the event with the last
 * recorded state and error, then either clears errors and marks the device offline, marks it
 * syncing, or runs the sync delegate and marks it ready. The recorded state and error are kept
 * across calls and are updated only at the end of a branch that finishes its work.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.SyncManager
{
    public class StateMonitor
    {
        private readonly ConnectionMonitor connectionMonitor;
        private readonly DeviceState deviceState;
        private readonly Func<Task> syncFunc;
        /// <summary>
        /// Code reported in place of ErrorCodes.NotAuthorized whenever an Online event carries that
        /// code.
        /// </summary>
        private readonly ErrorCodes unauthorizedErrorCode;
        /// <summary>
        /// Error recorded with the last handled event, after any NotAuthorized replacement; null
        /// means no error was recorded.
        /// </summary>
        private ErrorCodes? lastErrorCode;
        /// <summary>
        /// Errors removed from the device after a successful sync, before it is marked ready.
        /// </summary>
        private readonly ErrorCodes[] errorCodesOnReady;
        private readonly SyncMode syncMode;

        /// <summary>
        /// Starting at Online means a first Online event without an error changes nothing, while
        /// the first Offline or Operetional event is acted on.
        /// </summary>
        private MonitorState lastMonitorState = MonitorState.Online;

        public StateMonitor(ConnectionMonitor connectionMonitor, DeviceState deviceState, ErrorCodes unauthorizedErrorCode,
            Func<Task> syncFunc, ErrorCodes[] errorCodesOnReady, SyncMode syncMode = SyncMode.Single)
        {
            this.unauthorizedErrorCode = unauthorizedErrorCode;

            this.connectionMonitor = connectionMonitor;
            this.deviceState = deviceState;
            this.syncFunc = syncFunc;
            this.syncMode = syncMode;
            connectionMonitor.OnStateChange += ConnectionMonitor_OnStateChange;

            this.errorCodesOnReady = errorCodesOnReady;
        }

        private void ConnectionMonitor_OnStateChange(MonitorState monitorState, ErrorCodes? errorCode)
        {
            switch (monitorState)
            {
                
                case MonitorState.Offline:

                    // If we were Offline - ignore it.
                    if (lastMonitorState == MonitorState.Offline)
                    {
                        return;
                    }
                    // First time Offline - Clear ready and start communication error flags 
                    // and remove all errors other then errors that are set in device connection state (as communication errors) 
                    // and set communication state device error flag.
                    deviceState.RemoveAllErrors(false);
                    deviceState.SetState(DeviceStates.Offline);
                    lastMonitorState = monitorState;
                    lastErrorCode = errorCode;
                    break;

                case MonitorState.Online:
                    
                    // While staying Online, device errors change only when a different error
                    // arrives, and they are cleared when the error goes away. Example: last error
                    // null, event carries code X, so errors are replaced and Syncing is set with
                    // X; a later event with null calls RemoveAllErrors(true).
                    if (lastMonitorState == MonitorState.Online)
                    {
                        if (errorCode != null)
                        {
                            if (lastErrorCode != errorCode)
                            {
                                if (errorCode == ErrorCodes.NotAuthorized)
                                {
                                    errorCode = unauthorizedErrorCode;
                                }

                                deviceState.RemoveAllErrors(false);
                                deviceState.SetState(DeviceStates.Syncing, errorCode.Value, false);
                            }
                        }
                        else if (lastErrorCode != null)
                        {
                            deviceState.RemoveAllErrors(true);
                        }
                    }
                    else // Came to online after some offline state.
                    {
                        // Coming from Offline or Operetional, the device is put into Syncing, with
                        // the reported error if there is one.
                        if (errorCode != null)
                        {
                            if (errorCode == ErrorCodes.NotAuthorized)
                            {
                                errorCode = unauthorizedErrorCode;
                            }
                            deviceState.SetState(DeviceStates.Syncing, errorCode.Value, false);
                        }
                        else
                        {
                            deviceState.SetState(DeviceStates.Syncing);
                        }
                    }

                    lastMonitorState = monitorState;
                    lastErrorCode = errorCode;
                    break;

                case MonitorState.Operetional:

                    // In Single mode the sync runs only when entering Operetional, while
                    // Continuous runs it on every Operetional event.
                    if (syncMode == SyncMode.Continuous || lastMonitorState != MonitorState.Operetional)
                    {
                        try
                        {
                            // Calls the delegate and WaitForFinish on its task before any device
                            // state is touched, so failures from the sync reach the catch blocks
                            // below.
                            syncFunc().WaitForFinish();

                            deviceState.RemoveErrors(false, errorCodesOnReady);

                            if (!deviceState.IsReady())
                            {
                                deviceState.SetState(DeviceStates.Ready);
                            }

                            // State is recorded only after a successful sync. After any exception,
                            // including a silently caught SyncAbortException, it keeps its old
                            // value, so in Single mode the next Operetional event tries the sync
                            // again.
                            lastMonitorState = monitorState;
                            lastErrorCode = errorCode;
                        }
                        catch (SyncAbortException)
                        {
                        }
                        catch (ErrorException e)
                        {
                            // The device is marked Syncing with the exception's own code, and the
                            // exception goes on to whoever raised the event.
                            deviceState.SetState(DeviceStates.Syncing, e.Error.Code, false);
                            throw;
                        }
                        catch (Exception e)
                        {
                            // Any other failure is shown as CommunicationFailure and rethrown
                            // wrapped in an ErrorException.
                            deviceState.SetState(DeviceStates.Syncing, ErrorCodes.CommunicationFailure, false);
                            throw ErrorException.CommunicationFailure(e);
                        }
                    }
                    break;

                default:
                    // Reached only for values outside the three defined states.
                    throw new ArgumentOutOfRangeException(nameof(monitorState), monitorState, null);
            }
        }
    }

    /// <summary>
    /// When this escapes the sync delegate, the handler catches it without changing device state or
    /// the recorded state.
    /// </summary>
    public class SyncAbortException : Exception
    {
        public SyncAbortException()
        {
        }
    }
}
