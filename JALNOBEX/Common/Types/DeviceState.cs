using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Holds a device's state flags and error codes; changes under setStateLocker raise
    /// StateChangeEvent inside the lock.
    /// </summary>
    public class DeviceState
    {
        private volatile DeviceStates devState;
        private HashSet<ErrorCodes> deviceErrorCodes = new HashSet<ErrorCodes>();
        private DateTime heartBeatTimeStamp;
        private DateTime lastSyncTimeStamp;

        private object setStateLocker = new object();
        /// <summary>
        /// Timestamps use their own locks so reading them never waits on state changes.
        /// </summary>
        private object lockerHartBit = new object();
        private object lockerSyncTime = new object();

        private Dictionary<ErrorCodes, HashSet<Guid>> errorTargetIds = new Dictionary<ErrorCodes, HashSet<Guid>>();

        /// <summary>
        /// Snapshot taken without the lock, so it can race a writer.
        /// </summary>
        public ErrorCodes[] Errors => this.deviceErrorCodes.ToArray();

        public DeviceState(Guid deviceId)
        {
            DeviceId = deviceId;
            devState = DeviceStates.Unknown;
            // MinValue marks that no heartbeat has been seen yet.
            HeartBeatTimeStamp = DateTime.MinValue;
        }

        public Guid DeviceId { get; private set; }

        public DeviceStates State
        {
            get { return this.devState; }
        }

        public DateTime LastSyncTime
        {
            get
            {
                lock (lockerSyncTime)
                    return lastSyncTimeStamp;
            }
            set
            {
                lock (lockerSyncTime)
                    lastSyncTimeStamp = value;
            }
        }

        public DateTime HeartBeatTimeStamp
        {
            set
            {
                lock (lockerHartBit)
                    heartBeatTimeStamp = value;
            }
            get
            {
                lock (lockerHartBit)
                    return heartBeatTimeStamp;
            }
        }

        /// <summary>
        /// A new subscriber gets the current state at once unless it is still Unknown, so it need
        /// not wait for the next change.
        /// </summary>
        public event Action<Guid, DeviceStates, ErrorCodes[]> StateChangeEvent
        {
            add
            {
                lock (setStateLocker)
                {
                    this.deviceStateChangeEvent += value;
                    // Runs under the lock so no change can slip between subscribing and the first
                    // call.
                    if (this.devState != DeviceStates.Unknown)
                        value(this.DeviceId, this.devState, this.deviceErrorCodes.ToArray());
                }
            }
            remove
            {
                // Removal is not locked and can race a concurrent add.
                if (this.deviceStateChangeEvent != null)
                    this.deviceStateChangeEvent -= value;
            }
        }
        private event Action<Guid, DeviceStates, ErrorCodes[]> deviceStateChangeEvent;

        /// <summary>
        /// Notifies once when either a new error code was added or the state flags moved to
        /// something other than Unknown. singleError clears the older codes only when errorCode is
        /// new.
        /// </summary>
        public void SetState(DeviceStates state, ErrorCodes errorCode, bool singleError = false)
        {
            lock (setStateLocker)
            {
                bool r = false;

                if (this.deviceErrorCodes.Contains(errorCode) == false)
                {
                    if (singleError)
                        this.deviceErrorCodes.Clear();

                    this.deviceErrorCodes.Add(errorCode);
                    r = true;
                }

                // No change if the current flags already hold all of state's bits, so e.g. setting
                // Ready while Ready plus another flag stays unchanged.
                if (this.devState.HasFlag(state) == false)
                {
                    this.devState = state;

                    // if our state changed from the default, we notify it
                    if (this.devState != DeviceStates.Unknown)
                        r = true;
                }

                if (r)
                    NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
            }
        }

        /// <summary>
        /// Same flag rule as above but the error set is left alone.
        /// </summary>
        public void SetState(DeviceStates state)
        {
            lock (setStateLocker)
            {
                if (this.devState.HasFlag(state) == false)
                {
                    this.devState = state;

                    // if our state changed from the default, we notify it
                    if (this.devState != DeviceStates.Unknown)
                        NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
                }
            }
        }

        /// <summary>
        /// Tag another object to this error.
        /// The error will exist as long as the particular object is repotedly having error connecting
        /// or as long as the device state is already in error when the target is null.
        /// You should use SetError when the target is a secondary errors while the primary devicState might be in error
        /// for the same reason. Use the SetSingleError if the primary error is connection related, other errors will be
        /// too but we can't tell which one first.
        /// </summary>
        /// <param name="errorCode">The error to set.</param>
        /// <param name="targetId">The object that having this error.</param>
        public void SetError(ErrorCodes errorCode, Guid? targetId)
        {
            // Recording the target before SetError keeps the id set and error set consistent under
            // one lock.
            lock (setStateLocker)
            {
                if(targetId != null)
                {
                    HashSet<Guid> ids;
                    if (!errorTargetIds.TryGetValue(errorCode, out ids))
                    {
                        ids = new HashSet<Guid>();
                        errorTargetIds[errorCode] = ids;
                    }
                    ids.Add(targetId.Value);
                }

                SetError(errorCode);
            }
        }

        public void RemoveError(ErrorCodes errorCode, Guid? targetId)
        {
            lock (setStateLocker)
            {
                HashSet<Guid> ids;
                if(targetId != null)
                {
                    // The target is untagged from every code, as callers clear a target with a
                    // code other than the one it was set with.
                    foreach (var targetIds in errorTargetIds.Values)
                        targetIds.Remove(targetId.Value);
                }

                // The error code is removed only once no tagged target still reports it; with a
                // null target and ids remaining, it stays.
                if(!errorTargetIds.TryGetValue(errorCode, out ids) || !ids.Any())
                {
                    errorTargetIds.Remove(errorCode);
                    RemoveError(errorCode);
                }
            }
        }

        /// <summary>
        /// Primary state is in error, we can't tell if there is more errors so make sure
        /// that we have the primary error as the only one.
        /// </summary>
        /// <param name="errorCode"></param>
        public void SetSingleError(ErrorCodes errorCode)
        {
            lock (setStateLocker)
            {
                // An already present code leaves the other codes in place and sends no
                // notification.
                if (this.deviceErrorCodes.Contains(errorCode) == false)
                {
                    this.deviceErrorCodes.Clear();
                    this.deviceErrorCodes.Add(errorCode);
                    NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
                }
            }
        }

        public void SetError(ErrorCodes errorCode)
        {
            lock (setStateLocker)
            {
                // A duplicate code sends no notification.
                if (this.deviceErrorCodes.Contains(errorCode) == false)
                {
                    this.deviceErrorCodes.Add(errorCode);
                    NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
                }
            }
        }

        /// <summary>
        /// One notification at most, however many codes are removed; an empty array does nothing.
        /// </summary>
        public void RemoveError(params ErrorCodes[] errorCodes)
        {
            lock (setStateLocker)
            {
                bool r = false;
                foreach (var z in errorCodes)
                {
                    if (this.deviceErrorCodes.Contains(z))
                    {
                        this.deviceErrorCodes.Remove(z);
                        r = true;
                    }
                }

                if (r)
                    NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
            }
        }

        public void RemoveAllErrors(bool notifyChange)
        {
            RemoveErrors(notifyChange, null);
        }

        public void RemoveErrors(bool notifyChange, ErrorCodes[] errorsToKeep)
        {
            lock (setStateLocker)
            {
                // The count compare decides whether anything changed, so removing nothing never
                // notifies.
                int cntBefore = this.deviceErrorCodes.Count;
                // A null keep list clears everything; an empty one also removes every code.
                if (errorsToKeep == null)
                    this.deviceErrorCodes.Clear();
                else
                    this.deviceErrorCodes.RemoveWhere(e => !errorsToKeep.Contains(e));

                if (this.deviceErrorCodes.Count != cntBefore && notifyChange)
                    NotifyFinalStateChange(this.devState, this.deviceErrorCodes.ToArray());
            }
        }

        /// <summary>
        /// True only if all bits in state are set; a zero-value state always returns true.
        /// </summary>
        public bool HasState(DeviceStates state)
        {
            return this.State.HasFlag(state);
        }

        public bool IsReady()
        {
            return this.State.HasFlag(DeviceStates.Ready);
        }

        /// <summary>
        /// Called with the lock held, so handlers run inside it and must not block on this object
        /// from another thread.
        /// </summary>
        private void NotifyFinalStateChange(DeviceStates newStates, ErrorCodes[] errorCodeses)
        {
            deviceStateChangeEvent?.Invoke(DeviceId, newStates, errorCodeses);
        }

        public override string ToString()
        {
            // Error codes are printed as integers, e.g. "Ready, errors: 3, 7".
            if (this.Errors.Any())
                return string.Format("{0}, errors: {1}", State, string.Join(", ", this.Errors.Select(e => (int)e).ToArray()));
            return string.Format("{0}, no errors", State);
        }
    }
}
