/*
 * Immutable bundle of everything read from a configuration database: device data, device options,
 * schedules, recordings and the database version. Properties have only getters, so the
 * constructors are the sole way to fill them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.MoveDevice;
using JALNOBEX.Scheduling;
using System;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    using Recording = JALNOBEX.NVR.Types.MoveDevice.Recording;

    public class ExternalDbData
    {
        /// <summary>
        /// Used by Newtonsoft.Json on deserialization: parameters are matched to properties by
        /// name. The concrete ExportedDBDeviceData element type gives the deserializer a type it
        /// can create, where the property itself is a sequence of an interface type.
        /// </summary>
        [JsonConstructor]
        public ExternalDbData(IEnumerable<ExportedDBDeviceData> devicesData, IEnumerable<DeviceOptions> deviceOptions,
            IEnumerable<Schedule> schedules, IEnumerable<Recording> recordings, 
            Version dbVersion)
        {
            DevicesData = devicesData;
            DeviceOptions = deviceOptions;
            Schedules = schedules;
            Recordings = recordings;
            DbVersion = dbVersion;
        }

        public ExternalDbData(IEnumerable<IBaseDeviceData> devicesData, IEnumerable<DeviceOptions> deviceOptions,
            IEnumerable<Schedule> schedules, IEnumerable<Recording> recordings, Version dbVersion)
        {
            DevicesData = devicesData;
            DeviceOptions = deviceOptions;
            Schedules = schedules;
            Recordings = recordings;
            DbVersion = dbVersion;
        }

        public IEnumerable<IBaseDeviceData> DevicesData { get; }
        public IEnumerable<DeviceOptions> DeviceOptions { get; }
        public IEnumerable<Schedule> Schedules { get; }
        public IEnumerable<Recording> Recordings { get; }
        public Version DbVersion { get; }
    }
}
