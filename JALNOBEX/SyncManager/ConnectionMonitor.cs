/*
 * A derived class supplies the real test in CheckIsOperational. Start drives Check from a timer,
 * and Check may also be called directly. Each outcome is mapped through GetErrorCode and
 * IsUnreachable to a MonitorState, which is raised on OnStateChange. Warnings go to
 * suppressRepeatLogger, which is built over the main log with a ten-minute span. Dispose stops the
 * timer, and after it no further state events are raised.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.SyncManager
{
    /// <summary>
    /// Checks a device's connection at a fixed interval and reports each result: Operetional when
    /// the check passes, Offline when the device cannot be reached, and Online with the error code
    /// when the device answers with an error.
    /// </summary>
    public abstract class ConnectionMonitor : IDisposable
    {
        protected static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(30);

        protected readonly ConnectionData connectionData;
        protected readonly ILogger log;
        protected readonly ILogger suppressRepeatLogger;

        private Timer timer;
        /// <summary>
        /// Both flags hold 0 or 1 and change only through Interlocked, because timer callbacks and
        /// direct callers can run Check on different threads at once.
        /// </summary>
        private int checking;
        private int disposed;

        public event Action<MonitorState, ErrorCodes?> OnStateChange;

        protected ConnectionMonitor(ConnectionData connectionData)
        {
            this.connectionData = connectionData;
            this.log = TenantLocator.ResolveLog("JALNOBEX.SyncManager");
            this.suppressRepeatLogger = new SuppressRepeatLogger(this.log, TimeSpan.FromMinutes(10));
        }

        protected abstract Task CheckIsOperational(bool forceCheckOperational);

        /// <summary>
        /// Runs the first check at once and then one every CheckInterval.
        /// </summary>
        public void Start()
        {
            if (this.disposed == 1)
                return;

            // The task is not awaited. Check catches its own exceptions, so no fault reaches the
            // timer thread.
            this.timer = new Timer(_ => { var check = this.Check(false); }, null, TimeSpan.Zero, CheckInterval);
        }

        /// <summary>
        /// Runs one check and reports its result; a check that starts while another runs is
        /// skipped.
        /// </summary>
        public async Task Check(bool forceCheckOperational)
        {
            // Exchange returns the old value. A 1 means a check is already running, so this call
            // returns without reporting anything.
            if (Interlocked.Exchange(ref this.checking, 1) == 1)
                return;

            try
            {
                MonitorState state;
                ErrorCodes? errorCode = null;
                try
                {
                    await this.CheckIsOperational(forceCheckOperational);
                    state = MonitorState.Operetional;
                }
                catch (Exception ex)
                {
                    errorCode = GetErrorCode(ex);
                    // A null code counts as unreachable. Any exception that is not one of the two
                    // known fault types therefore gives Offline.
                    state = IsUnreachable(errorCode) ? MonitorState.Offline : MonitorState.Online;
                    this.suppressRepeatLogger.Warn($"ConnectionMonitor - Check, Host:{this.connectionData.EndPoint} state:{state} error:{errorCode} ex:{ex.Message}");
                }

                // A check that finishes after Dispose reports nothing. Offline is raised without
                // an error code, while Online carries the code the device returned.
                if (this.disposed == 0)
                    this.OnStateChange?.Invoke(state, state == MonitorState.Offline ? null : errorCode);
            }
            catch (Exception ex)
            {
                this.log.Write(LogLevel.Error, $"ConnectionMonitor - Check, Host:{this.connectionData.EndPoint} ex:{ex}");
            }
            finally
            {
                // The flag is cleared in finally, so a throwing handler or check does not block
                // all later checks.
                Interlocked.Exchange(ref this.checking, 0);
            }
        }

        private static ErrorCodes? GetErrorCode(Exception ex)
        {
            var aggregate = ex as AggregateException;
            // Only a single inner exception is unwrapped. An aggregate of several yields null and
            // so Offline.
            if (aggregate != null && aggregate.InnerExceptions.Count == 1)
                ex = aggregate.InnerException;

            var operationFault = ex as OperationFaultException;
            if (operationFault != null)
                return operationFault.ErrorCode;

            var errorException = ex as ErrorException;
            if (errorException != null)
                return errorException.Error.Code;

            return null;
        }

        private static bool IsUnreachable(ErrorCodes? errorCode)
        {
            // These codes mean the device did not answer, so they map to Offline. Any other code
            // means it answered with an error, so it maps to Online.
            return errorCode == null
                || errorCode == ErrorCodes.CommunicationFailure
                || errorCode == ErrorCodes.DeviceNotResponding
                || errorCode == ErrorCodes.ServerNotResponding
                || errorCode == ErrorCodes.ServerTimeOut;
        }

        public void Dispose()
        {
            // Only the first call stops the timer; later calls return at once.
            if (Interlocked.Exchange(ref this.disposed, 1) == 1)
                return;

            this.timer?.Dispose();
        }
    }
}
