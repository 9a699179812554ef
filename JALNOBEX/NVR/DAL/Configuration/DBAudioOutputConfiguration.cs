/*
 * Stores and loads audio output configurations, each linked to an audio output entity, with
 * AutoMapper maps that rename Level to OutputLevel and back. Reads use Include("AudioOutput") so
 * the OutputToken mapping can read the linked output's Token. Saving a configuration first
 * resolves its output token through DBAudioOutput.FindAudioOutputId, so the audio output must
 * already be stored for that device. Each configuration carries a SyncState flag, which is set on
 * save and can be changed later by id.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBAudioOutputConfiguration : DB, IDBBaseDeviceComponent<Types.AudioOutputConfiguration>
    {

        static DBAudioOutputConfiguration()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            // OutputToken is read through the AudioOutput navigation property, which needs the
            // related row loaded. Every query here that maps to Types does load it.
            Mapper.CreateMap<AudioOutputConfiguration, Types.AudioOutputConfiguration>()
                .ForMember(dest => dest.OutputToken, opt => opt.MapFrom(src => src.AudioOutput.Token))
                .ForMember(dest => dest.Level, opt => opt.MapFrom(src => src.OutputLevel));
            Mapper.CreateMap<Types.AudioOutputConfiguration, AudioOutputConfiguration>()
                .ForMember(dest => dest.OutputLevel, opt => opt.MapFrom(src => src.Level));
        }


        public Types.AudioOutputConfiguration GetAudioOutputConfiguration(NVRConfigurationEntities db, Guid id)
        {
            var idStr = id.ToString();
            var dbSource = from outp in db.AudioOutputConfiguration.Include("AudioOutput")
                           where outp.Id == idStr
                           select outp;

            if (!dbSource.Any())
                return null;

            return Mapper.Map<Types.AudioOutputConfiguration>(dbSource.First());
        }

        public Types.AudioOutputConfiguration GetAudioOutputConfiguration(Guid id)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                return GetAudioOutputConfiguration(db, id);
            }
        }

        /// <summary>
        /// A null devToken or sourceToken drops that filter, so passing both as null returns every
        /// configuration. sourceToken is matched against the configuration Id, not its Token, and
        /// devToken is compared as given, with no Guid reformatting.
        /// </summary>
        public Types.AudioOutputConfiguration[] GetAudioOutputConfigurations(string devToken, string sourceToken)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                IQueryable<AudioOutputConfiguration> result = _db.Entities.AudioOutputConfiguration.Include("AudioOutput").Where(src => (devToken == null || src.DeviceId == devToken) && (sourceToken == null || src.Id == sourceToken));

                List<Types.AudioOutputConfiguration> list = new List<Types.AudioOutputConfiguration>();
                foreach (var conf in result)
                {
                    list.Add(Mapper.Map<Types.AudioOutputConfiguration>(conf));
                }
                return list.ToArray();
            }
        }


        public Types.AudioOutputConfiguration[] GetAudioOutputConfigurations(string devToken)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                var list = new List<Types.AudioOutputConfiguration>();
                Guid devId;
                
                IQueryable<AudioOutputConfiguration> query;
                // devToken is parsed and then rewritten in Guid.ToString form, so an uppercase or
                // braced Guid string still matches the stored lowercase device id. A null or
                // unparseable value such as "abc" falls through to the branch that returns
                // configurations for all devices.
                if (devToken != null && Guid.TryParse(devToken, out devId))
                {
                    string dId = devId.ToString();
                    query = from src in db.AudioOutputConfiguration.Include("AudioOutput")
                            where src.DeviceId == dId
                            select src;
                }
                else
                {
                    query = from src in db.AudioOutputConfiguration.Include("AudioOutput")
                            select src;
                }

                foreach (var t in query)
                {

                    var blob = Mapper.Map<Types.AudioOutputConfiguration>(t);
                    list.Add(blob);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Opens its own context through GetAudioOutputConfiguration(Guid) and returns null when
        /// the id is not found.
        /// </summary>
        public Types.AudioOutputConfiguration GetConfig(Guid configId)
        {
            return GetAudioOutputConfiguration(configId);
        }


        public Guid SetAudioOutputConfiguration(Types.AudioOutputConfiguration output, Guid deviceId, bool isSynced)
        {
            DBAudioOutput dbOutputs = new DBAudioOutput();

            // The output is looked up before the context is opened. A null or empty token also
            // produces null here and leads to the ArgumentException.
            var outputToken = dbOutputs.FindAudioOutputId(output.OutputToken, deviceId);
            if (!outputToken.HasValue)
                throw new ArgumentException($"DBAudioOutputConfiguration - SetAudioOutputConfiguration, Error cannot find AudioOutputId for output token:{output.OutputToken}, deviceId:{deviceId}");

            // This writes the resolved id into the caller's object, so the change is visible to
            // the caller after the method returns.
            output.OutputId = outputToken.Value;

            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                var sOut = Mapper.Map<AudioOutputConfiguration>(output);

                SetId(sOut, output);

                sOut.DeviceId = deviceId.ToString();
                // The isSynced argument overrides any SyncState the mapping produced.
                sOut.SyncState = isSynced;
                db.updateNsave("AudioOutputConfiguration", sOut);

                return Guid.Parse(sOut.Id);
            }
        }

        public Guid? SetDeviceComponent(Types.AudioOutputConfiguration deviceComponent, Guid deviceId, bool isSynced)
        {
            // Every call through the interface throws, so configurations must be saved with
            // SetAudioOutputConfiguration.
            throw new NotSupportedException();
        }


        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                var idStr = configId.ToString();
                var query = from conf in db.AudioOutputConfiguration
                            where conf.Id == idStr
                            select conf;

                // A missing id throws a general Exception, unlike the lookups that return null.
                if (!query.Any())
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId.ToString());

                var result = query.First();
                // The entity is tracked by this context, so SaveChanges writes the changed
                // SyncState.
                result.SyncState = IsSynced;

                db.SaveChanges();
            }
        }

        public Guid? GetAudioOutputConfigurationId(string token, Guid deviceId)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                var dId = deviceId.ToString();
                // Matches on both Token and device, because the same token may exist on different
                // devices. The first match's Id is returned.
                var dbSource = from outp in db.AudioOutputConfiguration
                               where outp.Token == token &&
                               outp.DeviceId == dId
                               select outp;

                if (!dbSource.Any())
                    return null;

                return Guid.Parse(dbSource.First().Id);
            }
        }

        public void DeleteAudioOutputConfigs(Guid deviceId)
        {
            using (var dbWrapper = NvrDatabaseContext.Get())
            {
                var db = dbWrapper.Entities;
                var configs = from adc in db.AudioOutputConfiguration
                              where adc.DeviceId == deviceId.ToString()
                              select adc;

                // As with audio outputs, a device with no configurations opens no transaction.
                // Otherwise all of them are removed in a single committed save.
                if (configs.Count() != 0)
                {
                    using (var trans = dbWrapper.BeginTransaction())
                    {
                        db.AudioOutputConfiguration.RemoveRange(configs);
                        db.SaveChanges();
                        trans.Commit();
                    }
                }
            }
        }
    }
}
