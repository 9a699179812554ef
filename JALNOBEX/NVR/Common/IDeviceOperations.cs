/*
 * Declares asynchronous per-device operations, each keyed by device Guid: reading network
 * interfaces, updating time delta and checking admin rights.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Common
{
    public interface IDeviceOperations
    {
        Task<DeviceNetworkInterface[]> GetNetworkInterfacesAsync(Guid deviceId);
        Task UpdateTimeDelta(Guid deviceId);
        Task<bool> CheckIfUserIsAdmin(Guid deviceId);
    }

}
