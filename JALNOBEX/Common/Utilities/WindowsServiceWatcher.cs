using System;
using System.ServiceProcess;
using System.Threading;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Encapsulates a System.ServiceProcess.ServiceController and provides an event that
    /// is fired when the status of the service changes.
    /// </summary>
    public class WindowsServiceWatcher
    {
        #region Private attributes

        private readonly ServiceController controller;    

        #endregion

        #region Public Events

        public event ServiceStatusChange StatusChange;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the service watcher and starts it.
        /// </summary>
        /// <param name="serviceName">Name of service to watch</param>
        /// <param name="sleepTime">Sleep time between checks of the status of the service</param>
        public WindowsServiceWatcher(string serviceName, int sleepTime = 1000)
        {
            this.controller = new ServiceController(serviceName);

            // Polling runs on a dedicated background thread that loops forever, so it keeps
            // running until the process exits once the watcher is built.
            var checkThread = new Thread(() =>
            {
                // The starting status is read once before the loop; if the service cannot be
                // queried, polling continues and the first readable status is raised as a change.
                ServiceControllerStatus currentStatus = default(ServiceControllerStatus);
                try
                {
                    currentStatus = controller.Status;
                }
                catch (Exception)
                {
                }
                while (true)
                {
                    try
                    {
                        // Refresh is required; without it Status returns the cached value and no
                        // change would ever be seen.
                        controller.Refresh();
                        ServiceControllerStatus newStatus = controller.Status;
                        if (newStatus != currentStatus)
                        {
                            // The event is raised on the polling thread, so handlers must marshal
                            // to any UI thread themselves.
                            StatusChange?.Invoke(this, newStatus);
                            // The status is stored only after the handlers have run; if a handler
                            // throws, it is caught below and the same change is raised again on
                            // the next poll.
                            currentStatus = newStatus;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // With the default of 1000 a change is seen up to about one second late, and a
                    // brief state that comes and goes between two polls is missed.
                    Thread.Sleep(sleepTime);
                }
            });

            checkThread.IsBackground = true;
            checkThread.Start();
        }

        #endregion
    }
}
