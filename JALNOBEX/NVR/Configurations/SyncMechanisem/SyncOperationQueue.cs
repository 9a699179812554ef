/*
 * Holds a device's pending configuration operations in two FIFO queues, one filled by the sync
 * mechanism and one by user requests; the user queue is always popped first. Sync entries are
 * deduplicated against both queues by target id, operation type and token, while a new user entry
 * marks matching sync entries as ignored. Each accepted addition records a DeviceDatabaseMismatch
 * error for its target on the shared DeviceState (except a sync-side AddPTZConfiguration) and then
 * raises OperationAddedEvent. A single lock guards both queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    /// <summary>
    /// Represents one queued operation. The adding thread can set Ignore while the executor thread
    /// reads it, so the flag is read and written under a per-instance lock.
    /// </summary>
    public class OperationInfo
    {
        private volatile bool ignore;

        public Guid TargetId { get; set; }
        public OperationType OperationType { get; set; }
        public bool Ignore {
            get
            {
                lock(locker)
                {
                    return ignore;
                }
            }
            set
            {
                lock(locker)
                {
                    ignore = value;
                }
            }
        }

        public string Token { get; set; }

        object locker = new object();

        /// <summary>
        /// Field initializers run before this body, so locker already exists when the Ignore setter
        /// locks it.
        /// </summary>
        public OperationInfo()
        {
            this.Ignore = false;
        }

        /// <summary>
        /// Builds the hash from a TargetId_OperationType_Token string, writing a null or empty
        /// token as "1". The queues find duplicates by comparing fields directly, not through this
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}_{1}_{2}", TargetId, OperationType, (string.IsNullOrEmpty(Token) ? "1" : Token)).GetHashCode();
        }
    }

    public class SyncOperationQueue
    {
        Queue<OperationInfo> syncMechanisemQueue = new Queue<OperationInfo>();
        Queue<OperationInfo> userQueue = new Queue<OperationInfo>();

        public event Action OperationAddedEvent;

        private readonly DeviceState devState;
        private readonly Guid deviceId;
        private readonly object locker = new object();

        public ILogger Log
        {
            get { return log; }
            set { log = value; }
        }

        ILogger log = new NullLog();

        public SyncOperationQueue(DeviceState devState, Guid deviceId)
        {
            this.devState = devState;
            this.deviceId = deviceId;
        }

        /// <summary>
        /// Adds the operation only if no entry with the same target, type and token is in either
        /// queue; a duplicate is dropped with no log, error or event. Logging, the error and the
        /// event all happen outside the lock.
        /// </summary>
        public void AddOpertionToSyncMechanisemQueue(Guid targetId, OperationType operationType, string token = null)
        {
            var operation = new OperationInfo { TargetId = targetId, OperationType = operationType, Token = token };
            bool isToAdd = false;
            lock (locker)
            {
                if (IsOperationExists(operation) == false)
                {
                    syncMechanisemQueue.Enqueue(operation);
                    isToAdd = true;
                }
            }

            if (isToAdd)
            {
                log.Write(LogLevel.Verbose, "SyncOperationQueue - operation added to syncMechanisem queue, operation type = {0}, targetId = {1}", operation.OperationType, operation.TargetId, deviceId);
                // A sync-side AddPTZConfiguration is queued without marking its target as
                // mismatched.
                if (operationType != OperationType.AddPTZConfiguration)
                {
                    SetDeviceUnsync(operation);
                }
                Sync();
            }
        }

        private bool IsOperationExists(OperationInfo operation)
        {
            if (IsOperatioInQueue(operation, syncMechanisemQueue) || IsOperatioInQueue(operation, userQueue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tokens are compared with ordinal string equality, so a null token matches only another
        /// null token and an empty string does not match null.
        /// </summary>
        private bool IsOperatioInQueue(OperationInfo operation, Queue<OperationInfo> queue)
        {
            if (queue.Where(op => op.TargetId == operation.TargetId
                                  && op.OperationType == operation.OperationType
                                  && op.Token == operation.Token).Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// User operations are always queued, even when they duplicate queued user operations.
        /// Example: the sync queue holds (T, SetVideoEncoderConfiguration, null) and a user adds
        /// the same key. The sync entry gets Ignore = true and the user entry is queued; the user
        /// entry is popped first, and the sync entry is later popped and skipped.
        /// </summary>
        public void AddOpertionToUserQueue(Guid targetId, OperationType operationType, string token = null)
        {
            var operation = new OperationInfo { TargetId = targetId, OperationType = operationType, Token = token };
            lock (locker)
            {
                SetIgnoreIfExistsInQueue(operation, syncMechanisemQueue);
                userQueue.Enqueue(operation);
            }
            log.Write(LogLevel.Verbose, "SyncOperationQueue - operation added to user queue, operation type = {0}, targetId = {1}, deviceId = {2}", operation.OperationType, operation.TargetId, deviceId);
            SetDeviceUnsync(operation);
            Sync();      
        }

        private void SetIgnoreIfExistsInQueue(OperationInfo operation, Queue<OperationInfo> queue)
        {
            if (IsOperatioInQueue(operation, queue))
            {
                foreach (var op in queue.Where(op => op.TargetId == operation.TargetId
                                   && op.OperationType == operation.OperationType
                                   && op.Token == operation.Token))
                {
                    op.Ignore = true;
                    log.Write(LogLevel.Verbose, "SyncOperationQueue - operation set to be ignored, operation type = {0}, targetId = {1}, deviceId: {2}", op.OperationType, op.TargetId, deviceId);
                }
            }
        }

        /// <summary>
        /// Raises the event on the caller's thread, so an add call returns only after the handlers
        /// return.
        /// </summary>
        void Sync()
        {
            if (OperationAddedEvent != null) OperationAddedEvent();
        }

        /// <summary>
        /// Both pops run under one lock, so no other thread can enqueue between checking the user
        /// queue and falling back to the sync queue. The inner helper takes the same lock again,
        /// which Monitor allows because it is reentrant.
        /// </summary>
        public OperationInfo PopNextOperation()
        {
            OperationInfo operationInfo = null;
            lock (locker)
            {
                operationInfo = PopNextOperation(userQueue);
                if (operationInfo == null)
                {
                    operationInfo = PopNextOperation(syncMechanisemQueue);
                }
            }

            return operationInfo;
        }

        OperationInfo PopNextOperation(Queue<OperationInfo> operationsList)
        {
            lock (locker)
            {
                if (operationsList.Any())
                {
                    return operationsList.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// Ignored entries still count as executable, since they leave the queue only by being
        /// popped.
        /// </summary>
        public bool HaveExecutableItems()
        {
            bool havaExecutableItems = false;
            lock(locker)
            {
                if (userQueue.Any() || syncMechanisemQueue.Any())
                {
                    havaExecutableItems = true;
                }
            }
            return havaExecutableItems;
        }

        /// <summary>
        /// Marks the target as out of sync between device and database. RemoveMismatchError clears
        /// the same error code for a target, and nothing in this class calls it.
        /// </summary>
        void SetDeviceUnsync(OperationInfo operation)
        {
            devState.SetError(ErrorCodes.DeviceDatabaseMismatch, operation.TargetId);
        }

        public void RemoveMismatchError(Guid targetId)
        {
            devState.RemoveError(ErrorCodes.DeviceDatabaseMismatch, targetId);
        }
    }
}
