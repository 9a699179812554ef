using System;
using System.Threading.Tasks;
using JALNOBEX.Gateway.NVR.Handlers;

namespace JALNOBEX.NVR.Configurations.SyncMechanisem
{
    /// <summary>
    /// One step of a device sync: runs against the device handler, then runs the command chained
    /// after it.
    /// </summary>
    public interface ICommand
    {
        ICommand NextCommand { get; set; }

        Guid DeviceId { get; }

        Task Execute(DeviceHandler devHandler);
    }
}
