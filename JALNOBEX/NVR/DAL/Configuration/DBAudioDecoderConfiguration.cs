/*
 * Stores and reads audio decoder configurations for devices, converting between the shared type in
 * JALNOBEX.NVR.Types and the entity class with AutoMapper maps that the static constructor
 * registers once. Each public method opens its own context from NvrDatabaseContext.Get and
 * disposes it on return, except the overload that takes an existing NVRConfigurationEntities. Rows
 * are keyed by a string Id holding a Guid and tied to a device by a DeviceId string, so Guid
 * arguments are turned into strings before comparison. SetDeviceComponent and GetConfig let
 * generic IDBBaseDeviceComponent callers reach the same save and load paths.
 */
using AutoMapper;
using System;
using System.Linq;
using System.Collections.Generic;
using JALNOBEX.NVR.Types;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBAudioDecoderConfiguration : DB,IDBBaseDeviceComponent<JALNOBEX.NVR.Types.AudioDecoderConfiguration>
    {
        /// <summary>
        /// Runs once before the class is first used, so both maps exist before any Map call in this
        /// class.
        /// </summary>
        static DBAudioDecoderConfiguration()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            Mapper.CreateMap<JALNOBEX.NVR.Types.AudioDecoderConfiguration, AudioDecoderConfiguration>();
            Mapper.CreateMap<AudioDecoderConfiguration, JALNOBEX.NVR.Types.AudioDecoderConfiguration>();
        }

        /// <summary>
        /// Uses the caller's context, so it can run inside another operation's context. It returns
        /// null when no row has the id; otherwise it maps the first match to the shared type.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioDecoderConfiguration GetAudioDecoderConfiguration(NVRConfigurationEntities db, Guid id)
        {
            string idStr = id.ToString();
            var tmp = db.AudioDecoderConfiguration.Where(dec => dec.Id == idStr);
            if (tmp.Count() == 0)
            {
                return null;
            }
            else
            {
                return Mapper.Map<JALNOBEX.NVR.Types.AudioDecoderConfiguration>(tmp.First());
            }
        }

        /// <summary>
        /// Opens and disposes its own context around the lookup that takes a context.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioDecoderConfiguration GetAudioDecoderConfiguration(Guid id)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                return GetAudioDecoderConfiguration(db, id);
            }
        }

        /// <summary>
        /// Maps conf to an entity, lets DB.SetId settle its Id, stamps the device and sync flag,
        /// then saves through updateNsave. The result is dec.Id parsed back, so Guid.Parse throws
        /// FormatException if that Id is not a Guid string.
        /// </summary>
        public Guid SetAudioDecoderConfiguration(JALNOBEX.NVR.Types.AudioDecoderConfiguration conf, Guid deviceId, bool isSynced)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var dec = Mapper.Map<AudioDecoderConfiguration>(conf);
                DB.SetId(dec, conf);

                dec.DeviceId = deviceId.ToString();
                dec.SyncState = isSynced;
                db.updateNsave("AudioDecoderConfiguration", dec);

                return Guid.Parse(dec.Id);
            }
        }

        public void DeleteAudioDecoderConfigurations(Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var audioDecoderConfigs = db.AudioDecoderConfiguration.Where(adc => adc.DeviceId == deviceId.ToString());
                // When the device has no rows, no transaction is opened. Otherwise removal and
                // SaveChanges run inside one transaction, and an exception in SaveChanges leaves
                // Commit unreached.
                if(audioDecoderConfigs.Count() != 0)
                {
                    using (var trans = context.BeginTransaction())
                    {
                        db.AudioDecoderConfiguration.RemoveRange(audioDecoderConfigs);
                        db.SaveChanges();
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null without querying when token is null or empty, and also null when the device
        /// has no row with that token. When several rows match, the first is used.
        /// </summary>
        public Guid? FindAudioDecoderConfigurationId(String token, Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                if (!String.IsNullOrEmpty(token))
                {
                    string id = deviceId.ToString();
                    var tmp = db.AudioDecoderConfiguration.Where(vec => (vec.DeviceId == id) && (vec.Token == token));

                    if (tmp.Count() == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return Guid.Parse(tmp.First().Id);
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A null devToken, or one that Guid.TryParse rejects such as "abc", returns every row of
        /// every device rather than none.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioDecoderConfiguration[] GetAudioDecoderConfigurations(String devToken = null)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                IQueryable<AudioDecoderConfiguration> dbobjs;
                List<JALNOBEX.NVR.Types.AudioDecoderConfiguration> ret = new List<JALNOBEX.NVR.Types.AudioDecoderConfiguration>();
                Guid id;
                if (devToken != null && Guid.TryParse(devToken, out id))
                {
                    // Reformatting through ToString means braced or uppercase input is compared in
                    // the lowercase hyphenated form that Guid.ToString produces.
                    string deviceId = id.ToString();
                    dbobjs = entities.AudioDecoderConfiguration.Where((conf) => conf.DeviceId == deviceId);
                }
                else
                {
                    dbobjs = (from conf in entities.AudioDecoderConfiguration select conf);
                }

                foreach (var dbobj in dbobjs)
                {
                    ret.Add(Mapper.Map<JALNOBEX.NVR.Types.AudioDecoderConfiguration>(dbobj));
                }

                return ret.ToArray();
            }
        }

        /// <summary>
        /// Interface adapters that forward to the save and load methods above.
        /// </summary>
        public Guid? SetDeviceComponent(JALNOBEX.NVR.Types.AudioDecoderConfiguration deviceComponent, Guid deviceId, bool isSynced)
        {
            return SetAudioDecoderConfiguration(deviceComponent, deviceId, isSynced);
        }

        public JALNOBEX.NVR.Types.AudioDecoderConfiguration GetConfig(Guid configId)
        {
            return GetAudioDecoderConfiguration(configId);
        }

        /// <summary>
        /// Loads the tracked row, sets SyncState and saves. An id with no row throws a plain
        /// Exception that names the id.
        /// </summary>
        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                string id = configId.ToString();
                var tmp = db.AudioDecoderConfiguration.Where(conf => conf.Id == id);
                if (tmp.Count() == 0)
                {
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId);
                }

                tmp.First().SyncState = IsSynced;
                db.SaveChanges();
            }
        }
    }
}
