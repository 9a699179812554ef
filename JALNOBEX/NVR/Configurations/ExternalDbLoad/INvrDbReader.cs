using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    /// <summary>
    /// Reads devices, their options, schedules, recordings and the database version from one
    /// configuration database; OpenRead must run before the reads.
    /// </summary>
    public interface INvrDbReader : IDisposable
    {
        Task OpenRead();

        Task<IEnumerable<Device>> GetAllDevices();

        Task<IEnumerable<Types.DeviceOptions>> GetDevicesOptions();

        Task<IEnumerable<Scheduling.Schedule>> GetAllNotPredefinedSchedules();

        Task<IEnumerable<Types.MoveDevice.Recording>> GetRecordings();

        Task<Version> GetDbVersion();
    }
}
