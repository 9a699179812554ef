/*
 * Tracks whether one Windows service is running and raises StateChangeEvent when that changes.
 * Start arms a one-shot timer whose callback polls the service status, compares it with IsRunning
 * and re-arms itself, so polling repeats until the process ends. StartService and StopService ask
 * the service controller to change state, wait briefly, then report the refreshed status through
 * the same event.
 */
using System;
using System.Linq;
using System.ServiceProcess;

namespace JALNOBEX.Application
{
    public class WinServiceManager
    {
        ServiceController serviceController;
        System.Threading.Timer serviceMonitorTimer;
        public event Action<bool> StateChangeEvent;
        public bool IsRunning { get; private set; }
        /// <summary>
        /// Forces the first poll to raise the event even when the service is stopped and IsRunning
        /// already matches false.
        /// </summary>
        bool firstTimeMonitor = true;
        public WinServiceManager(string serviceName)
        {
            IsRunning = false;
            serviceController = new ServiceController(serviceName);
        }

        public static bool DoesServiceExist(string serviceName)
        {
            var services = ServiceController.GetServices();
            // Computed before the loop below disposes every controller returned by GetServices.
            var result = services.FirstOrDefault(s => s.ServiceName == serviceName) != null;
            foreach (var item in services)
            {
                item.Dispose();
            }
            return result;
        }
        public void Start()
        {
            // Due after 1000 ms with period 0, so the timer fires once; each callback re-arms it
            // for 3000 ms only after finishing, which keeps callbacks from overlapping.
            serviceMonitorTimer = new System.Threading.Timer(e =>
             {
                 var isRunning = IsServiceRunning();
                 if (IsRunning != isRunning || firstTimeMonitor)
                 {
                     firstTimeMonitor = false;
                     IsRunning = isRunning;
                     NotifyChange(IsRunning);
                 }
                 serviceMonitorTimer.Change(3000, 0);
             }, null, 1000, 0);
        }

        private void NotifyChange(bool isRunning)
        {
            StateChangeEvent?.Invoke(isRunning);
        }

        public void StartService()
        {
            try
            {
                TimeSpan timeout = System.TimeSpan.FromMilliseconds(1000);
                serviceController.Start();
                // Waits at most one second; if that times out, the exception goes to the catch and
                // no notification is raised.
                serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
                NotifyChange(IsServiceRunning());
            }
            catch (Exception ex)
            {
            }
        }

        public void StopService()
        {
            try
            {
                TimeSpan timeout = System.TimeSpan.FromMilliseconds(1000);
                serviceController.Stop();
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                NotifyChange(IsServiceRunning());
            }
            catch (Exception ex)
            {
            }
        }

        private bool IsServiceRunning()
        {
            bool result = false;
            try
            {
                // Refresh is needed because ServiceController caches Status; without it every poll
                // would see the first value read.
                serviceController.Refresh();
                switch (serviceController.Status)
                {
                    // Only Running counts; pending and paused states, and any exception, leave the
                    // result false.
                    case ServiceControllerStatus.Running:
                        result = true;
                        break;

                    case ServiceControllerStatus.Stopped:
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.StopPending:
                    case ServiceControllerStatus.ContinuePending:
                    case ServiceControllerStatus.PausePending:
                    case ServiceControllerStatus.Paused:
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }
    }
}
