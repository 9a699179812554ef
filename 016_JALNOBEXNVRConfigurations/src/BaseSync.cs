using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Configurations;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations
{
    /// <summary>
    /// Runs a device's sync one at a time: on request, in the background when dispatched, and
    /// periodically once the timer is started. Stop makes a running sync quit at its next
    /// CheckStopSync and waits for it.
    /// </summary>
    public abstract class BaseSync : IDisposable
    {
        protected readonly BaseDevice device;
        protected readonly ILogger log;

        private readonly SemaphoreSlim syncLock = new SemaphoreSlim(1, 1);
        private Timer syncTimer;
        private int dispatched;
        private volatile bool stopped;

        protected BaseSync(BaseDevice device)
        {
            this.device = device;
            this.log = TenantLocator.ResolveLog("JALNOBEX.NVR.Configurations");
            this.LastSyncEndTime = DateTime.MinValue;
        }

        /// <summary>
        /// Local time at which the last sync ended, successful or not.
        /// </summary>
        public DateTime LastSyncEndTime { get; private set; }

        protected abstract Task<bool> SyncInternal();

        protected bool CheckStopSync()
        {
            return this.stopped;
        }

        /// <summary>
        /// Waits for a sync already running, then runs one; returns false when it failed or the
        /// sync was stopped before it began.
        /// </summary>
        public async Task<bool> Sync()
        {
            await this.syncLock.WaitAsync();
            try
            {
                if (this.stopped)
                    return false;

                var result = await this.SyncInternal();
                if (!result)
                    this.log.Warn($"BaseSync - Sync, device:{this.device.DeviceId} sync did not complete");
                return result;
            }
            finally
            {
                this.LastSyncEndTime = DateTime.Now;
                this.syncLock.Release();
            }
        }

        /// <summary>
        /// Starts a sync in the background; requests made before it begins are merged into it.
        /// </summary>
        public void DispatchSync()
        {
            if (this.stopped || Interlocked.Exchange(ref this.dispatched, 1) == 1)
                return;

            Task.Run(async () =>
            {
                await this.syncLock.WaitAsync();
                this.syncLock.Release();
                Interlocked.Exchange(ref this.dispatched, 0);
                try
                {
                    await this.Sync();
                }
                catch (Exception ex)
                {
                    this.log.Warn($"BaseSync - DispatchSync, device:{this.device.DeviceId} ex:{ex.Message}");
                }
            });
        }

        /// <summary>
        /// Dispatches a sync every Configuration/NVR/Timers/DeviceSyncInterval seconds (3600 by
        /// default), the first one after one interval.
        /// </summary>
        public void StartSyncTimer()
        {
            if (this.stopped || this.syncTimer != null)
                return;

            var interval = TimeSpan.FromSeconds(Configuration.Get<int>("Configuration/NVR/Timers/DeviceSyncInterval", 3600));
            this.syncTimer = new Timer(_ => this.DispatchSync(), null, interval, interval);
        }

        /// <summary>
        /// Stops further syncs and waits for the running one to quit.
        /// </summary>
        public async Task Stop()
        {
            this.stopped = true;
            this.syncTimer?.Dispose();
            await this.syncLock.WaitAsync();
            this.syncLock.Release();
        }

        public void Dispose()
        {
            this.stopped = true;
            this.syncTimer?.Dispose();
        }
    }
}
