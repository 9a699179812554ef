using System;
using System.ServiceProcess;
using JALNOBEX.Common.Utilities;

namespace JALNOBEX.SyncManager
{
    /// <summary>
    /// Watches the Windows time service (W32Time) that keeps the clock synchronised and reports
    /// each change: true when the service stopped running, false when it runs again.
    /// </summary>
    public class NtpMonitor
    {
        private const string TimeServiceName = "W32Time";
        private const int CheckIntervalMs = 60000;

        private WindowsServiceWatcher watcher;

        public event Action<bool> OnStatusChanged;

        public void StartMonitor()
        {
            if (this.watcher != null)
                return;

            this.watcher = new WindowsServiceWatcher(TimeServiceName, CheckIntervalMs);
            this.watcher.StatusChange += (w, status) => this.OnStatusChanged?.Invoke(status != ServiceControllerStatus.Running);
        }
    }
}
