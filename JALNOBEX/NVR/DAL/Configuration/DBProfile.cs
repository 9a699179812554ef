/*
 * Stores media stream profiles in the NVR configuration database and keeps a profile cache,
 * resolved per call from TenantLocator, in step with those writes. A static constructor registers
 * two mappings between the common Types.Profile and the database Profile entity. Going into the
 * database, linked configurations become id columns and the stream URIs become strings. Coming
 * back, those configurations and URIs are rebuilt. Write methods open an NvrDatabaseContext,
 * change and save entities, and then set, reload, remove or refresh the matching cache entries.
 * Most read methods only delegate to the cache, while the internal GetPersistProfile methods read
 * the database directly with the linked configurations included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration.Caching;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    using System.Data.Entity;
    using JALNOBEX.Common.Net;

    /// <summary>
    /// Data-access class for profiles that also serves as the profile component of a device through
    /// IDBBaseDeviceComponent. The database context handling and TenantId come from the DB base
    /// class.
    /// </summary>
    public class DBProfile : DB, IDBBaseDeviceComponent<Types.Profile>
    {
        /// <summary>
        /// Settable from outside but readable only inside this class. It starts as a NullLog, so
        /// the Debug writes in the GetPersistProfile methods work without any setup.
        /// </summary>
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }
        private ILogger _log = new NullLog();


        /// <summary>
        /// Handlers are attached to, and detached from, the ProfileCache that the locator returns
        /// at that moment. This class keeps no subscriber list of its own.
        /// </summary>
        public event Action<ChangeType, Types.Profile>  OnProfileChange
        {
            add { profileCache.OnProfileChange += value; }
            remove { profileCache.OnProfileChange -= value; }
        }

        /// <summary>
        /// Resolved again on every access rather than stored in a field, so each call uses whatever
        /// ProfileCache instance TenantLocator returns at that time.
        /// </summary>
        private ProfileCache profileCache
        {
            get { return TenantLocator.Resolve<ProfileCache>(); }
        }

        /// <summary>
        /// The runtime runs the static constructor once, before the first use of the class, so both
        /// mappings exist before any Mapper.Map call made here.
        /// </summary>
        static DBProfile()
        {
            CreateMapping();
        }
        private static void CreateMapping()
        {
            // Common-to-entity mapping. URIs are flattened into three string columns, and HttpUri
            // takes httpUri, falling back to httpsUri when httpUri is null. Nullable stream ids
            // become their string form or null. Each linked configuration contributes only its Id,
            // or null when the configuration is absent, and PTZ contributes its NodeConfig Id. The
            // entity's navigation properties are ignored, so a mapped entity carries foreign-key
            // ids only.
            Mapper.CreateMap<Types.Profile, Profile>()
                .ForMember(dest => dest.UdpUri, opt => opt.MapFrom(src => src.Uris.udpUri))
                .ForMember(dest => dest.RtspUri, opt => opt.MapFrom(src => src.Uris.rtspUri))
                .ForMember(dest => dest.HttpUri, opt => opt.MapFrom(src => src.Uris.httpUri ?? src.Uris.httpsUri))
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id))  
                .ForMember(dest => dest.AudioStreamId, opt => opt.MapFrom(src => src.AudioStreamId.HasValue ? src.AudioStreamId.ToString() : null))  
                .ForMember(dest => dest.VideoStreamId, opt => opt.MapFrom(src => src.VideoStreamId.HasValue ? src.VideoStreamId.ToString() : null))  
				.ForMember(dest => dest.PTZNodeId, opt => opt.MapFrom(src => src.PTZConfiguration != null && src.PTZConfiguration.NodeConfig != null ? src.PTZConfiguration.NodeConfig.Id : (Guid?) null))
                .ForMember(dest => dest.VideoEncoderConfigurationId, opt => opt.MapFrom(src => src.VideoEncoderConfiguration != null? src.VideoEncoderConfiguration.Id: (Guid?)null))
                .ForMember(dest => dest.VideoSourceConfigurationId, opt => opt.MapFrom(src => src.VideoSourceConfiguration !=null? src.VideoSourceConfiguration.Id : (Guid?)null))
                .ForMember(dest => dest.AudioEncoderConfigurationId, opt => opt.MapFrom(src => src.AudioEncoderConfiguration != null ? src.AudioEncoderConfiguration.Id : (Guid?) null))			  
                .ForMember(dest => dest.AudioDecoderConfigurationId, opt => opt.MapFrom(src => src.AudioDecoderConfiguration != null ? src.AudioDecoderConfiguration.Id : (Guid?) null))
                .ForMember(dest => dest.AudioOutputConfigurationId, opt => opt.MapFrom(src => src.AudioOutputConfiguration != null ? src.AudioOutputConfiguration.Id : (Guid?) null))
                .ForMember(dest => dest.AudioSourceConfigurationId, opt => opt.MapFrom(src => src.AudioSourceConfiguration != null ? src.AudioSourceConfiguration.Id : (Guid?) null))
                .ForMember(dest => dest.VideoEncoderConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.AudioEncoderConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.AudioDecoderConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.VideoSourceConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.AudioOutputConfiguration, opt => opt.Ignore())
                .ForMember(dest => dest.AudioSourceConfiguration, opt => opt.Ignore());

            // Entity-to-common mapping. Nested configurations come from navigation properties, so
            // they are filled only when those were loaded, as with the Include calls in
            // GetPersistProfile. PTZConfiguration is built from the PTZNode navigation. The single
            // HttpUri column is split by scheme: a value for which IsHttps is true goes to
            // httpsUri and leaves httpUri null, any other non-null value goes to httpUri, and null
            // leaves both empty. Stream id strings that are null or empty map to null; otherwise
            // Guid.Parse runs and throws on text that is not a GUID.
            Mapper.CreateMap<Profile, Types.Profile>()
                .ForMember(dest => dest.VideoEncoderConfiguration, opt => opt.MapFrom(src => src.VideoEncoderConfiguration))
                .ForMember(dest => dest.VideoSourceConfiguration, opt => opt.MapFrom(src => src.VideoSourceConfiguration))
                .ForMember(dest => dest.AudioDecoderConfiguration, opt => opt.MapFrom(src => src.AudioDecoderConfiguration))
                .ForMember(dest => dest.AudioEncoderConfiguration, opt => opt.MapFrom(src => src.AudioEncoderConfiguration))
                .ForMember(dest => dest.AudioOutputConfiguration, opt => opt.MapFrom(src => src.AudioOutputConfiguration))
                .ForMember(dest => dest.AudioSourceConfiguration, opt => opt.MapFrom(src => src.AudioSourceConfiguration))
                .ForMember(dest => dest.PTZConfiguration, opt => opt.MapFrom(src => src.PTZNode))
                .ForMember(dest => dest.Uris, opt => opt.MapFrom(src =>
                    new JALNOBEX.Common.StreamingUris
                    {
                        // convert to uri the values from the db
                        udpUri = UriExtensions.Parse(src.UdpUri),
                        httpUri = UriExtensions.IsHttps(src.HttpUri) || src.HttpUri == null?null :new Uri(src.HttpUri),
                        httpsUri = UriExtensions.IsHttps(src.HttpUri) && src.HttpUri != null ?new Uri(src.HttpUri):null,
                        rtspUri = UriExtensions.Parse(src.RtspUri),
                    })
                )
                .ForMember(dest => dest.AudioStreamId, opt => opt.MapFrom(src => string.IsNullOrEmpty(src.AudioStreamId) ? (Guid?) null : Guid.Parse(src.AudioStreamId.ToString())))
                .ForMember(dest => dest.VideoStreamId, opt => opt.MapFrom(src => string.IsNullOrEmpty(src.VideoStreamId) ? (Guid?)null : Guid.Parse(src.VideoStreamId.ToString())));
        }

        public DBProfile() {}

        /// <summary>
        /// Stamps the device id on the profile before saving, because SetProfile looks up every
        /// linked configuration by token together with profile.DeviceId.
        /// </summary>
        Guid? IDBBaseDeviceComponent<Types.Profile>.SetDeviceComponent(Types.Profile profile, Guid deviceId, bool isSynced) { profile.DeviceId = deviceId; return SetProfile(profile, isSynced); }

        /// <summary>
        /// Builds a profile that has only a blank token and a single URI, chosen by the receiver's
        /// transport protocol. It has no linked configurations, so every lookup in SetProfile is
        /// skipped.
        /// </summary>
        public string SetReceiver(Receiver receiver)
        {
            var profile = new Types.Profile
            {
                Token =  "",
            };

            switch (receiver.transportInfo.ProtocolType)
            {
                // Unicast and multicast both store the media URI in udpUri, which is persisted in
                // the UdpUri column.
                case CommunicationProtocol.Unicast:
                case CommunicationProtocol.Multicast:
                    profile.Uris = new StreamingUris
                    {
                        udpUri = receiver.MediaUri
                    };
                    break;
                case CommunicationProtocol.Rtsp:
                    profile.Uris = new StreamingUris
                    {
                        rtspUri = receiver.MediaUri
                    };
                    break;
                case CommunicationProtocol.Http:
                    // The URI's scheme only decides which field receives it. The to-entity mapping
                    // writes either field into the same HttpUri column.
                    if(UriExtensions.IsHttps(receiver.MediaUri?.ToString()))
                        profile.Uris = new StreamingUris
                        {
                            httpsUri = receiver.MediaUri
                        };
                    else
                        profile.Uris = new StreamingUris
                        {
                            httpUri = receiver.MediaUri
                        };
                    break;
                // Any other protocol has no URI slot, so the receiver is rejected before anything
                // is written.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("(Receiver.GetMediaUri) Invalid ProtocolType {0}", receiver.transportInfo.ProtocolType));
            }
            // The profile is saved with isSynced true. The new profile id is returned as a string.
            return SetProfile(profile, true).ToString();
        }

        /// <summary>
        /// Pure factory with no database access. The receiver starts in AutoConnect mode, and its
        /// transport comes from TransportInfo.Initialize, which is given the protocol, the stream
        /// port range and the optional multicast port and address.
        /// </summary>
        public static Receiver CreateReceiver(MediaType mediaType, CommunicationProtocol protocolType, int? multicastPort, string multicastAddress, User user, string token, StreamingUris uris, Range<int> streamPortRange, Types.Statistics.BitRateAgrigator bitRateSample = null)
        {
            return new Receiver
            {
                Token = token,
                Uris = uris,
                mediaType = mediaType,
                Mode = Types.Receiver.ReceiverMode.AutoConnect,
                user = user,
                bitRateSample = bitRateSample,
                transportInfo = TransportInfo.Initialize(new TransportInfo
                    {
                        ProtocolType = protocolType,
                        PortRange = streamPortRange
                    },
                    multicastPort,
                    multicastAddress
                )
            };
        }

        /// <summary>
        /// Builds one AlwaysConnect receiver per cached profile. GetProfiles is called with no
        /// device token, and each receiver takes only the profile's Uris and Token.
        /// </summary>
        public IEnumerable<Receiver> GetReceiversList()
        {
            List<Receiver> receivers = new List<Receiver>();
            var profiles = GetProfiles();
            foreach (Types.Profile profile in profiles)
            {
                receivers.Add(new Receiver
                {
                    Uris = profile.Uris,
                    Token = profile.Token,
                    Mode = Types.Receiver.ReceiverMode.AlwaysConnect
                });
            }
            return receivers;
        }

        /// <summary>
        /// Bulk insert for a device. Each profile is mapped, and each linked configuration is
        /// matched by token against the arrays passed in, whose entries already carry ids. The
        /// matched id is written to the entity and also back onto the caller's configuration
        /// object. If any match fails for a profile, that profile is logged as a warning and
        /// skipped while the rest continue. Every profile that passes is inserted with a single
        /// AddRange and SaveChanges, and then the whole cache is refreshed.
        /// </summary>
        public void CreateNewProfiles(IEnumerable<Types.Profile> profiles, JALNOBEX.Common.Types.VideoSourceConfiguration[] videoSourceConfigurations, Types.VideoEncoderConfiguration[] videoEncoderConfigurations, Types.AudioSourceConfiguration[] audioSourceConfiguration, Types.AudioEncoderConfiguration[] audioEncoderConfigurations, Types.AudioOutputConfiguration[] audioOutputConfigurations, Types.AudioDecoderConfiguration[] audioDecoderConfigurations, Types.PTZConfiguration[] ptzConfigurations, Guid deviceId, ILogger log)
        {
            List<Profile> dbProfiles = new List<Profile>();
            foreach (var profile in profiles)
            {
                try
                {
                    // Mutates the caller's profile so that the mapped entity carries the device
                    // id.
                    profile.DeviceId = deviceId;
                    var dbProfile = Mapper.Map<Profile>(profile);
                    SetId(dbProfile, profile);
                    // Rows created here are marked as synced with the device.
                    dbProfile.SyncState = true;
                    // Each lookup block wraps any failure in a new Exception whose message names
                    // the block and includes the inner exception's text. The outer catch turns
                    // that into a warning and skips the profile.
                    try
                    {
                        if (profile.VideoSourceConfiguration != null)
                        {
                            // A null videoSourceConfigurations array yields null here through the
                            // null-conditional operator. The result is treated as a missing match,
                            // so the profile is skipped.
                            var dbVideoSourceConfiguration = videoSourceConfigurations?.FirstOrDefault(v => v.Token == profile.VideoSourceConfiguration.Token);
                            if (dbVideoSourceConfiguration == null)
                                throw new Exception($"Could not find videoSourceConfigurations for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.VideoSourceConfigurationId = dbVideoSourceConfiguration.Id.ToString();
                            profile.VideoSourceConfiguration.Id = dbVideoSourceConfiguration.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - CreateNewProfiles, Error profile.VideoSourceConfiguration ex;" + ex);
                    }

                    try
                    {
                        if (profile.AudioEncoderConfiguration != null)
                        {
                            var dbAudioEncoderConfiguration = audioEncoderConfigurations?.FirstOrDefault(a => a.Token == profile.AudioEncoderConfiguration.Token);
                            if (dbAudioEncoderConfiguration == null)
                                throw new Exception($"Could not find audioEncoderConfigurations for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.AudioEncoderConfigurationId = dbAudioEncoderConfiguration.Id.ToString();
                            profile.AudioEncoderConfiguration.Id = dbAudioEncoderConfiguration.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - CreateNewProfiles, Error profile.AudioEncoderConfiguration ex;" + ex);
                    }

                    try
                    {
                        if (profile.AudioOutputConfiguration != null)
                        {
                            // This array and the later ones are used without a null-conditional
                            // operator, so a null array throws ArgumentNullException from
                            // FirstOrDefault. That exception is also caught, and the profile is
                            // skipped.
                            var dbAudioOutputConfiguration = audioOutputConfigurations.FirstOrDefault(a => a.Token == profile.AudioOutputConfiguration.Token);
                            if (dbAudioOutputConfiguration == null)
                                throw new Exception($"Could not find AudioOutputConfiguration for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.AudioOutputConfigurationId = dbAudioOutputConfiguration.Id.ToString();
                            profile.AudioOutputConfiguration.Id = dbAudioOutputConfiguration.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - CreateNewProfiles, Error profile.AudioOutputConfiguration ex;" + ex);
                    }

                    try
                    {
                        if (profile.AudioSourceConfiguration != null)
                        {
                            var dbAudioSourceConfiguration = audioSourceConfiguration.FirstOrDefault(a => a.Token == profile.AudioSourceConfiguration.Token);
                            if (dbAudioSourceConfiguration == null)
                                throw new Exception($"Could not find AudioSourceConfiguration for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.AudioSourceConfigurationId = dbAudioSourceConfiguration.Id.ToString();
                            profile.AudioSourceConfiguration.Id = dbAudioSourceConfiguration.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - SetProfile, Error profile.AudioSourceConfiguration ex;" + ex);
                    }

                    try
                    {
                        if (profile.VideoEncoderConfiguration != null)
                        {
                            var dbVideoEncoderConfigurationId = videoEncoderConfigurations.FirstOrDefault(v => v.Token == profile.VideoEncoderConfiguration.Token);
                            if (dbVideoEncoderConfigurationId == null)
                                throw new Exception($"Could not find VideoEncoderConfiguration for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.VideoEncoderConfigurationId = dbVideoEncoderConfigurationId.Id.ToString();
                            profile.VideoEncoderConfiguration.Id = dbVideoEncoderConfigurationId.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - SetProfile, Error profile.VideoEncoderConfiguration ex;" + ex);
                    }

                    try
                    {
                        if (profile.AudioDecoderConfiguration != null)
                        {
                            var dbAudioDecoderConfiguration = audioDecoderConfigurations.FirstOrDefault(a => a.Token == profile.AudioDecoderConfiguration.Token);
                            if (dbAudioDecoderConfiguration == null)
                                throw new Exception($"Could not find AudioDecoderConfiguration for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.AudioDecoderConfigurationId = dbAudioDecoderConfiguration.Id.ToString();
                            profile.AudioDecoderConfiguration.Id = dbAudioDecoderConfiguration.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - SetProfile, Error profile.AudioDecoderConfiguration ex;" + ex);
                    }

                    try
                    {
                        // PTZ is matched by the token of its node configuration, not of the PTZ
                        // configuration. The node's id is what gets stored in PTZNodeId.
                        if (profile.PTZConfiguration != null && profile.PTZConfiguration.NodeConfig != null)
                        {
                            var dbPTZNode = ptzConfigurations.FirstOrDefault(z => z.NodeConfig.Token == profile.PTZConfiguration.NodeConfig.Token);
                            if (dbPTZNode == null)
                                throw new Exception($"Could not find PTZConfiguration for profile token:{profile.Token} deviceId:{deviceId}");
                            dbProfile.PTZNodeId = dbPTZNode.NodeConfig.Id.ToString();
                            profile.PTZConfiguration.NodeConfig.Id = dbPTZNode.NodeConfig.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"DBProfile - SetProfile, Error profile.PTZConfiguration ex;" + ex);
                    }
                    // Reached only when every present configuration was matched, so only fully
                    // resolved entities are inserted.
                    dbProfiles.Add(dbProfile);
                }
                catch (Exception ex)
                {
                    log.Warn($"{ex}");
                }
            }

            // A failure in SaveChanges propagates out of this method, and the cache refresh below
            // does not run.
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                entities.Profile.AddRange(dbProfiles);
                entities.SaveChanges();
            }
            // A full cache refresh rather than per-device reloads, so every new row becomes
            // visible at once.
            profileCache.Refresh();
        }

        /// <summary>
        /// set a profile to the nvr configuration DB
        /// </summary>
        /// <param name="profile">profile to save</param>
        /// <param name="isSynced">true if is synced to the device configuration</param>
        /// <returns></returns>
        public Guid SetProfile(Types.Profile profile,bool isSynced)
        {
            // Maps the profile, resolves each present linked configuration by token and device
            // through its own DB class, and stores the entity with updateNsave. It then copies the
            // stored ids back onto the caller's profile and its configurations and sets their
            // DeviceId before putting the profile into the cache. An unresolved configuration
            // leaves its id column null and does not fail the call. Every stage wraps errors in an
            // Exception whose message names the stage and rethrows.
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                Profile dbProfile = null;
                try
                {
                    dbProfile = Mapper.Map<Profile>(profile);
                    SetId(dbProfile, profile);
                }
                catch (Exception ex)
                {
                   
                    throw new Exception($"DBProfile - SetProfile, Error dbProfile = Mapper.Map<Profile>(profile) ex;" + ex);
                }

                try
                {
                    if (profile.VideoSourceConfiguration != null)
                    {
                        // The video source configuration lookup returns the configuration object,
                        // whereas the other lookups return ids directly.
                        var dbVideoSourceConfiguration = new DBVideoSourceConfiguration().GetVideoSourceConfiguration(profile.DeviceId, profile.VideoSourceConfiguration.Token);
                        dbProfile.VideoSourceConfigurationId = dbVideoSourceConfiguration?.Id.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.VideoSourceConfiguration ex;"+ex);
                }

                try
                {
                    if (profile.AudioEncoderConfiguration != null)
                    {
                        var dbAudioEncoderConfigurationId = new DBAudioEncoderConfiguration().FindAudioEncoderConfigurationId(profile.AudioEncoderConfiguration.Token, profile.DeviceId);
                        dbProfile.AudioEncoderConfigurationId = dbAudioEncoderConfigurationId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.AudioEncoderConfiguration ex;" + ex);
                }
                
                try
                {
                    if (profile.AudioOutputConfiguration != null)
                    {
                        var dbAudioOutputConfigurationId = new DBAudioOutputConfiguration().GetAudioOutputConfigurationId(profile.AudioOutputConfiguration.Token, profile.DeviceId);
                        dbProfile.AudioOutputConfigurationId = dbAudioOutputConfigurationId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.AudioOutputConfiguration ex;" + ex);
                }
                try
                {
                    if (profile.AudioSourceConfiguration != null)
                    {
                        var dbAudioSourceId = new DBAudioSource().FindAudioConfigId(profile.AudioSourceConfiguration.Token, profile.DeviceId);
                        dbProfile.AudioSourceConfigurationId = dbAudioSourceId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.AudioSourceConfiguration ex;" + ex);
                }

                try
                {
                    if (profile.VideoEncoderConfiguration != null)
                    {
                        var dbVideoEncoderConfigurationId = new DBVideoEncoderConfiguration().FindVideoEncoderConfigurationId(profile.VideoEncoderConfiguration.Token, profile.DeviceId);
                        dbProfile.VideoEncoderConfigurationId = dbVideoEncoderConfigurationId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.VideoEncoderConfiguration ex;" + ex);
                }

                try
                {
                    if (profile.AudioDecoderConfiguration != null)
                    {
                        var dbAudioDecoderConfigurationId = new DBAudioDecoderConfiguration().FindAudioDecoderConfigurationId(profile.AudioDecoderConfiguration.Token, profile.DeviceId);
                        dbProfile.AudioDecoderConfigurationId = dbAudioDecoderConfigurationId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.AudioDecoderConfiguration ex;" + ex);
                }

                try
                {
                    if (profile.PTZConfiguration != null && profile.PTZConfiguration.NodeConfig !=null)
                    {
                        // The PTZ node lookup is additionally scoped by the TenantId from the DB
                        // base class.
                        var dbPTZId = new DBPTZNode().FindPTZNodeId(profile.PTZConfiguration.NodeConfig.Token, profile.DeviceId, TenantId);
                        dbProfile.PTZNodeId = dbPTZId?.ToString();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profile.PTZConfiguration ex;" + ex);
                }

                try
                {
                    // The caller decides the sync state. SetReceiver and the interface method pass
                    // their flags through to here.
                    dbProfile.SyncState = isSynced;
                    entities.updateNsave("Profile", dbProfile);
                    // Guid.Parse throws if dbProfile.Id is not a GUID after updateNsave. That
                    // failure is reported under the update-DB message.
                    profile.Id = Guid.Parse(dbProfile.Id);
                    // The to-entity mapping ignores these navigation properties, so each copy runs
                    // only when dbProfile holds the related entity after updateNsave.
                    if (profile.VideoSourceConfiguration != null && dbProfile.VideoSourceConfiguration != null)
                        profile.VideoSourceConfiguration.Id = Guid.Parse(dbProfile.VideoSourceConfiguration.Id);
                    if (profile.VideoSourceConfiguration != null && dbProfile.VideoSourceConfiguration != null)
                        profile.VideoSourceConfiguration.SourceId = Guid.Parse(dbProfile.VideoSourceConfiguration.SourceId);
                    if (profile.VideoEncoderConfiguration != null && dbProfile.VideoEncoderConfiguration != null)
                        profile.VideoEncoderConfiguration.Id = Guid.Parse(dbProfile.VideoEncoderConfiguration.Id);
                    if (profile.AudioSourceConfiguration != null && dbProfile.AudioSourceConfiguration != null)
                        profile.AudioSourceConfiguration.Id = Guid.Parse(dbProfile.AudioSourceConfiguration.Id);
                    if (profile.AudioSourceConfiguration != null && dbProfile.AudioSourceConfiguration != null)
                        profile.AudioSourceConfiguration.SourceId = Guid.Parse(dbProfile.AudioSourceConfiguration.SourceId);
                    if (profile.AudioEncoderConfiguration != null && dbProfile.AudioEncoderConfiguration != null)
                        profile.AudioEncoderConfiguration.Id = Guid.Parse(dbProfile.AudioEncoderConfiguration.Id);
                    if (profile.AudioDecoderConfiguration != null && dbProfile.AudioDecoderConfiguration != null)
                        profile.AudioDecoderConfiguration.Id = Guid.Parse(dbProfile.AudioDecoderConfiguration.Id);
                    if (profile.AudioOutputConfiguration != null && dbProfile.AudioOutputConfiguration != null)
                        profile.AudioOutputConfiguration.Id = Guid.Parse(dbProfile.AudioOutputConfiguration.Id);
                    if (profile.AudioOutputConfiguration != null && dbProfile.AudioOutputConfiguration != null)
                        profile.AudioOutputConfiguration.OutputId = Guid.Parse(dbProfile.AudioOutputConfiguration.OutputId);
                    // The PTZ node id is read from the PTZNodeId column, not from a navigation
                    // property.
                    if (profile.PTZConfiguration != null && dbProfile.PTZNodeId != null)
                        profile.PTZConfiguration.NodeConfig.Id = Guid.Parse(dbProfile.PTZNodeId);
                    // add deviceId
                    var deviceId = profile.DeviceId;
                    // Copies the profile's DeviceId onto each present configuration, so the object
                    // handed to the cache carries it on every nested part.
                    if (profile.VideoSourceConfiguration != null)
                        profile.VideoSourceConfiguration.DeviceId = deviceId;
                    if (profile.VideoEncoderConfiguration != null)
                        profile.VideoEncoderConfiguration.DeviceId = deviceId;
                    if (profile.AudioSourceConfiguration != null)
                        profile.AudioSourceConfiguration.DeviceId = deviceId;
                    if (profile.AudioDecoderConfiguration != null)
                        profile.AudioDecoderConfiguration.DeviceId = deviceId;
                    if (profile.AudioOutputConfiguration != null)
                        profile.AudioOutputConfiguration.DeviceId = deviceId;
                    if (profile.PTZConfiguration != null && profile.PTZConfiguration.NodeConfig != null)
                        profile.PTZConfiguration.NodeConfig.DeviceId = deviceId;
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error update DB ex;" + ex);
                }

                try
                {
                    // The cache receives the caller's profile after its ids were filled in. A
                    // failure here is raised after updateNsave has already run.
                    profileCache.SetProfile(profile, false);
                }
                catch (Exception ex)
                {
                    throw new Exception($"DBProfile - SetProfile, Error profileCache.SetProfile ex;" + ex);
                }
                return Guid.Parse(dbProfile.Id);
            }
        }

        /// <summary>
        /// Rewrites the host of every non-empty URI on the device's profiles, keeping scheme, port,
        /// path and query. For example, a device that moved to host "cam-b" gets "cam-b" as the
        /// host portion of each UdpUri, RtspUri and HttpUri, while everything else in those URIs
        /// stays the same. Only the host part of each URI changes.
        /// </summary>
        public void UpdateProfilesUris(string host, Guid deviceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var devId = deviceId.ToString();
                var query = entities.Profile.Where(profile => profile.DeviceId == devId);
                // When no rows match, the loop is skipped and SaveChanges runs with nothing to
                // save.
                if (query.Count() != 0)
                {
                    foreach (var profile in query)
                    {
                        if (!string.IsNullOrEmpty(profile.UdpUri))
                        {
                            UriBuilder udpUriBuilder = new UriBuilder(profile.UdpUri)
                            {
                                Host = host
                            };
                            profile.UdpUri = udpUriBuilder.ToString();
                        }
                        if (!string.IsNullOrEmpty(profile.RtspUri))
                        {
                            UriBuilder rtspUriBuilder = new UriBuilder(profile.RtspUri)
                            {
                                Host = host
                            };
                            profile.RtspUri = rtspUriBuilder.ToString();
                        }
                        if (!string.IsNullOrEmpty(profile.HttpUri))
                        {
                            UriBuilder httpUriBuilder = new UriBuilder(profile.HttpUri)
                            {
                                Host = host
                            };
                            profile.HttpUri = httpUriBuilder.ToString();
                        }
                    }
                }
                context.Entities.SaveChanges();
            }
            // Runs after the context is disposed, so the cache reloads the device's profiles from
            // data that has already been saved.
            profileCache.ReloadProfiles(deviceId);
        }

        /// <summary>
        /// Overwrites all three URI columns from the given set, so a null field clears its column.
        /// HttpUri is taken from httpUri only, so a set that holds only httpsUri clears HttpUri. An
        /// unknown id throws an argument error before any change is made.
        /// </summary>
        public void UpdateProfileUri(string profileId, StreamingUris uris)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var query = entities.Profile.Where(profile => profile.Id == profileId);
                if (!query.Any())
                    throw ErrorException.ArgumentError("profileId", $"DBProfile - UpdateProfileUri, Error cano't find profile id:{profileId}");
                var dbProfile = query.First();
                dbProfile.UdpUri = uris.udpUri?.ToString();
                dbProfile.RtspUri = uris.rtspUri?.ToString();
                dbProfile.HttpUri = uris.httpUri?.ToString();
                entities.updateNsave("Profile", dbProfile);
                // Forces the cache entry for this profile to reload while the context is still
                // open.
                profileCache.ForceReloadProfile(Guid.Parse(dbProfile.Id));
            }
        }

        /// <summary>
        /// Cache-only read with no database access. GetAsProfiles passes a device id string as
        /// devToken.
        /// </summary>
        public Types.Profile[] GetProfiles(string devToken = null)
        {
            return profileCache.GetProfiles(devToken);
        }

        public Types.Profile GetProfile(Guid ProfileId)
        {
            return profileCache.GetProfile(ProfileId);
        }

        /// <summary>
        /// Returns the first of the source's cached profiles whose AsProfile flag is set, or null
        /// when none is flagged.
        /// </summary>
        public Types.Profile GetAsProfileBySource(Guid sourceId)
        {
            return profileCache.GetProfileBySource(sourceId).FirstOrDefault(p => p.AsProfile);
        }

        /// <summary>
        /// Tries a video source first and falls back to the audio source lookup. Both lookups run
        /// while a context opened here is alive.
        /// </summary>
        public IMediaSource GetMediaSource(Guid sourceId)
        {
            using (NvrDatabaseContext.Get())
            {
                Types.VideoSource videoSource;
                if (new DBVideoSource().TryGetVideoSource(sourceId, out videoSource))
                    return videoSource;
                return new DBAudioSource().GetAudioSource(sourceId);
            }
        }

        public Types.Profile GetFirstPtzProfile(Guid sourceId)
        {
            return profileCache.GetFirstPtzProfile(sourceId);
        }

        /// <summary>
        /// Uses the entity-to-common mapping. Nested configurations appear only if their navigation
        /// properties were loaded.
        /// </summary>
        internal Types.Profile ToCommon(Profile dbProfile)
        {
            return Mapper.Map<Types.Profile>(dbProfile);
        }

        /// <summary>
        /// Get the profile from the persist database
        /// NOTE:must not be used outside of profile and profilecache class,will create data integrity issue
        /// </summary>
        /// <param name="ProfileId">profile id</param>
        /// <returns>profile structure</returns>
        internal Types.Profile GetPersistProfile(Guid ProfileId)
        {
            // Bypasses the cache. The seven Include paths load every navigation property the
            // reverse mapping reads, and an unknown id returns null.
            log.Write(LogLevel.Debug, "DBProfile relolad profile from the db");
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var profId = ProfileId.ToString();
                var dbProfile =  entities.Profile.Include("VideoEncoderConfiguration").Include("VideoSourceConfiguration").Include("AudioSourceConfiguration").Include("AudioEncoderConfiguration").Include("AudioOutputConfiguration").Include("AudioDecoderConfiguration").Include("PTZNode").Where(p => p.Id == profId).FirstOrDefault();
                if(dbProfile == null)
                    return null;
                return this.ToCommon(dbProfile);
            }
        }

        /// <summary>
        /// Get the profiles from the persist database
        /// NOTE:must not be used outside of profile and profilecache class,will create data integrity issue
        /// </summary>
        /// <returns>profile structure</returns>
        internal Types.Profile[] GetPersistProfiles()
        {
            log.Write(LogLevel.Debug, "DBProfile relolad all profiles from the db");
            using (var context = NvrDatabaseContext.Get())
            {
                // Covers the profiles of every device. ToCommon enumerates the query while the
                // context is still open and returns a finished array, so nothing is read from the
                // database after disposal.
                var dbProfiles = context.Entities.Profile.Include("VideoEncoderConfiguration").Include("VideoSourceConfiguration").Include("AudioSourceConfiguration").Include("AudioEncoderConfiguration").Include("AudioOutputConfiguration").Include("AudioDecoderConfiguration").Include("PTZNode").Select(p=>p);
                return this.ToCommon(dbProfiles);
            }
        }

        /// <summary>
        /// A null input returns null and an empty input returns an empty array. Output order
        /// follows the enumeration order of the input.
        /// </summary>
        internal Types.Profile[] ToCommon(IEnumerable<Profile> dbProfiles)
        {
            if (dbProfiles == null)
                return null;
            List<Types.Profile> profiles = new List<Types.Profile>();
            foreach (var dbProfile in dbProfiles)
                profiles.Add(this.ToCommon(dbProfile));
            return profiles.ToArray();
        }

        /// <summary>
        /// An unknown id does nothing. The cache entry is removed only after SaveChanges succeeds.
        /// </summary>
        public void DeleteProfile(Guid profileId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var profId = profileId.ToString();
                Profile prof =entities.Profile.Where(prof1 => prof1.Id == profId).FirstOrDefault();
                if (prof != null)
                {
                    entities.DeleteObject(prof);
                    entities.SaveChanges();
                    profileCache.RemoveProfile(Guid.Parse(prof.Id));
                }
            }
        }

        /// <summary>
        /// Touches only the cache. The device's rows stay in the database.
        /// </summary>
        public void DeleteProfilesCache(Guid deviceId)
        {
            this.profileCache.RemoveProfilesByDeviceId(deviceId);
        }

        /// <summary>
        /// Reloads a single profile into the cache, for use after something else has changed its
        /// row.
        /// </summary>
        public void RefreshProfileCache(Guid profileId)
        {
            this.profileCache.ReloadProfile(profileId);
        }

        /// <summary>
        /// Full cache refresh, the same one CreateNewProfiles performs after its bulk insert.
        /// </summary>
        public void RefreshCache()
        {
            this.profileCache.Refresh();
        }

        /// <summary>
        /// Queries the database, not the cache. A null or empty token returns null. When several
        /// rows of the device share the token, the first row the query returns is used.
        /// </summary>
        public Guid? FindProfileId(string profileToken, Guid deviceId,Guid tenantId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                if (!string.IsNullOrEmpty(profileToken))
                {
                    var devId = deviceId.ToString();
                    var query = entities.Profile.Where(vs => vs.DeviceId == devId && vs.Token == profileToken);
                    if (query.Count() == 0)
                        return null;
                    return Guid.Parse(query.First().Id);
                }
                return null;
            }
        }

        /// <summary>
        /// Changes only the SyncState column and leaves the cache entry unchanged. An unknown id
        /// throws a plain Exception.
        /// </summary>
        public void SetConfigSyncState(Guid configId, bool isSynced)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var confId = configId.ToString();
                var query = entities.Profile.Where(conf => conf.Id == confId);
                if (query.Count() == 0)
                    throw new Exception("SetConfigSync - Cannot find configId:" + configId);
                var dbconfig = query.First();
                dbconfig.SyncState = isSynced;
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Alias for GetProfile, served from the cache.
        /// </summary>
        public Types.Profile GetConfig(Guid configId)
        {
            return this.GetProfile(configId);
        }

        /// <summary>
        /// Reloads the device's profiles in the cache after its configuration has changed.
        /// </summary>
        public void DeviceConfigChange(Guid deviceId)
        {
            this.profileCache.ReloadProfiles(deviceId);
        }

        /// <summary>
        /// Passes the device id as the cache's device token. A null result from the cache stays
        /// null, and otherwise only profiles flagged AsProfile are kept.
        /// </summary>
        public Types.Profile[] GetAsProfiles(Guid deviceId)
        {
            var profiles = GetProfiles(deviceId.ToString());
            if (profiles == null)
                return null;
            return profiles.Where(p => p.AsProfile).ToArray();
        }

        /// <summary>
        /// change the profile uris to be the target address. used from proxy configuration to
        /// update the profile uris in the nvr configuration
        /// </summary>
        /// <param name="profileId">id of the profile</param>
        /// <param name="uri">new uri</param>
        public void UpdateGenericProfileMediaUri(Guid profileId, string uri)
        {
            // Writes the same URI string into all three columns. The cache entry is then set from
            // the entity as this query loaded it, with no Include calls, so nested configurations
            // depend on what the entity holds.
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var profId = profileId.ToString();
                var query = entities.Profile.Where(p => p.Id == profId);
                if (query.Count() == 0)
                    throw new KeyNotFoundException("DBProfile - UpdateGenericProfileMediaUri, Error cannot find profile with id:" + profId);
                var dbProfile = query.First();
                dbProfile.UdpUri = uri;
                dbProfile.HttpUri = uri;
                dbProfile.RtspUri = uri;
                entities.updateNsave("Profile", dbProfile);
                this.profileCache.SetProfile(Mapper.Map<Types.Profile>(dbProfile), false);
            }
        }

        /// <summary>
        /// Update profile for ANR - updates the token name of the profile .
        /// </summary>
        /// <param name="profile">target profile</param>
        /// <remarks>updaate token name for ANR nvr to support ANR setup with different names</remarks>
        public void UpdateProfileToken(Types.Profile profile,bool isSynced)
        {
            // Changes only Token and SyncState. The cache is updated the same way as in
            // UpdateGenericProfileMediaUri, from the entity as loaded here.
            using (var context = NvrDatabaseContext.Get())
            {
                var entities = context.Entities;
                var profId = profile.Id.ToString();
                var query = entities.Profile.Where(p => p.Id == profId);
                if (query.Count() == 0)
                    throw new KeyNotFoundException("DBProfile - UpdateProfileToken, Error cannot find profile with id:" + profId);
                var dbProfile = query.First();
                dbProfile.Token = profile.Token;
                dbProfile.SyncState = isSynced;
                entities.updateNsave("Profile", dbProfile);
                this.profileCache.SetProfile(Mapper.Map<Types.Profile>(dbProfile), false);
            }
        }

        /// <summary>
        /// Awaits inside the using block, so the context stays open until the query finishes.
        /// Returns the ids of the device's rows whose SyncState is false.
        /// </summary>
        public async Task<Guid[]> GetNotSyncConfigs(Guid deviceId)
        {
            var devId = deviceId.ToString();
            using (var context = NvrDatabaseContext.Get())
            {
                return (await context.Entities.Profile.Where(x => x.DeviceId == devId && x.SyncState == false).ToArrayAsync())?.Select(x => Guid.Parse(x.Id)).ToArray();
            }
        }
    }
}
