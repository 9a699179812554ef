/*
 * Contract for saving a device's configuration component, marking its sync state and reading it
 * back by id.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public interface IDBBaseDeviceComponent<T>
    {
        Guid? SetDeviceComponent(T deviceComponent, Guid deviceId, bool isSynced);
        void SetConfigSyncState(Guid configId, bool IsSynced);
        T GetConfig(Guid configId);
    }
}
