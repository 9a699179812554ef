/*
 * Keeps an in-memory map from device id to a holder that pairs the mapped DeviceInfo with the
 * entity's CreateData string. Init fills the map from the NVR database once, and RefreshCache
 * reloads or evicts chosen ids. Reads and writes for one id run inside a lock object that
 * LockerKeysManager hands out for that id, while GetDevices reads the concurrent dictionary
 * without locking. A lookup that misses throws ErrorException.ServerNotFound and drops the lock
 * entry for that id. Init replaces the whole map, so entries set before it are discarded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Locks;
using JALNOBEX.Common.Types;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration.Cahching
{
    class DeviceCache
    {
        #region local vars

        /// <summary>
        /// Not readonly because Init swaps in a freshly loaded dictionary.
        /// </summary>
        private ConcurrentDictionary<Guid, DeviceHolder> devices = new ConcurrentDictionary<Guid, DeviceHolder>();
        /// <summary>
        /// Set after the first load, so later Init calls do nothing.
        /// </summary>
        private bool isInit;
        private readonly LockerKeysManager<Guid> lockers = new LockerKeysManager<Guid>();

        #endregion local vars

        #region local functions

        /// <summary>
        /// Stores a new holder under the mapped Id, replacing any existing holder, so both the
        /// DeviceInfo and the create data come from the row.
        /// </summary>
        private static void LoadDbDeviceToDictionary(ConcurrentDictionary<Guid, DeviceHolder> devicesDictionary, Device dev)
        {
            var item = new DeviceHolder {createdData = dev.CreateData};
            item.deviceInfo = Mapper.Map<DeviceInfo>(dev);
            devicesDictionary[item.deviceInfo.Id] = item;
        }

        #endregion local functions
        #region outer functions

        public void Init()
        {
            if (isInit == false)
            {
                // Loads into a separate dictionary and assigns it only when loading is done, so
                // readers never see a half-filled map.
                var deviceNew = new ConcurrentDictionary<Guid, DeviceHolder>();

                using (var ctx = NvrDatabaseContext.Get())
                {
                    foreach (var dev in ctx.Entities.Device.ToList())
                        LoadDbDeviceToDictionary(deviceNew, dev);
                    devices = deviceNew;
                }
                isInit = true;
            }
        }

        public void SetDevice(DeviceInfo device)
        {
            lock (lockers.GetLocker(device.Id))
            {
                DeviceHolder outDevice;
                // An existing holder is updated in place and keeps its createdData; a new holder
                // starts with createdData null.
                if (devices.TryGetValue(device.Id, out outDevice))
                    outDevice.deviceInfo = device;
                else
                    devices[device.Id] = new DeviceHolder {deviceInfo = device};
            }
        }

        public DeviceInfo GetDevice(Guid deviceId)
        {
            lock (lockers.GetLocker(deviceId))
            {
                // Throws ErrorException.ServerNotFound for an unknown id instead of returning
                // null.
                return GetDeviceInternal(deviceId).deviceInfo;
            }
        }

        public DeviceInfo[] GetDevices()
        {
            // Returns a snapshot array taken without any per-id lock; entries may change right
            // after.
            return devices.Values.Select(x => x.deviceInfo).ToArray();
        }

        public void DeleteDevice(Guid deviceId)
        {
            lock (lockers.GetLocker(deviceId))
            {
                if (devices.ContainsKey(deviceId))
                {
                    DeviceHolder temp;
                    devices.TryRemove(deviceId, out temp);
                }
            }
            // Dropped after leaving the lock, so the next call for this id starts with a new lock
            // entry.
            lockers.RemoveLocker(deviceId);
        }

        private DeviceHolder GetDeviceInternal(Guid deviceId)
        {
            try
            {

                lock (lockers.GetLocker(deviceId))
                {
                    DeviceHolder device;
                    if (devices.TryGetValue(deviceId, out device) == false)
                        throw ErrorException.ServerNotFound(deviceId);

                    return device;
                }
            }
            catch (ErrorException)
            {
                // Removes the lock entry created for the unknown id, then rethrows the same
                // exception to the caller.
                lockers.RemoveLocker(deviceId);
                throw;
            }
        }

        public void SetCreateData(Guid devId, string createData)
        {
            lock (lockers.GetLocker(devId))
            {
                GetDeviceInternal(devId).createdData = createData;
            }
        }

        public string GetCreateData(Guid devId)
        {
            lock (lockers.GetLocker(devId))
            {
                return GetDeviceInternal(devId).createdData;
            }
        }

        /// <summary>
        /// Each id is reloaded inside its own lock and its own database context: a missing row
        /// evicts the cached entry, and a found row replaces the holder completely.
        /// </summary>
        public void RefreshCache(IEnumerable<Guid> deviceIds)
        {
            var found = false;
            foreach (var deviceId in deviceIds)
            {
                lock (lockers.GetLocker(deviceId))
                {
                    using (var ctx = NvrDatabaseContext.Get())
                    {
                        // Entity ids are strings, so the Guid is compared in its default ToString
                        // form.
                        var device = ctx.Entities.Device.FirstOrDefault(dev => dev.Id == deviceId.ToString());
                        if (device == null)
                        {
                            if (devices.ContainsKey(deviceId))
                            {
                                DeviceHolder temp;
                                devices.TryRemove(deviceId, out temp);
                            }
                        }
                        else
                        {
                            found = true;
                            LoadDbDeviceToDictionary(devices, device);
                        }
                    }
                }
                if(!found)
                    lockers.RemoveLocker(deviceId);
            }
        }

        #endregion outer functions
        #region serialize class

        /// <summary>
        /// Mutable holder, so one field can be changed without rebuilding the other.
        /// </summary>
        private class DeviceHolder
        {
            public DeviceInfo deviceInfo;
            public string createdData;
        }

        #endregion serialize class

    }
}
