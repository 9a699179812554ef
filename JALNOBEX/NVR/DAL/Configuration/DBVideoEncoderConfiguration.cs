/*
 * Reads, writes and deletes video encoder configuration rows for devices, converting between the
 * NVR VideoEncoderConfiguration type and its database entity through AutoMapper mappings
 * registered once in the static constructor. Each public method opens its own NvrDatabaseContext
 * and disposes it before returning. The one exception is the GetVideoEncoderConfiguration overload
 * that is handed an existing entities object. Rows carry a SyncState flag:
 * AddVideoEncoderConfiguration and SetVideoEncoderConfiguration set it from their callers,
 * CreateVideoEncoderConfiguration marks rows synced, SetConfigSyncState changes it, and
 * GetNotSyncConfigs lists the unsynced ids for a device.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    using Common = JALNOBEX.Common;

    public class DBVideoEncoderConfiguration : DB, IDBBaseDeviceComponent<Types.VideoEncoderConfiguration>
    {
        static DBVideoEncoderConfiguration()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            // The entity keeps the resolution as two long columns and the encoding enum as its
            // long value. For example, 1920x1080 becomes Resolution_X 1920 and Resolution_Y 1080.
            Mapper.CreateMap<Types.VideoEncoderConfiguration, JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration>()
                .ForMember(dest => dest.Resolution_X, opt => opt.MapFrom<long>(src => src.VideoResolution.Width))
                .ForMember(dest => dest.Resolution_Y, opt => opt.MapFrom<long>(src => src.VideoResolution.Height))
                .ForMember(dest => dest.VideoEncoding, opt => opt.MapFrom<long>(src => (long)src.VideoEncoding));


            // Reading back casts the long and numeric columns down to int or float, and rebuilds
            // VideoResolution from the two resolution columns.
            Mapper.CreateMap<JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration, JALNOBEX.NVR.Types.VideoEncoderConfiguration>()
                .ForMember(dest => dest.VideoResolution, opt => opt.Ignore())
                .ForMember(dest => dest.VideoEncoding, opt => opt.MapFrom(src => (Common.Types.VideoEncodingType)src.VideoEncoding))
                .ForMember(dest => dest.VideoResolution, opt => opt.MapFrom(src => new Common.Types.VideoResolution { Height = (int)src.Resolution_Y, Width = (int)src.Resolution_X }))
                .ForMember(dest => dest.Bitrate, opt => opt.MapFrom(src => (int)src.Bitrate))
                .ForMember(dest => dest.FPS, opt => opt.MapFrom(src => (float)src.FPS))
                .ForMember(dest => dest.GopSize, opt => opt.MapFrom(src => (int)src.GopSize))
                .ForMember(dest => dest.CompressionProfile, opt => opt.MapFrom(src => (int)src.CompressionProfile));
        }

        public JALNOBEX.NVR.Types.VideoEncoderConfiguration[] GetVideoEncoderConfigurations(string devToken = null)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var confList = new List<JALNOBEX.NVR.Types.VideoEncoderConfiguration>();
                IQueryable < JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration> confQuery;
                Guid guidParse;
                // A devToken that is null, empty or not a Guid falls back to returning every
                // configuration. A valid one is rewritten through Guid.ToString(), which gives the
                // lowercase hyphenated form, before it is compared with DeviceId.
                if (!string.IsNullOrEmpty(devToken) && Guid.TryParse(devToken,out guidParse))
                {
                    var strVal = guidParse.ToString();
                    confQuery = db.VideoEncoderConfiguration.Where(conf => conf.DeviceId == strVal);
                }
                else {
                    confQuery = db.VideoEncoderConfiguration.Select(conf => conf);
                }

                foreach (var conf in confQuery)
                {
                    var mappedConf = Mapper.Map<JALNOBEX.NVR.Types.VideoEncoderConfiguration>(conf);
                    confList.Add(mappedConf);
                }
                return confList.ToArray();
            }
        }

        public JALNOBEX.NVR.Types.VideoEncoderConfiguration[] GetVideoEncoderConfigurations(string devToken, string encodingToken)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // A null token means that column is not filtered. Tokens are compared as raw
                // strings, without the Guid normalisation used by the other overload.
                var list = context.Entities.VideoEncoderConfiguration.Where(conf => (devToken == null || conf.DeviceId == devToken) && (encodingToken == null || conf.Id == encodingToken));
                var res = new List<JALNOBEX.NVR.Types.VideoEncoderConfiguration>();
                foreach (var itm in list)
                {
                    res.Add(Mapper.Map<JALNOBEX.NVR.Types.VideoEncoderConfiguration>(itm));
                }
                return res.ToArray();
            }
        }

        /// <summary>
        /// Takes the caller's entities object so it can run inside an existing context. Returns
        /// null when no row has this Id.
        /// </summary>
        public JALNOBEX.NVR.Types.VideoEncoderConfiguration GetVideoEncoderConfiguration(JALNOBEX.NVR.DAL.Configuration.NVRConfigurationEntities db, Guid id)
        {
            string idString = id.ToString();
            var queryObj = db.VideoEncoderConfiguration.Where(enc => enc.Id == idString);
            if (queryObj.Count() == 0)
            {
                return null;
            }
            var enObj = queryObj.First();
            return Mapper.Map<JALNOBEX.NVR.Types.VideoEncoderConfiguration>(enObj);
        }

        public JALNOBEX.NVR.Types.VideoEncoderConfiguration GetVideoEncoderConfiguration(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                return GetVideoEncoderConfiguration(db, id);
            }
        }

        public Guid SetVideoEncoderConfiguration(JALNOBEX.NVR.Types.VideoEncoderConfiguration conf,bool isSynced)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var confDATA = Mapper.Map<JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration>(conf);
                SetId(confDATA, conf);
                confDATA.SyncState = isSynced;

                // This path only updates. If IsEntityExists reports no matching row, it throws
                // instead of inserting, so new rows must go through AddVideoEncoderConfiguration.
                if (!db.IsEntityExists("VideoEncoderConfiguration", confDATA))
                {
                    throw new Exception("Cannot add new EncoderConfiguration to db");
                }
                else
                {
                    db.updateNsave("VideoEncoderConfiguration", confDATA);
                    return Guid.Parse(confDATA.Id);
                }
            }
        }

        public void SetConfigSyncState(Guid configId,bool IsSynced)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var configIdStr = configId.ToString();
                // Throws when the Id is unknown. Otherwise it changes the tracked entity and saves
                // it.
                var result = db.VideoEncoderConfiguration.Where(conf => conf.Id == configIdStr);
                if (!result.Any())
                {
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId.ToString());
                }
                result.First().SyncState = IsSynced;
                db.SaveChanges();

            }
        }

        public async Task<Guid[]> GetNotSyncConfigs(Guid deviceId)
        {
            var devId = deviceId.ToString();
            // The await sits inside the using block, so the context stays open until the query has
            // finished. Only rows for this device with SyncState false are returned, as Guids
            // parsed from their Id column.
            using (var context = NvrDatabaseContext.Get())
            {
                // Wait for the asynchronous query to complete.  
                return (
                    await
                    context.Entities.VideoEncoderConfiguration.Where(x => x.DeviceId == devId && x.SyncState == false)
                           .ToArrayAsync()).Select(x =>
                {
                    return Guid.Parse(x.Id);
                }).ToArray();
            }
        }

        public Guid AddVideoEncoderConfiguration(JALNOBEX.NVR.Types.VideoEncoderConfiguration conf, Guid deviceID, bool isSynced)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                // Passes the entity to updateNsave without the existence check done in
                // SetVideoEncoderConfiguration. The deviceID parameter overrides whatever DeviceId
                // the mapping produced.
                var confDATA = Mapper.Map<JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration>(conf);
                SetId(confDATA, conf);
                confDATA.DeviceId = deviceID.ToString();
                confDATA.SyncState = isSynced;

                db.updateNsave("VideoEncoderConfiguration", confDATA);


                return Guid.Parse(confDATA.Id);
            }
        }

        public void DeleteVideoEncoderConfigurations(Guid deviceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var stringDeviceID = deviceId.ToString();
                var lst = db.VideoEncoderConfiguration.Where(vec => vec.DeviceId == stringDeviceID);
                // With no matching rows, no transaction is opened. Otherwise all of the device's
                // rows are removed and saved in one transaction.
                if (lst.Any())
                {
                    using (var tran = context.BeginTransaction())
                    {
                        db.VideoEncoderConfiguration.RemoveRange(lst);
                        db.SaveChanges();
                        tran.Commit();
                    }
                }
            }
        }

        public Guid? FindVideoEncoderConfigurationId(string token, Guid deviceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                // An empty or null token returns null without querying. Otherwise the result is
                // the Id of the first row matching both the device and the token, or null if none
                // does.
                if (!string.IsNullOrEmpty(token))
                {
                    var stringDeviceID = deviceId.ToString();
                    var lst =
                        db.VideoEncoderConfiguration.Where(
                            vec => vec.DeviceId == stringDeviceID && vec.Token == token);
                    return lst.Count() == 0 ? (Guid?)null : Guid.Parse(lst.First().Id);
                }
                else
                {
                    return null;
                }
            }
        }

        public void SetMulticast(Guid encodingId, string multicastAddress, int multicastPort, int? ttl, bool autoStart)
        {
            System.Net.IPAddress retip;
            if (multicastAddress == null || !System.Net.IPAddress.TryParse(multicastAddress, out retip))
            {
                multicastAddress = "239.0.0.0";
            }
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var encIdString = encodingId.ToString();
                var enc = db.VideoEncoderConfiguration.Where(en => en.Id == encIdString).FirstOrDefault();

                // An unknown encodingId leaves the database unchanged and raises no error.
                if (enc != null)
                {
                    enc.MulticastAddress = multicastAddress;
                    enc.MulticastPort = multicastPort;
                    enc.TTL = ttl;
                    enc.AutoStart = autoStart;
                    db.updateNsave("VideoEncoderConfiguration", enc);
                }
            }
        }

        #region IBaseDeviceProperty
        /// <summary>
        /// This interface member always returns a non-null Guid, because
        /// AddVideoEncoderConfiguration returns a plain Guid.
        /// </summary>
        public Guid? SetDeviceComponent(Types.VideoEncoderConfiguration deviceComponent, Guid deviceId,bool isSynced)
        {
            return AddVideoEncoderConfiguration(deviceComponent, deviceId, isSynced);
        }

        public Types.VideoEncoderConfiguration GetConfig(Guid configId)
        {
            return GetVideoEncoderConfiguration(configId);
        }



        public void CreateVideoEncoderConfiguration(JALNOBEX.NVR.Types.VideoEncoderConfiguration[] videoEncoderConfigurations, Guid deviceId)
        {
            // Select is lazy, so this lambda runs only when AddRange enumerates it inside the
            // context below. That is also when it sets DeviceId on the caller's objects.
            var dbVideoEncoderConfigurations = videoEncoderConfigurations.Select(ve =>
            {
            ve.DeviceId = deviceId;
            var en = Mapper.Map<JALNOBEX.NVR.DAL.Configuration.VideoEncoderConfiguration>(ve);
            SetId(en, ve);
            // Rows created here are marked synced, so GetNotSyncConfigs does not report them until
            // SetConfigSyncState clears the flag.
            en.SyncState = true;
            return en;
        });

            using (var context = NvrDatabaseContext.Get())
            {
                context.Entities.VideoEncoderConfiguration.AddRange(dbVideoEncoderConfigurations);
                context.Entities.SaveChanges();
            }
        }
        #endregion
    }
}
