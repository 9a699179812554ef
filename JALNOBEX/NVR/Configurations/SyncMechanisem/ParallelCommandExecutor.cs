/*
 * Runs the queued configuration operations of one device on a background task, which starts when
 * the SyncOperationQueue raises OperationAddedEvent. managerTask is set only while it is null and
 * cleared only when the loop ends, both under the same lock, so at most one drain loop runs per
 * executor. Each popped operation becomes a command through CommandFactory and runs against a
 * device handler fetched for that operation. Failures are logged and the loop moves on.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    public class ParallelCommandExecutor
    {
        private Task managerTask;
        private SyncOperationQueue syncOperationQueue;
        private DeviceState deviceState;
        object locker = new object();
        private Guid deviceId;
        Func<Task<DeviceHandler>> GetDeviceHandler;

        public ILogger Log
        {
            get { return log; }
            set { log = value; }
        }

        ILogger log = new NullLog();

        /// <summary>
        /// The executor subscribes to the queue in the constructor, so operations queued before
        /// construction do not start a loop until the next addition.
        /// </summary>
        public ParallelCommandExecutor(DeviceState deviceState, SyncOperationQueue syncOperationQueue, System.Guid deviceId, Func<Task<DeviceHandler>> handler)
        {
            this.deviceState = deviceState;
            this.deviceId = deviceId;
            this.GetDeviceHandler = handler;
            this.syncOperationQueue = syncOperationQueue;
            this.syncOperationQueue.OperationAddedEvent += StartCommandHandler;
        }

        private void StartCommandHandler()
        {
            lock (locker)
            {
                if (managerTask == null)
                {
                    // A new loop starts only when none is running. Otherwise the running loop
                    // picks up the new operation the next time it checks the queue.
                    managerTask = Task.Factory.StartNew(() => ExecuteCommands());
                }
            }
        }

        /// <summary>
        /// Pops and runs operations until the queue is empty. Operations whose Ignore flag is set
        /// are popped and dropped without running.
        /// </summary>
        private async Task ExecuteCommands()
        {
            OperationInfo operation = null;
            do
            {
                try
                {
                    operation = syncOperationQueue.PopNextOperation();
                    if (operation != null && operation.Ignore == false)
                    {
                        await ExecuteOperation(operation);
                    }
                }
                catch (Exception e)
                {
                    if (operation == null)
                    {
                        log.Write(LogLevel.Error, "ParallelCommandExecutor - ExecuteCommands fail, Exception:" + e);
                        // In a do-while, continue jumps to the while condition, so the loop still
                        // checks for remaining items instead of exiting.
                        continue;
                    }
                    log.Write(LogLevel.Error, "ParallelCommandExecutor - ExecuteCommands fail, operation type = {0}, targetId = {1}, deviceId: {2}.\n Exception:{3}", 
                        operation.OperationType,
                        operation.TargetId,
                        deviceId,
                        e);
                }
            } while (HaveExecutableItems()); 
        }

        /// <summary>
        /// The emptiness check and the clearing of managerTask happen inside the lock that
        /// StartCommandHandler also takes. As a result, an operation added around this check is
        /// either seen by this loop or starts a new one.
        /// </summary>
        private bool HaveExecutableItems()
        {
            lock (locker)
            {
                if (syncOperationQueue.HaveExecutableItems() == false)
                {
                    managerTask = null;
                    return false;
                }
            }
   
            return true;
        }

        private async Task ExecuteOperation(OperationInfo operation)
        {
            // CreateCommand sits outside the try, so an unknown operation type throws up to
            // ExecuteCommands and is logged there.
            var command = CommandFactory.CreateCommand(deviceId, operation, deviceState);
            log.Write(LogLevel.Verbose, "ParallelCommandExecutor - execute operation, operation type = {0}, targetId = {1}, deviceId: {2}", 
                operation.OperationType, 
                operation.TargetId,
                deviceId);
            try
            {

                // The handler factory is awaited for every operation, and a failure to get the
                // handler is logged the same way as a failed command.
                await command.Execute(await GetDeviceHandler.Invoke());
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, "ParallelCommandExecutor - execute operation fail, operation type = {0}, targetId = {1}, deviceId: {2}.\n Exception:{3}",
                     operation.OperationType,
                     operation.TargetId,
                     deviceId,
                     e);
                
            }
        }
    }
}
