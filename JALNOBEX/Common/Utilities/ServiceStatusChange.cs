/*
 * Handler signature receiving the watcher and the new status of its service.
 */
using System.ServiceProcess;

namespace JALNOBEX.Common.Utilities
{
    public delegate void ServiceStatusChange(WindowsServiceWatcher w, ServiceControllerStatus status);
}
