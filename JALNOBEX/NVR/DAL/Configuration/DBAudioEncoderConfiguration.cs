/*
 * Persists audio encoder configurations per device and converts them to and from the shared type,
 * using AutoMapper maps that the static constructor sets up once. Lookups by id, by device and
 * token, and by device filter rows whose string Id and DeviceId hold Guids. Most methods open and
 * dispose their own context from NvrDatabaseContext.Get. Save paths stamp DeviceId and SyncState;
 * SetConfigSyncState and GetNotSyncConfigs let callers mark rows and later find those not yet
 * synced. SetMulticast changes only the multicast fields of an existing row.
 */
using AutoMapper;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.DAL.Common;
using System.Net;
using System.Threading.Tasks;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBAudioEncoderConfiguration : DB, IDBBaseDeviceComponent<JALNOBEX.NVR.Types.AudioEncoderConfiguration>
    {
        static DBAudioEncoderConfiguration()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            // AudioEncoding is an enum on the shared type but a long column here, so it is cast
            // each way. BitRate and SampleRate are narrowed from long to int when read back.
            Mapper.CreateMap<JALNOBEX.NVR.Types.AudioEncoderConfiguration, AudioEncoderConfiguration>()
                .ForMember(dest => dest.AudioEncoding, opt => opt.MapFrom(src => (long)src.AudioEncoding))
                ;
            Mapper.CreateMap<AudioEncoderConfiguration, JALNOBEX.NVR.Types.AudioEncoderConfiguration>()
                .ForMember(dest => dest.AudioEncoding, opt => opt.MapFrom(src => (AudioEncodingType)src.AudioEncoding))
                .ForMember(dest => dest.BitRate, opt => opt.MapFrom(src => (int)src.BitRate))
                .ForMember(dest => dest.SampleRate, opt => opt.MapFrom(src => (int)src.SampleRate))
                ;
        }

        /// <summary>
        /// Uses the caller's context. It returns null when no row has the id; otherwise it maps the
        /// first match.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioEncoderConfiguration GetAudioEncoderConfiguration(NVRConfigurationEntities db, Guid id)
        {
            string idStr = id.ToString();
            var tmp = db.AudioEncoderConfiguration.Where(enc => enc.Id == idStr);
            if (tmp.Count() == 0)
            {
                return null;
            }
            else
            {
                return Mapper.Map<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(tmp.First());
            }
        }

        public JALNOBEX.NVR.Types.AudioEncoderConfiguration GetAudioEncoderConfiguration(Guid id)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                return GetAudioEncoderConfiguration(db, id);
            }
        }

        /// <summary>
        /// Same flow as the decoder save: map, DB.SetId, stamp device and sync flag, updateNsave,
        /// then parse enc.Id, which throws FormatException if it is not a Guid string.
        /// </summary>
        public Guid SetAudioEncoderConfiguration(JALNOBEX.NVR.Types.AudioEncoderConfiguration conf, Guid deviceId, bool isSynced)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var enc = Mapper.Map<AudioEncoderConfiguration>(conf);
                DB.SetId(enc, conf);

                enc.DeviceId = deviceId.ToString();
                enc.SyncState = isSynced;
                db.updateNsave("AudioEncoderConfiguration", enc);

                return Guid.Parse(enc.Id);
            }
        }

        public void DeleteAudioEncoderConfigurations(Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                string devId = deviceId.ToString();
                var audioEncoderConfigs = db.AudioEncoderConfiguration.Where(aec => aec.DeviceId == devId);
                // When the device has no rows, no transaction is opened. Otherwise RemoveRange and
                // SaveChanges run in one transaction that commits only after the save succeeds.
                if(audioEncoderConfigs.Count() != 0)
                {
                    using (var trans = context.BeginTransaction())
                    {
                        db.AudioEncoderConfiguration.RemoveRange(audioEncoderConfigs);
                        db.SaveChanges();
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// A null or non-Guid devToken returns every row. A valid Guid is normalized with ToString
        /// before filtering by DeviceId.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioEncoderConfiguration[] GetAudioEncoderConfigurations(String devToken)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                List<JALNOBEX.NVR.Types.AudioEncoderConfiguration> ret = new List<JALNOBEX.NVR.Types.AudioEncoderConfiguration>();

                IQueryable<AudioEncoderConfiguration> dbEncs;

                Guid id;
                if (devToken != null && Guid.TryParse(devToken, out id))
                {
                    string deviceId = id.ToString();
                    dbEncs = db.AudioEncoderConfiguration.Where(conf => conf.DeviceId == deviceId);
                }
                else
                {
                    dbEncs = (from conf in db.AudioEncoderConfiguration select conf);
                }

                foreach (var dbEnc in dbEncs)
                {
                    ret.Add(Mapper.Map<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(dbEnc));
                }
                return ret.ToArray();
            }
        }

        /// <summary>
        /// Unlike the single-argument overload, devToken and encodingToken are compared as given,
        /// with no Guid parsing, so they match only text identical to the stored DeviceId and Id. A
        /// null argument drops that filter, and with both null every row is returned.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioEncoderConfiguration[] GetAudioEncoderConfigurations(String devToken, String encodingToken)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var enc = context.Entities.AudioEncoderConfiguration.Where(
                    conf => ((devToken == null || conf.DeviceId == devToken) && (encodingToken == null || conf.Id == encodingToken))
                );
                List<JALNOBEX.NVR.Types.AudioEncoderConfiguration> ret = new List<JALNOBEX.NVR.Types.AudioEncoderConfiguration>();
                foreach (var item in enc)
                {
                    ret.Add(Mapper.Map<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(item));
                }
                return ret.ToArray();
            }
        }

        /// <summary>
        /// Returns null without querying for a null or empty token, and null when the device has no
        /// row with that token. Otherwise it returns the first match's Id parsed as a Guid.
        /// </summary>
        public Guid? FindAudioEncoderConfigurationId(string token, Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                if (!String.IsNullOrEmpty(token))
                {
                    string id = deviceId.ToString();
                    var tmp = db.AudioEncoderConfiguration.Where(vec => (vec.DeviceId == id) && (vec.Token == token));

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

        public Guid? SetDeviceComponent(JALNOBEX.NVR.Types.AudioEncoderConfiguration deviceComponent, Guid deviceId, bool isSynced)
        {
            return SetAudioEncoderConfiguration(deviceComponent, deviceId, isSynced);
        }

        public JALNOBEX.NVR.Types.AudioEncoderConfiguration GetConfig(Guid configId)
        {
            return GetAudioEncoderConfiguration(configId);
        }

        /// <summary>
        /// Loads the tracked row, sets SyncState and saves. An unknown id throws a plain Exception
        /// that names the id.
        /// </summary>
        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                string id = configId.ToString();
                var tmp = db.AudioEncoderConfiguration.Where(conf => conf.Id == id);
                if (tmp.Count() == 0)
                {
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId);
                }

                tmp.First().SyncState = IsSynced;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Matches on both token and device. With no match it returns null; otherwise it maps the
        /// first row.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioEncoderConfiguration GetAudioEncoderConfiguration(Guid deviceId, String token)
        {
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                string devId = deviceId.ToString();
                var tmp = db.AudioEncoderConfiguration.Where(enc => enc.Token == token && enc.DeviceId == devId);
                if (tmp.Count() == 0)
                {
                    return null;
                }
                else
                {
                    return Mapper.Map<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(tmp.First());
                }
            }
        }

        /// <summary>
        /// An address that is null, or that IPAddress.TryParse rejects, is replaced by a fixed
        /// default before the update, so unparsable text is never stored here. An unknown
        /// encodingId leaves the table unchanged and raises no error.
        /// </summary>
        public void SetMulticast(Guid encodingId, String multicastAddress, Int32 multicastPort, Int32? ttl, Boolean autoStart)
        {
            IPAddress tmp;
            if (multicastAddress == null ||
                !IPAddress.TryParse(multicastAddress, out tmp))
            {
                multicastAddress = "239.0.0.0";
            }

            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                string id = encodingId.ToString();
                var audioEncoder = db.AudioEncoderConfiguration.Where(en => en.Id == id).FirstOrDefault();
                if (audioEncoder != null)
                {
                    audioEncoder.MulticastAddress = multicastAddress;
                    // The Int32 port widens into the nullable long column, and ttl may stay null.
                    audioEncoder.MulticastPort = multicastPort;
                    audioEncoder.TTL = ttl;
                    audioEncoder.AutoStart = autoStart;
                    db.updateNsave("AudioEncoderConfiguration", audioEncoder);
                }
            }
        }

        /// <summary>
        /// Awaiting inside the using keeps the context open until the query finishes. It returns
        /// the ids of this device's rows whose SyncState is false, or an empty array when all are
        /// synced.
        /// </summary>
        public async Task<Guid[]> GetNotSyncConfigs(Guid deviceId)
        {
            String devId = deviceId.ToString();
            using (DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                var ret = await context.Entities.AudioEncoderConfiguration.Where(x => x.DeviceId == devId && x.SyncState == false).ToArrayAsync();

                return ret.Select(x => Guid.Parse(x.Id)).ToArray();
            }
        }
    }
}
