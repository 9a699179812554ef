/*
 * Stores and reads camera/device records. Reads such as GetDevice, GetDevices, FindDevice and
 * GetCreateData are answered from a DeviceCache. Writes first change the Device entity through
 * NvrDatabaseContext and save it, then apply the same change to the cached DeviceInfo. A static
 * constructor registers the AutoMapper mappings between DeviceInfo and the Device entity before
 * any instance is used. Most single-field setters share ExecuteSetOnDevice, which pairs an entity
 * change with a matching cache change and runs them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using JALNOBEX.Application;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Configurations;
using JALNOBEX.DAL.Common;
using JALNOBEX.Common;
using JALNOBEX.NVR.DAL.Configuration.Cahching;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Serialization;
using AutoMapper;
using JALNOBEX.Log;
using Mapper = AutoMapper.Mapper;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBDevice : DB
    {
        /// <summary>
        /// Backing field for the deviceCache property, filled on first access rather than in the
        /// constructor.
        /// </summary>
        private DeviceCache _deviceCache;
        /// <summary>
        /// Runs once per AppDomain before the first DBDevice is created or used, so the global
        /// AutoMapper maps exist before any Mapper.Map call in this class.
        /// </summary>
        static DBDevice()
        {
            CreateMapping();
        }

        private DeviceCache deviceCache
        {
            get
            {
                if (_deviceCache == null)
                {
                    _deviceCache = TenantLocator.Resolve<DeviceCache>();
                }
                return _deviceCache;
            }
        }

        /// <summary>
        /// Every construction resolves the cache and calls Init on it. The resolved instance is not
        /// stored here; the deviceCache property resolves its own on first use.
        /// </summary>
        public DBDevice()
        {
            var log = TenantLocator.ResolveLog("JALNOBEX.NVR.DAL");
            log.Write(LogLevel.Debug,string.Format("DBDevice - Init device cache"));
            TenantLocator.Resolve<DeviceCache>().Init();
            log.Write(LogLevel.Debug, string.Format("DBDevice - Init device cache finish"));
        }

        private static string UriToStr(Uri uri)
        {
            return String.Format("{0}:{1}", uri.Host, uri.Port);
        }

        private static Uri StrToUri(string uri)
        {
            return new UriBuilder("http://" + uri).Uri;
        }

        private static void CreateMapping()
        {
            // Entity direction: enums are stored as int or long, Secured becomes IsHttps, and a
            // missing user or user name becomes "". A present password is encrypted with
            // PasswordHandler before storage; a missing one becomes "".
            Mapper.CreateMap<DeviceInfo, Device>()
                .ForMember(dest => dest.Status, opt=> opt.MapFrom(src => (int)src.Status))
                .ForMember(dest => dest.EventMode, opt => opt.MapFrom(src => (int)src.EventMode))
                .ForMember(dest => dest.IsHttps, opt => opt.MapFrom(src => src.Secured))
                .ForMember(dest => dest.Username, opt => opt.MapFrom(src => src.User !=null && src.User.Name != null ? src.User.Name : ""))
                .ForMember(dest => dest.Password, opt => opt.MapFrom(src => src.User != null && src.User.Password != null ? PasswordHandler.EncryptPassword(src.User.Password) : ""))
                .ForMember(dest => dest.Properties, opt => opt.MapFrom(src => (long)src.Properties))
                .ForMember(dest => dest.PreferredServiceVersion, opt => opt.MapFrom(src => (int)src.PreferredServiceVersion));

            // Reverse direction: stored numbers are cast back to the enums, and a long?
            // MaxProfiles becomes int? (null stays null). A User is always built, with the stored
            // password decrypted.
            Mapper.CreateMap<Device, DeviceInfo>()
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => (DeviceStates)src.Status))
                .ForMember(dest => dest.EventMode, opt => opt.MapFrom(src => (EventModes)src.EventMode))
                .ForMember(dest => dest.MaxProfiles, opt => opt.MapFrom(src => src.MaxProfiles != null ? (int?)src.MaxProfiles.Value : null))
                .ForMember(dest => dest.Port, opt => opt.MapFrom(src => (int)src.Port))
                .ForMember(dest => dest.Secured, opt => opt.MapFrom(src => src.IsHttps))
                .ForMember(dest => dest.User, opt => opt.MapFrom(src => new User { Name = src.Username, Password = PasswordHandler.DecryptPassword(src.Password) }))
                .ForMember(dest => dest.Properties, opt => opt.MapFrom(src => (DeviceProperties)src.Properties))
                .ForMember(dest => dest.PreferredServiceVersion, opt => opt.MapFrom(src => (ServiceVersion)src.PreferredServiceVersion));

            // Track state and media type are stored as long in the entity and cast back to
            // OperationState and MediaType when read.
            Mapper.CreateMap<Types.Track, Track>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => (long)src.State))
                .ForMember(dest => dest.MediaType, opt => opt.MapFrom(src => (long)src.MediaType));

            Mapper.CreateMap<Track, Types.Track>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => (OperationState)src.State))
                .ForMember(dest => dest.MediaType, opt => opt.MapFrom(src => (MediaType)src.MediaType));
        }

        public DeviceInfo GetDevice(Guid devId)
        {
            return deviceCache.GetDevice(devId);
        }

        /// <summary>
        /// Returns the matching entity row, or null when no row has this string id.
        /// </summary>
        private Device GetDevice(string devId, DatabaseContext<NVRConfigurationEntities> context)
        {
            var res = context.Entities.Device.Where(dev => dev.Id == devId);
            if (!res.Any())
                return null;
            return res.First();
        }

        public DeviceInfo[] GetDevices()
        {
            return deviceCache.GetDevices();
        }

        /// <summary>
        /// Upserts the device in the database and then in the cache. The caller gets back the id
        /// that was saved.
        /// </summary>
        public Guid SetDevice(DeviceInfo devInfo)
        {
            using (var context = NvrDatabaseContext.Get())
     
            {
                var entities = context.Entities;
                Device dbDevice = Mapper.Map<Device>(devInfo);
                // SetId runs before the lookup, so dbDevice.Id is the key used to find an existing
                // row.
                SetId(dbDevice, devInfo);
                var tmpDevice = GetDevice(dbDevice.Id, context);
                // The mapped entity is given the stored CreateData of an existing row, so an
                // update keeps it; a new device gets null.
                dbDevice.CreateData = tmpDevice?.CreateData;
                entities.updateNsave("Device", dbDevice);
                // The caller's DeviceInfo receives the saved id before it is cached, so the cache
                // entry and the return value agree with the row.
                devInfo.Id = Guid.Parse(dbDevice.Id);
                deviceCache.SetDevice(devInfo);
                return devInfo.Id;
            }
            
        }

        /// <summary>
        /// A missing database row is not an error; the cache entry is removed in either case.
        /// </summary>
        public void DeleteDevice(Guid deviceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var id = deviceId.ToString();
                var res = entities.Device.Where(dev => dev.Id == id);

                if (res.Any())
                {
                    entities.deletedNsave(res.First());
                }
                deviceCache.DeleteDevice(deviceId);
            }
        }

        /// <summary>
        /// Searches only the cached devices. It matches the host string exactly (ordinal,
        /// case-sensitive) and the port exactly, and returns the first match or null.
        /// </summary>
        public DeviceInfo FindDevice(DnsEndPoint dnsEndPoint)
        {
            var findDevice = deviceCache.GetDevices()
                .Where(d => d.Host == dnsEndPoint.Host && d.Port == dnsEndPoint.Port);

            if (!findDevice.Any())
                return null;
            return findDevice.First();
        }

        public Guid? GetProviderStrategyId(Guid deviceId)
        {
            var device = deviceCache.GetDevice(deviceId);
            // The cache result is used without a null check, so the device must already be cached.
            return device.ProviderId;
        }

        public void SetMediaCapabilities(Guid deviceId, MediaCapabilities serviceCapabilities)
        {
            ExecuteSetOnDevice(deviceId,
                dbDevice =>
                {
                    // The entity stores MaxProfiles as long?, while the cache keeps the
                    // capability's own nullable value; null clears both.
                    dbDevice.MaxProfiles = serviceCapabilities.MaximumNumberOfProfiles == null ? (long?)null : serviceCapabilities.MaximumNumberOfProfiles.Value;
                },
                cacheDevice =>
                {
                    cacheDevice.MaxProfiles = serviceCapabilities.MaximumNumberOfProfiles;
                });
        }

        /// <summary>
        /// Throws when the row is missing, so the cache is touched only after a successful save.
        /// </summary>
        public void UpdateMac(Guid deviceId, string mac)
        {
            using (var context = NvrDatabaseContext.Get())     
            {
                var entities = context.Entities;
                var devId = deviceId.ToString();
                var res = entities.Device.Where(vs => vs.Id == devId);
                if (!res.Any())
                {
                    throw new Exception("UpdateMac - Cannot find device in DB, deviceId:" + deviceId);
                }
                Device device = res.First();
                device.MacAddress = mac;
                entities.updateNsave("Device", device);
                // Changes the object returned by the cache in place rather than storing a new
                // entry.
                deviceCache.GetDevice(deviceId).MacAddress = mac;
            }

        }

        public void SetEventMode(Guid deviceId, EventModes mode)
        {
            ExecuteSetOnDevice(deviceId,
                dbDevice =>
                {
                    dbDevice.EventMode = (int)mode;
                },
                cacheDevice =>
                {
                    cacheDevice.EventMode = mode;
                });
        }

        /// <summary>
        /// A null port leaves the stored and cached port unchanged; the host and the HTTPS flag are
        /// always overwritten.
        /// </summary>
        public void UpdateHostName(Guid deviceId, string hostName, int? port, bool secured)
        {
            ExecuteSetOnDevice(deviceId,
                dev =>
                {
                    dev.Host = hostName;
                    if (port != null)
                        dev.Port = port.Value;
                    dev.IsHttps = secured;
                },
                devCache =>
                {
                    devCache.Host = hostName;
                    devCache.Secured = secured;
                    if (port != null)
                        devCache.Port = port.Value;
                });

        }

        /// <summary>
        /// The database gets the encrypted password and the cache the plain one, matching what the
        /// Device-to-DeviceInfo map produces by decrypting. The cached device's User must not be
        /// null.
        /// </summary>
        public void UpdateUser(Guid deviceId, string username, string pass)
        {
            ExecuteSetOnDevice(deviceId,
                dev =>
                {
                    dev.Username = username;
                    dev.Password = PasswordHandler.EncryptPassword(pass);
                },
                devCache =>
                {
                    devCache.User.Name = username;
                    devCache.User.Password = pass;
                });
        }

        /// <summary>
        /// Only sets the flag to true; nothing here clears it.
        /// </summary>
        public void SetDevicePersistent(Guid deviceId)
        {
            ExecuteSetOnDevice(deviceId,
                dbDevice =>
                {
                    dbDevice.Persistent = true;
                },
                cacheDevice =>
                {
                    cacheDevice.Persistent = true;
                });
        }


        /// <summary>
        /// Serializes createData with the DataContract serializer and stores the resulting string.
        /// GetCreateData&lt;T&gt; reads it back.
        /// </summary>
        public void SetCreateData<T>(Guid devId, T createData)
        {
            string serializedObj = SerializationHelper.DataContractSerialize<T>(createData);
            SetSerializeCreateData(devId,serializedObj);
        }

        /// <summary>
        /// Throws when the row is missing. The cache is updated only after the database context is
        /// disposed, and only if the save did not throw.
        /// </summary>
        public void SetSerializeCreateData(Guid devId, string data)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var deviceId = devId.ToString();
                var res = entities.Device.Where(vs => vs.Id == deviceId);
                if (!res.Any())
                {
                    throw new Exception("UpdateUser - Cannot find device in DB, deviceId:" + devId);
                }
                Device device = res.First();
                device.CreateData = data;
                entities.updateNsave("Device", device);
            }
            deviceCache.SetCreateData(devId, data);
        }

        public void SetPreferredServiceVersion(Guid devId, ServiceVersion preferredServiceVersion)
        {
            ExecuteSetOnDevice(devId,
                (dbDevice) =>
                {
                    dbDevice.PreferredServiceVersion = (int)preferredServiceVersion;
                },
                (cacheDevice) =>
                {
                    cacheDevice.PreferredServiceVersion = preferredServiceVersion;
                });
        }

        /// <summary>
        /// Reads the serialized string from the cache only, then deserializes it as T, so T should
        /// match the type passed to SetCreateData.
        /// </summary>
        public T GetCreateData<T>(Guid devId) where T : class
        {
            var data = deviceCache.GetCreateData(devId);
            return SerializationHelper.DataContractDeserialize<T>(data);
        }

        public string GetSerializeCreateData(Guid devId)
        {
            var data = deviceCache.GetCreateData(devId);
            return data;
        }

        /// <summary>
        /// Passes the ids straight to the cache; no database access happens here.
        /// </summary>
        public void RefreshCache(IEnumerable<Guid> deviceIds)
        {
            deviceCache.RefreshCache(deviceIds);
        }

        /// <summary>
        /// Keeps database and cache in step for a single device. The entity is loaded, changed by
        /// dbSetAction and saved inside the context. cacheSetAction then runs on the cached object
        /// after the context is disposed.
        /// </summary>
        private void ExecuteSetOnDevice(Guid devId, Action<Device> dbSetAction, Action<DeviceInfo> cacheSetAction)
        {
            DeviceInfo cacheDevice;
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var deviceId = devId.ToString();
                Device dbDevice = entities.Device.Where(device => device.Id == deviceId).FirstOrDefault();

                // A missing row throws before either action runs, so neither store is changed.
                if (dbDevice == null)
                {
                    throw new Exception("ExecuteSetOnDevice - Cannot find device in DB, deviceId:" + devId);
                }

                dbSetAction(dbDevice);
                entities.updateNsave("Device", dbDevice);
            }
            // Any exception from the lookup or the save above skips this step, so the cache is
            // never ahead of the database.
            cacheDevice = deviceCache.GetDevice(devId);

            cacheSetAction(cacheDevice);
        }
    }
}
