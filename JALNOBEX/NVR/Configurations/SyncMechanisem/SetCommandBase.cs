/*
 * Base class for chained commands that set device configuration. Execute runs the subclass's
 * ExecuteCommand. On success it clears the SyncDeviceFailed error for the target and runs
 * NextCommand; on other failures it waits and tries again. Configuration errors and missing-record
 * errors end the command at once, with no retry and no next command.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    abstract class SetCommandBase : ICommand
    {
        protected DeviceState deviceState;
        /// <summary>
        /// Counts failed attempts on this instance and is never reset, so later Execute calls share
        /// the same count.
        /// </summary>
        protected int retriesCounter;
        /// <summary>
        /// With 2, ExecuteCommand runs at most twice. The first failure raises the count to 1, logs
        /// a retry message and waits 20 s. The second failure raises it to 2, logs without retry
        /// text, still waits 20 s, and then the loop ends.
        /// </summary>
        protected const int MAX_RETRIES = 2;
        protected const int RETRY_DELAY_SEC = 20;

        protected abstract Task ExecuteCommand(DeviceHandler devHandler, OperationInfo operation);

        protected OperationInfo Operation { get; set; }

        public string RequestName { get; set; }

        public ICommand NextCommand { get; set; }

        public Guid DeviceId { get; private set; }

        public ILogger log
        {
            get { return _log; }
            set { _log = value; }
        }

        /// <summary>
        /// The log defaults to a NullLog until a caller sets it.
        /// </summary>
        protected ILogger _log = new NullLog();

        internal SetCommandBase(Guid deviecId, OperationInfo operation, string requesName, DeviceState deviceState)
        {
            Operation = operation;
            RequestName = requesName;
            DeviceId = deviecId;
            this.deviceState = deviceState;
        }

        public async Task Execute(DeviceHandler devHandler)
        {
            do
            {
                try
                {
                    await ExecuteCommand(devHandler, Operation);
                    ExecuteSuccess();
                    // An exception from the next command lands in the catch blocks below, so a
                    // failing next command can make this command run again.
                    if (NextCommand != null)
                        await NextCommand.Execute(devHandler);
                    break;
                }
                catch (ConfigurationException ex)
                {
                    log.Write(LogLevel.INFORMATION, "{0} - ExecuteCommand, {1}, opperation will be abort", RequestName, ex.Message);
                    break;
                }
                catch (DBRecordNotFoundException ex)
                {
                    log.Write(LogLevel.INFORMATION, "{0} - ExecuteCommand, Error cannot find record with id:{1} in {2}, opperation will be abort", RequestName, ex.RecordId, ex.TableName);
                    break;
                }
                catch (Exception ex)
                {
                    string message = string.Format("{0} for DeviceID {1} Failed ({2}). TargetId = {3}.\n\r", RequestName, DeviceId, ex.Message, Operation.TargetId);
                    if (++retriesCounter < MAX_RETRIES)
                    {
                        message = string.Format("{0}Waiting {1} seconds and will retry, retry count {2} .", message, RETRY_DELAY_SEC, retriesCounter);
                    }
                    log.Write(LogLevel.INFORMATION, message);
                }

                // The delay is reached only after a general failure, because success and both
                // abort cases break out of the loop first.
                await Task.Delay(RETRY_DELAY_SEC * 1000);
            } while (retriesCounter < MAX_RETRIES);
        }

        protected void ExecuteSuccess()
        {
            log.Write(LogLevel.DEBUG, "{0} - Request to device completed successfully deviceId: {1}", RequestName, DeviceId);
            // The error is cleared only for this operation's TargetId.
            deviceState.RemoveError(ErrorCodes.SyncDeviceFailed, Operation.TargetId);
        }
    }
}
