/*
 * Stores and reads audio sources and their audio source configurations for NVR devices, converting
 * between the NVR domain types and the database entity types through AutoMapper maps registered
 * once by the static constructor. Each method opens its own database context, and database ids and
 * device ids are stored as GUID strings. A configuration is tied to its source by resolving the
 * configuration's SourceToken to a stored source of the same device. That means the source must be
 * saved with SetAudioSource before SetAudioSourceConfiguration can save its configuration.
 */
using System;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using JALNOBEX.Common;
using JALNOBEX.Common.Net;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBAudioSource : DB, IDBBaseDeviceComponent<JALNOBEX.NVR.Types.AudioSourceConfiguration>
    {
        /// <summary>
        /// The static constructor runs once, before the first use of the class, so every Mapper.Map
        /// call below finds the maps already registered.
        /// </summary>
        static DBAudioSource()
        {
            CreateMapping();
        }
        

        private static void CreateMapping()
        {
            // Domain to entity: the CommunicationProtocol enum is stored as its int value.
            Mapper.CreateMap<JALNOBEX.NVR.Types.AudioSource, AudioSource>()
                .ForMember(dest => dest.ProtocolType,
                    opt => opt.MapFrom(src => (int) src.ProtocolType));
            
            // Entity to domain: the stored int is cast back to CommunicationProtocol, so an int
            // with no named member still passes through as an unnamed enum value.
            Mapper.CreateMap< AudioSource, JALNOBEX.NVR.Types.AudioSource>()
                .ForMember(dest => dest.ProtocolType,
                    opt => opt.MapFrom(src => (CommunicationProtocol)src.ProtocolType));
            
            // SourceToken is read through the entity's AudioSource navigation, which is why the
            // lookups below eager-load it with Include("AudioSource").
            Mapper.CreateMap<AudioSourceConfiguration, JALNOBEX.NVR.Types.AudioSourceConfiguration>()
                .ForMember(dest => dest.SourceToken,
                    opt => opt.MapFrom(src => src.AudioSource.Token));

            // Names of up to 64 characters, as well as null or empty names, are kept unchanged. A
            // 70-character name is stored as its first 63 characters.
            Mapper.CreateMap<JALNOBEX.NVR.Types.AudioSourceConfiguration, AudioSourceConfiguration>()
                .ForMember(dest => dest.Name,
                    opt => opt.MapFrom(src => string.IsNullOrEmpty(src.Name) || src.Name.Length <= 64 ? src.Name : src.Name.Substring(0, 63)));
        }
        

        public JALNOBEX.NVR.Types.AudioSource GetAudioSource(Guid id)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                // Ids are stored as strings, so the Guid is formatted before the key lookup.
                var idstr = id.ToString();
                var output = Context.Entities.AudioSource.Find(idstr);

                // A missing source throws here, unlike the configuration getters, which return
                // null.
                if (output == null)
                    throw new System.Collections.Generic.KeyNotFoundException(String.Format("DBAudioSource - GetAudioSource: {0} not found.", id));
                
                return Mapper.Map<JALNOBEX.NVR.Types.AudioSource>(output);
            }
        }

        public Guid SetAudioSource(JALNOBEX.NVR.Types.AudioSource source, Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var ncEntities = Context.Entities;

                // The domain object is mapped to a new entity, and its id and owning device are
                // filled in before the save.
                AudioSource sourceEntity = Mapper.Map<AudioSource>(source);
                SetId(sourceEntity, source);
                sourceEntity.DeviceId = deviceId.ToString();

                ncEntities.updateNsave("AudioSource", sourceEntity);
                // The return value relies on the entity's Id holding a parsable GUID string after
                // SetId and updateNsave.
                return Guid.Parse(sourceEntity.Id);
            }

        }

        public Guid SetAudioSourceConfiguration(JALNOBEX.NVR.Types.AudioSourceConfiguration config, Guid deviceId, bool syncState)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var ncEntities = Context.Entities;

                AudioSourceConfiguration SourceConfigEntity = Mapper.Map<AudioSourceConfiguration>(config);
                SetId(SourceConfigEntity, config);

                // The configuration's source is found by token among the sources of the same
                // device. If no such source has been saved yet, the method throws and nothing is
                // written.
                Guid? srcId = FindAudioSourceId(config.SourceToken, deviceId);
                if (srcId == null)
                    throw new Exception("Error AudioConfiguration - cannot find AudioSource with token:" + config.SourceToken);
                // ToString on the non-null Guid? gives the same GUID string format used for the
                // stored ids.
                SourceConfigEntity.SourceId = srcId.ToString();
                SourceConfigEntity.DeviceId = deviceId.ToString();
                SourceConfigEntity.SyncState = syncState;

                ncEntities.updateNsave("AudioSourceConfiguration", SourceConfigEntity);

                return Guid.Parse(SourceConfigEntity.Id);
            }

        }

        public void DeleteAudioSources(Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var entities = Context.Entities;
                string dId = deviceId.ToString();
                var sources =
                   entities.AudioSource.Where(aus => aus.DeviceId == dId);

                // With no sources for the device, the method returns without opening a
                // transaction.
                if (sources.Count() == 0)
                    return;

                // The removal and SaveChanges run inside one transaction, so the device's sources
                // are removed together or the transaction is not committed.
                using (var trans = Context.BeginTransaction())
                {
                    entities.AudioSource.RemoveRange(sources);
                    entities.SaveChanges();
                    trans.Commit();
                }
            }
        }

        public JALNOBEX.NVR.Types.AudioSource[] GetAudioSources(Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var entities = Context.Entities;

                System.Collections.Generic.List<JALNOBEX.NVR.Types.AudioSource> outputlist = new System.Collections.Generic.List<JALNOBEX.NVR.Types.AudioSource>();
               
                IQueryable<AudioSource> output;
                // Guid.Empty means every stored source, in no particular order. Any other id
                // restricts the result to that device, ordered by SourceNum.
                if (deviceId != Guid.Empty)
                {
                    string dId = deviceId.ToString();
                    output = entities.AudioSource
                         .Where(src => src.DeviceId == dId)
                         .OrderBy(src => src.SourceNum);
                }
                else
                {
                    output = entities.AudioSource.Select(src => src);
                }

                // The query is enumerated here, while the context is still open, and each entity
                // is mapped in turn.
                foreach (AudioSource src in output)
                {
                    outputlist.Add(Mapper.Map<JALNOBEX.NVR.Types.AudioSource>(src));
                }

                return outputlist.ToArray();
            }
        }

        public JALNOBEX.NVR.Types.AudioSource[] GetAudioSources()
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                // ToList loads the rows first, so the AutoMapper call runs in memory instead of
                // inside the LINQ-to-Entities query.
                var outputlist = Context.Entities.AudioSource.ToList()
                    .Select(s =>
                    {
                        return Mapper.Map<JALNOBEX.NVR.Types.AudioSource>(s);
                    })
                    .ToArray();
                
                return outputlist;
            }
        }

        /// <summary>
        /// Returns null for a null or empty token or when no match exists. If several sources of
        /// the device share the token, the id of the first one returned is used.
        /// </summary>
        public Guid? FindAudioSourceId(string sourceToken, Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var entities = Context.Entities;
                
                if (!string.IsNullOrEmpty(sourceToken)) {
                    string dId = deviceId.ToString();
                    IQueryable<AudioSource> src =
                        entities.AudioSource.Where(vs => vs.DeviceId == dId && vs.Token == sourceToken);
                    if (!src.Any())
                        return null;

                    return Guid.Parse(src.First().Id);
                }
                return null;
            }

        }

        public Guid? SetDeviceComponent(JALNOBEX.NVR.Types.AudioSourceConfiguration deviceComponent, Guid deviceId, bool isSynced)
        {
            // This interface member is not implemented for audio. Configurations are written
            // through SetAudioSourceConfiguration instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegates to the id lookup, so a missing configuration yields null rather than an
        /// exception.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioSourceConfiguration GetConfig(Guid configId)
        {
            return GetAudioSourceConfiguration(configId);
        }
        
        /// <summary>
        /// A null devToken or sourceToken acts as a wildcard for that condition. devToken is
        /// compared as given to the stored DeviceId string, so it must already be in the stored
        /// GUID format to match.
        /// </summary>
        public JALNOBEX.NVR.Types.AudioSourceConfiguration[] GetDeviceAudioSourceConfigurations(string devToken, string sourceToken)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var outputlist = Context.Entities.AudioSourceConfiguration
                .Where(conf => ((devToken == null || conf.DeviceId == devToken)  && (sourceToken == null || conf.AudioSource.Token == sourceToken))
                ).ToList()
                .Select(c =>
                {
                    return Mapper.Map<JALNOBEX.NVR.Types.AudioSourceConfiguration>(c);
                })
                .ToArray();


                return outputlist;
            }
        }

        public JALNOBEX.NVR.Types.AudioSourceConfiguration[] GetDeviceAudioSourceConfigurations(string devToken)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var entities = Context.Entities;
                
                var outputlist = new System.Collections.Generic.List<JALNOBEX.NVR.Types.AudioSourceConfiguration>();

                IQueryable<AudioSourceConfiguration> output;
                Guid dd;
                // A parsable devToken is reformatted through Guid, so a token such as an uppercase
                // GUID in braces still matches the stored lowercase hyphenated form. A null or
                // unparsable token returns every configuration.
                if (devToken != null && Guid.TryParse(devToken, out dd))
                {
                    string dds = dd.ToString();
                    output =
                        entities.AudioSourceConfiguration.Include("AudioSource")
                            .Where(src => src.DeviceId == dds);
                }
                else
                {

                    output = entities.AudioSourceConfiguration.Select(src => src);
                }

                foreach (AudioSourceConfiguration config in output)
                {
                    outputlist.Add(Mapper.Map<JALNOBEX.NVR.Types.AudioSourceConfiguration>(config));
                }

                return outputlist.ToArray();
            }
        }

        public JALNOBEX.NVR.Types.AudioSourceConfiguration GetAudioSourceConfiguration(Guid id)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var idstr = id.ToString();
                var outputete = Context.Entities.AudioSourceConfiguration.Include("AudioSource")
                    .Where(outp => outp.Id == idstr);

                // Returns null when no configuration has this id.
                if (!outputete.Any())
                    return null;
                return Mapper.Map<JALNOBEX.NVR.Types.AudioSourceConfiguration>(outputete.First());
            }
        }

        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var configIdStr = configId.ToString();

                var conifgs = Context.Entities.AudioSourceConfiguration.Where(outp => outp.Id == configIdStr);
                // A missing configuration is ignored silently; nothing is written.
                if (!conifgs.Any())
                    return;

                var config = conifgs.First();

                config.SyncState = IsSynced;

                Context.Entities.updateNsave("AudioSourceConfiguration", config);
            }
        }

        public JALNOBEX.NVR.Types.AudioSourceConfiguration GetAudioSourceConfiguration(Guid deviceId, string token)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                string did = deviceId.ToString();
                // Matches on both the configuration token and the device, so identical tokens on
                // different devices stay distinct.
                var outputete = Context.Entities.AudioSourceConfiguration.Include("AudioSource")
                 .Where(enc => enc.Token == token && enc.DeviceId == did)
                ;

                if (!outputete.Any())
                    return null;
                return Mapper.Map<JALNOBEX.NVR.Types.AudioSourceConfiguration>(outputete.First());
            }
        }

        public Guid? FindAudioConfigId(string token, Guid deviceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var entities = Context.Entities;
                
                // Mirrors FindAudioSourceId for configurations: null for an empty token or no
                // match, otherwise the first match's id.
                if (!string.IsNullOrEmpty(token))
                {
                    string dId = deviceId.ToString();
                    IQueryable<AudioSourceConfiguration> conf =
                        entities.AudioSourceConfiguration.Where(vs => vs.DeviceId == dId && vs.Token == token);
                    if (!conf.Any())
                        return null;
                    
                    return Guid.Parse(conf.First().Id);
                }
                return null;
            }
        }

        public void UpdateGenericAudioSourceToken(Guid sourceId, string newToken)
        {
            using (var dbContext = NvrDatabaseContext.Get())
            {
                var tokenStr = sourceId.ToString();


                var entities = dbContext.Entities;

                // The source is looked up by its database id, not by its current token.
                var srcFound = entities.AudioSource.Where(vs => vs.Id == tokenStr);
                // Unlike SetConfigSyncState, a missing row throws here instead of being ignored.
                if (!srcFound.Any())
                    throw new ArgumentException("DBAudioSource - UpdateGenericAudioSourceToken, cannot find audioSource: " + sourceId);
                var src = srcFound.First();
                
                // Only the token changes. The loaded entity is written back through updateNsave.
                src.Token = newToken;
                entities.updateNsave("AudioSource", src);
            }
        }

        public void SetProtocolType(Guid sourceId, CommunicationProtocol protocol)
        {
            using (var dbContext = NvrDatabaseContext.Get())
            {
                var tokenStr = sourceId.ToString();

                var entities = dbContext.Entities;

                var srcFound = entities.AudioSource.Where(vs => vs.Id == tokenStr);
                if (!srcFound.Any())
                    throw new ArgumentException("DBAudioSource - SetProtocolType, cannot find audioSource: " + sourceId);
                var src = srcFound.First();

                // The enum is stored as its int value, matching the AutoMapper map in
                // CreateMapping.
                src.ProtocolType = (int)protocol;
                entities.updateNsave("AudioSource", src);
            }
        }

        public void DeleteConfigBySourceId(Guid sourceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
                var NCEntities = Context.Entities;

                string sId = sourceId.ToString();
                // Only the first configuration found for this source is deleted. If the source has
                // more than one configuration, the others remain.
                var conf = NCEntities.AudioSourceConfiguration.Where(sc => sc.SourceId == sId).FirstOrDefault();
                // No transaction is opened when nothing matches.
                if (conf != null)
                {
                    using (var trans = Context.BeginTransaction())
                    {
                        NCEntities.deletedNsave(conf);
                        trans.Commit();
                    }
                }
            }
        }

        public void DeleteSource(Guid sourceId)
        {
            using (DatabaseContext<NVRConfigurationEntities> Context = NvrDatabaseContext.Get())
            {
               var NCEntities = Context.Entities;

                string sId = sourceId.ToString();
                // Only the source row is passed to deletedNsave. Its configurations are removed
                // separately by DeleteConfigBySourceId.
                var src = NCEntities.AudioSource.Where(sc => sc.Id == sId).FirstOrDefault();
                if (src != null)
                {
                    using (var trans = Context.BeginTransaction())
                    {
                        NCEntities.deletedNsave(src);
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ids of this device's configurations whose SyncState is false. These are the
        /// ones set with isSynced false, through SetAudioSourceConfiguration or SetConfigSyncState.
        /// </summary>
        public async System.Threading.Tasks.Task<Guid[]> GetNotSyncConfigs(Guid deviceId)
        {
            var devId = deviceId.ToString();
            using (var context = NvrDatabaseContext.Get())
            {
                // The query is awaited inside the using block, so the context stays open until the
                // rows have arrived.
                var output = await context.Entities.AudioSourceConfiguration
                    .Where(x => x.DeviceId == devId && x.SyncState == false)
                    .ToArrayAsync();

                // Ids are parsed only after materialization, because Guid.Parse cannot be
                // translated into the database query.
                return output
                    .Select(x => Guid.Parse(x.Id))
                    .ToArray();
            }
        }
    }
}
