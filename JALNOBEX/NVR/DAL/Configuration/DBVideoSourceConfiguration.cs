/*
 * Stores and reads video source configurations for devices, converting between the shared
 * VideoSourceConfiguration type and the database entity with AutoMapper maps registered once in
 * the static constructor. Record Ids, device Ids and source Ids are kept as Guid strings, so each
 * query converts its Guid arguments with ToString before comparing. Saving a configuration first
 * resolves its parent video source and any existing record with the same device and token, so a
 * repeated save updates that record instead of adding a new one. A per-record SyncState flag marks
 * whether the stored values match the device, and the sync methods read and set it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.Common.Types;
using AutoMapper;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBVideoSourceConfiguration : DB , IDBBaseDeviceComponent<JALNOBEX.Common.Types.VideoSourceConfiguration>
    {
        /// <summary>
        /// Runs once, before the first use of this class, so both maps exist before any method
        /// calls Mapper.Map.
        /// </summary>
        static DBVideoSourceConfiguration() {
            CreateMapping();
        }

        /// <summary>
        /// The maps use the static Mapper API, so they are shared by every mapping call that goes
        /// through that API.
        /// </summary>
        private static void CreateMapping() {
            // The shared type is mapped to the entity: int bounds widen to long columns, and
            // Rotate is flattened into two nullable columns that stay null when Rotate is null.
            // Names longer than 64 characters are cut to their first 63, so a 70-character name is
            // stored as 63 characters and a 64-character name is kept whole.
            Mapper.CreateMap<JALNOBEX.Common.Types.VideoSourceConfiguration, VideoSourceConfiguration>()
                .ForMember(dest => dest.Bounds_Height, opt => opt.MapFrom(src => (long)src.Bounds.Height))
                .ForMember(dest => dest.Bounds_Width, opt => opt.MapFrom(src => (long)src.Bounds.Width))
                .ForMember(dest => dest.Bounds_X, opt => opt.MapFrom(src => (long)src.Bounds.X))
                .ForMember(dest => dest.Bounds_Y, opt => opt.MapFrom(src => (long)src.Bounds.Y))
                .ForMember(dest => dest.Token, opt => opt.MapFrom(src => src.Token))
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => !String.IsNullOrEmpty(src.Name) && src.Name.Length > 64 ? src.Name.Substring(0,63) : src.Name))
                .ForMember(dest => dest.RotateDegree, opt => opt.MapFrom(src => src.Rotate == null ? null : (long?)src.Rotate.Degree))
                .ForMember(dest => dest.RotateMode, opt => opt.MapFrom(src => src.Rotate == null ? null : (long?)src.Rotate.Mode))
                ;

            // The entity is mapped back to the shared type: null bound columns become 0,
            // SourceToken is read from the loaded VideoSource navigation, and Rotate is null only
            // when both rotate columns are null.
            Mapper.CreateMap<VideoSourceConfiguration, JALNOBEX.Common.Types.VideoSourceConfiguration>()
                .ForMember(dest => dest.Bounds, opt => opt.MapFrom(src => new JALNOBEX.Common.Types.IntRectangle()
                {
                    Height = src.Bounds_Height == null ? 0 : (int)src.Bounds_Height.Value,
                    Width = src.Bounds_Width == null ? 0 : (int)src.Bounds_Width.Value,
                    X = src.Bounds_X == null ? 0 : (int)src.Bounds_X.Value,
                    Y = src.Bounds_Y == null ? 0 : (int)src.Bounds_Y.Value,
                }))
                .ForMember(dest => dest.SourceToken, opt => opt.MapFrom( src => src.VideoSource.Token))
                .ForMember(dest => dest.Rotate, opt => opt.MapFrom(src => src.RotateDegree == null && src.RotateMode == null ?
                    null : new Rotate() { Mode = (RotateMode)src.RotateMode, Degree = (int)src.RotateDegree }))
                ;
        }

        /// <summary>
        /// Works on a context the caller owns, so callers can reuse an open context.
        /// </summary>
        private JALNOBEX.Common.Types.VideoSourceConfiguration GetVideoSourceConfiguration(NVRConfigurationEntities db, Guid id)
        {
            var strId = id.ToString();
            // VideoSource is included so the reverse map can read VideoSource.Token for
            // SourceToken.
            var VideoSourceConf = db.VideoSourceConfiguration.Include("VideoSource").Where(outp => outp.Id == strId).FirstOrDefault();
            if (VideoSourceConf == null)
                return null;

            var conf = Mapper.Map<JALNOBEX.Common.Types.VideoSourceConfiguration>(VideoSourceConf);
            return conf;

        }

        /// <summary>
        /// Returns null when no record has this Id.
        /// </summary>
        public JALNOBEX.Common.Types.VideoSourceConfiguration GetVideoSourceConfiguration(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                return GetVideoSourceConfiguration(db, id);
            }
        }
        
        /// <summary>
        /// Returns the Id of the record written, which is the existing record's Id when one already
        /// matches this device and token.
        /// </summary>
        public Guid SetVideoSourceConfiguration(JALNOBEX.Common.Types.VideoSourceConfiguration sourceConf, Guid deviceId, bool isSynced )
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var VideoSourceConf = Mapper.Map<VideoSourceConfiguration>(sourceConf);
                // SetId runs before the lookups, so a matching record found below replaces
                // whatever Id it assigned.
                SetId(VideoSourceConf, sourceConf);

                var dbVideoSource = new DBVideoSource();
                var sourceId = dbVideoSource.FindVideoSourceId(sourceConf.SourceToken,deviceId);

                // Looks up by device and configuration token; the lookup opens its own context.
                var sourceConfigurationId = this.FindVideoSourceConfigurationId(sourceConf, deviceId,this.TenantId);

                // A configuration with no matching video source on this device is rejected before
                // anything is written.
                if (sourceId == null)
                    throw new Exception($"VideoSourceConfiguration {sourceConf.Token} - Dont have Video Source [{deviceId}]");
                
                if (sourceConfigurationId != null)
                {
                    VideoSourceConf.Id = sourceConfigurationId.Value.ToString();
                }

                VideoSourceConf.DeviceId = deviceId.ToString();
                VideoSourceConf.SourceId = sourceId.Value.ToString();
                VideoSourceConf.SyncState = isSynced;
                // The entity is handed to updateNsave with its table name, after the device,
                // source and sync fields are set.
                db.updateNsave("VideoSourceConfiguration", VideoSourceConf);

                return new Guid(VideoSourceConf.Id);
            }
        }

        /// <summary>
        /// Bulk insert for newly discovered configurations: an entry whose SourceToken matches no
        /// item in videoSources is logged and left out, and the rest are inserted marked as synced.
        /// </summary>
        public void CreateNewVideoSourceConfiguration(JALNOBEX.Common.Types.VideoSourceConfiguration[] sourceConfigurations, JALNOBEX.NVR.Types.VideoSource[] videoSources, Guid deviceId,ILogger log)
        {
            var dbVideoSources = sourceConfigurations.Select<JALNOBEX.Common.Types.VideoSourceConfiguration, VideoSourceConfiguration>(sourceConfig => {
                try {
                    var source = videoSources.FirstOrDefault(v => v.Token == sourceConfig.SourceToken);
                    if (source == null) { throw new Exception($"VideoSourceConfiguration {sourceConfig.Token} - Dont have Video Source [{deviceId}]"); }
                    // The input objects are changed here, receiving the device Id and the matched
                    // source's Id before mapping.
                    sourceConfig.DeviceId = deviceId;
                    sourceConfig.SourceId = source.Id;

                    var vd = Mapper.Map<VideoSourceConfiguration>(sourceConfig);
                    SetId(vd, sourceConfig);
                    vd.SyncState = true;
                    return vd;
                } catch (Exception ex) {
                    log.Write(LogLevel.Error, "DBVideoSourceConfiguration - CreateNewVideoSourceConfiguration fail: {0}", ex.Message);
                    return null;
                }
            }).Where(c => c != null);

            // With no valid entries, no context is opened and nothing is saved.
            if (!dbVideoSources.Any())
                return;

            using (var context = NvrDatabaseContext.Get()) {
                var db = context.Entities;
                // All valid entries are added in one call and written with a single SaveChanges.
                db.VideoSourceConfiguration.AddRange(dbVideoSources);
                db.SaveChanges();
                return;
            }
        }

        /// <summary>
        /// Returns null when sourceConfig is null or no record matches; otherwise the Id of the
        /// first record with the same device and token.
        /// </summary>
        public Guid? FindVideoSourceConfigurationId(JALNOBEX.Common.Types.VideoSourceConfiguration sourceConfig, Guid deviceId, Guid tenantId)
        {       
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                if (sourceConfig != null)
                {
                    var deviceIdStr = deviceId.ToString();
                    var vs = from videoSourceConfig in db.VideoSourceConfiguration
                             where videoSourceConfig.DeviceId == deviceIdStr &&
                                   videoSourceConfig.Token == sourceConfig.Token

                             select videoSourceConfig;

                    // The Id column is a Guid string, so a stored Id that is not a valid Guid
                    // would make the Guid constructor throw.
                    if (vs.Count() == 0) return null;
                    return new Guid(vs.First().Id);

                }
                else return null;
            }
        }

        /// <summary>
        /// A null devToken or sourceToken drops that filter, so passing both as null returns every
        /// stored configuration; sourceToken is compared with the record Id.
        /// </summary>
        public JALNOBEX.Common.Types.VideoSourceConfiguration[] GetVideoSourceConfigurations(string devToken, string sourceToken)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var VideoSourcesConfiguration = from conf in db.VideoSourceConfiguration
                                                where (devToken == null || conf.DeviceId == devToken) &&
                                                      (sourceToken == null || conf.Id == sourceToken)
                                                select conf;

                List<JALNOBEX.Common.Types.VideoSourceConfiguration> iVideoSourcesConf = new List<JALNOBEX.Common.Types.VideoSourceConfiguration>();
                foreach (var videoSourceConf in VideoSourcesConfiguration)
                {
                    iVideoSourcesConf.Add(Mapper.Map<JALNOBEX.Common.Types.VideoSourceConfiguration>(videoSourceConf));
                }

                return iVideoSourcesConf.ToArray();
            }
        }

        /// <summary>
        /// A devToken that is null or does not parse as a Guid returns all configurations instead
        /// of an empty result.
        /// </summary>
        public JALNOBEX.Common.Types.VideoSourceConfiguration[] GetVideoSourceConfigurations(string devToken )
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var iVideoSourcesConf = new List<JALNOBEX.Common.Types.VideoSourceConfiguration>();

                IQueryable<VideoSourceConfiguration> VideoSourcesConfiguration;
                Guid devGuid;
                if (devToken != null && Guid.TryParse(devToken, out devGuid))
                {
                    // Parsing and re-formatting gives the stored form:
                    // "{6F9619FF-8B86-D011-B42D-00CF4FC964FF}" becomes
                    // "6f9619ff-8b86-d011-b42d-00cf4fc964ff", so braces and upper case in the
                    // input still match.
                    var dev = devGuid.ToString();
                    VideoSourcesConfiguration = from conf in db.VideoSourceConfiguration.Include("VideoSource")
                                                where conf.DeviceId == dev
                                                select conf;
                }
                else
                {
                    VideoSourcesConfiguration = from conf in db.VideoSourceConfiguration.Include("VideoSource")
                                                select conf;
                }


                foreach (var VideoSourceConf in VideoSourcesConfiguration)
                {
                    var videoSourceConfiguration = Mapper.Map<JALNOBEX.Common.Types.VideoSourceConfiguration>(VideoSourceConf);
                    iVideoSourcesConf.Add(videoSourceConfiguration);
                }

                return iVideoSourcesConf.ToArray();
            }
        }

        /// <summary>
        /// Entry point for the device-component interface, which delegates to
        /// SetVideoSourceConfiguration; the Guid is always set when that call returns.
        /// </summary>
        public Guid? SetDeviceComponent(JALNOBEX.Common.Types.VideoSourceConfiguration deviceComponent, Guid deviceId, bool isSynced)
        {
            return SetVideoSourceConfiguration(deviceComponent, deviceId , isSynced);
        }

        public JALNOBEX.Common.Types.VideoSourceConfiguration GetConfig(Guid configId)
        {
            return GetVideoSourceConfiguration(configId);
        }

        /// <summary>
        /// Throws when the Id is not found, unlike the getters, which return null.
        /// </summary>
        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                var cID = configId.ToString();
                var configurationdb = from configuration in db.VideoSourceConfiguration
                                          where configuration.Id == cID
                                          select configuration;

                if (!configurationdb.Any())
                {
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId);
                }

                // The record is tracked by the context, so changing its flag and calling
                // SaveChanges writes only that change.
                configurationdb.First().SyncState = IsSynced;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Finds a configuration by device and configuration token, returning null when none
        /// matches and the first record when several do.
        /// </summary>
        public JALNOBEX.Common.Types.VideoSourceConfiguration GetVideoSourceConfiguration(Guid deviceId, string videoSourceToken)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                var device = deviceId.ToString();

                var videoSourceConfig = from enc in db.VideoSourceConfiguration
                                        where enc.Token == videoSourceToken && enc.DeviceId == device
                                        select enc;

                if (!videoSourceConfig.Any())
                {
                    return null;
                }
                return Mapper.Map<JALNOBEX.Common.Types.VideoSourceConfiguration>(videoSourceConfig.First());
            }
        }

        /// <summary>
        /// Removes only the first configuration linked to the given video source; other
        /// configurations with that source Id stay in place.
        /// </summary>
        public void DeleteBySourceId( Guid sourceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var devId = sourceId.ToString();

                var conf = db.VideoSourceConfiguration.Where(sc => sc.SourceId == devId).FirstOrDefault();
                if (conf != null)
                {
                    // The delete runs inside a transaction from the same context and is committed
                    // only if deletedNsave returns without throwing.
                    using (var tr = context.BeginTransaction())
                    {
                        db.deletedNsave(conf);
                        tr.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Ids of this device's records still marked unsynced, which SetConfigSyncState
        /// can later mark as synced.
        /// </summary>
        public async Task<System.Guid[]> GetNotSyncConfigs(Guid deviceId)
        {
            var devId = deviceId.ToString();

            using (var context = NvrDatabaseContext.Get()) {
                // The query runs asynchronously inside the using block, so the context is disposed
                // only after the results are read; Guid.Parse is then applied to each stored Id.
                return (await context.Entities.VideoSourceConfiguration.Where(x => x.DeviceId == devId && x.SyncState == false).ToArrayAsync()).Select(x => Guid.Parse(x.Id)).ToArray();
            }
        }
    }
}
