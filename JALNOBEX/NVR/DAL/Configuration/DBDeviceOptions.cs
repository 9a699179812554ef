/*
 * Stores per-device capability options as XML in the DeviceOptions table, one row per device and
 * option kind. Each typed setter serializes its options with the data contract serializer and
 * passes the string to SetOptions. SetOptions updates the existing row for that device and kind,
 * or inserts a new one. Each getter finds the row through GetOptions and deserializes the XML back
 * into the type it was written as, so the setter and getter for a kind must agree on that type.
 * SetDevicesOptions and GetDeviceOptions instead move whole rows through the AutoMapper maps
 * declared in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Serialization;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;


namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBDeviceOptions : DB
    {
        #region internal enumerations
        /// <summary>
        /// Member values are stored as ints in the OptionType column (Imaging is 0,
        /// DeviceCapabilities is 8). Reordering or inserting members would make existing rows be
        /// read as a different kind.
        /// </summary>
        internal enum DeviceOptionType
        {
            Imaging,
            AudioSourceConfiguration,
            VideoSourceConfiguration,
            VideoEncoderConfiguration,
            AudioEncoderConfiguration,
            PTZConfiguration,
            Relay,
            EventTypes,
            DeviceCapabilities
        }
        #endregion

        /// <summary>
        /// Defaults to a logger that discards output, so the Write calls below work when no logger
        /// has been assigned. The getter is private, so only this class writes to it.
        /// </summary>
        private Log.ILogger _log = new Log.NullLog();
        public Log.ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }

        #region private components
        /// <summary>
        /// Uses the caller's context, so the returned row is tracked there and can be updated or
        /// deleted in that same context. DeviceId is stored as text, so the Guid is converted with
        /// ToString, giving the lowercase hyphenated form that the setters also write. Returns null
        /// when no row matches; if several rows share the device and kind, only the first one the
        /// query yields is returned.
        /// </summary>
        private DeviceOptions GetOptions(NVRConfigurationEntities db, Guid deviceId, DeviceOptionType optionType)
        {
            string propId = deviceId.ToString();
            return db.DeviceOptions.Where(o => o.DeviceId == propId && o.OptionType == (int)optionType).FirstOrDefault();
        }
        /// <summary>
        /// Opens and disposes its own context; callers only read OptionXml from the returned row
        /// after the context is gone.
        /// </summary>
        private DeviceOptions GetOptions(Guid deviceId, DeviceOptionType optionType)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                return GetOptions(db, deviceId, optionType);
            }
        }
        /// <summary>
        /// Runs once before the class is first used and registers both maps in AutoMapper's static
        /// configuration. The Device navigation property is ignored when mapping to the entity, so
        /// only the scalar values are copied from the transport type.
        /// </summary>
        static DBDeviceOptions()
        {
            Mapper.CreateMap<JALNOBEX.NVR.Types.DeviceOptions, DeviceOptions>().ForMember(dest => dest.Device, opt => opt.Ignore());
            Mapper.CreateMap<DeviceOptions, JALNOBEX.NVR.Types.DeviceOptions>();
        }
        /// <summary>
        /// Null or empty XML returns without touching the database, so an existing row is kept
        /// rather than cleared.
        /// </summary>
        private void SetOptions(Guid deviceId, DeviceOptionType optionType, string optionsXml)
        {
            if (string.IsNullOrEmpty(optionsXml))
                return;

            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                // The lookup uses the same context that later saves, so an existing row is tracked
                // and updateNsave applies the new values as an update. A new row gets a fresh Guid
                // Id, which is not found by key and is therefore inserted.
                var deviceOptions = GetOptions(db, deviceId, optionType);
                if(deviceOptions == null)
                {
                    deviceOptions = new DeviceOptions();
                    deviceOptions.Id = Guid.NewGuid().ToString();
                }
                deviceOptions.DeviceId = deviceId.ToString();
                deviceOptions.OptionType = (int)optionType;
                deviceOptions.OptionXml = optionsXml;
                db.updateNsave("DeviceOptions", deviceOptions);
            }
        }
        #endregion

        /// <summary>
        /// Unlike SetOptions, this adds every mapped row as a new record with the Id carried by its
        /// input object. It does not look for existing rows of the same device and kind.
        /// </summary>
        public async Task SetDevicesOptions(IEnumerable<JALNOBEX.NVR.Types.DeviceOptions> deviceOptions)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // Mapper.Map is passed as a method group, so each transport object is turned into
                // an entity in memory before anything is sent to the database.
                var options = deviceOptions.Select(Mapper.Map<DeviceOptions>).ToList();
                context.Entities.DeviceOptions.AddRange(options);
                await context.Entities.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Removes the row for this device and kind and saves at once; nothing happens when there
        /// is no such row.
        /// </summary>
        private void DeleteOptions(Guid deviceId, DeviceOptionType optionType)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                var deviceOptions = GetOptions(db, deviceId, optionType);
                if (deviceOptions != null)
                {
                    db.deletedNsave(deviceOptions);
                }
            }
        }
        
        #region options sets
        public void SetAudioSourceConfigurationOptions(Guid deviceId, AudioSourceConfigurationOptions options)
        {
            // Storing is skipped when no input tokens are available, so an earlier record for the
            // device stays in place.
            if (options == null || !options.InputTokensAvailable.Any())
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetAudioSourceConfigurationOptions");
            SetOptions(deviceId, DeviceOptionType.AudioSourceConfiguration, SerializationHelper.DataContractSerialize(options));
        }
        public void SetVideoSourceConfigurationOptions(Guid deviceId, JALNOBEX.Common.Types.VideoSourceConfigurationOptions options)
        {
            if (options == null)
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetVideoSourceConfigurationOptions");
            SetOptions(deviceId, DeviceOptionType.VideoSourceConfiguration, SerializationHelper.DataContractSerialize(options));
        }
        public void SetVideoEncoderConfigurationOptions(Guid deviceId, Dictionary<Guid, JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions> options)
        {
            // An empty dictionary is not stored, leaving any earlier record for the device
            // unchanged.
            if (!options.Any())
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetVideoEncoderConfigurationOptions");
            SetOptions(deviceId, DeviceOptionType.VideoEncoderConfiguration, SerializationHelper.DataContractSerialize(options));
        }
        public void SetAudioEncoderConfigurationOptions(Guid deviceId, Dictionary<Guid, JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions> options)
        {
            if (!options.Any())
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetAudioEncoderConfigurationOptions");
            SetOptions(deviceId, DeviceOptionType.AudioEncoderConfiguration, SerializationHelper.DataContractSerialize(options));
        }

        public void SetImagingOptions(Guid deviceId, Dictionary<Guid, JALNOBEX.Common.Types.Options.ImagingOptions> options)
        {
            // Same empty-dictionary rule as the encoder setters: nothing is written and the
            // previous record remains.
            if (!options.Any())
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetImagingOptions");
            SetOptions(deviceId, DeviceOptionType.Imaging, SerializationHelper.DataContractSerialize(options));
        }
        public void SetPtzConfigurationOptions(Guid deviceId, Dictionary<Guid, PTZConfigurationOptions> options)
        {
            // Only null is skipped. An empty dictionary still serializes to non-empty XML and
            // replaces the stored record.
            if (options == null)
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetPtzConfigurationOptions");
            SetOptions(deviceId, DeviceOptionType.PTZConfiguration, SerializationHelper.DataContractSerialize(options));
        }
        #endregion
        #region options get
        /// <summary>
        /// Returns null when nothing has been stored for the device; otherwise it deserializes the
        /// XML written by the matching setter.
        /// </summary>
        public AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(Guid deviceId)
        {
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions GetAudioSourceConfigurationOptions");
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.AudioSourceConfiguration);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<AudioSourceConfigurationOptions>(deviceOptions.OptionXml);
        }
        public JALNOBEX.Common.Types.VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(Guid deviceId)
        {
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions GetVideoSourceConfigurationOptions");
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.VideoSourceConfiguration);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<JALNOBEX.Common.Types.VideoSourceConfigurationOptions>(deviceOptions.OptionXml);
        }
        public JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(Guid deviceId, Guid encodingId)
        {
            // Returns null if no record is stored, but throws if encodingId is not a key, unlike
            // the imaging and PTZ lookups that return null.
            var options = GetVideoEncoderConfigurationOptions(deviceId);
            if (options == null)
                return null;
            return options[encodingId];
        }
        /// <summary>
        /// Returns the whole map of encoder options keyed by Guid, or null when no record exists;
        /// the overload above indexes into it.
        /// </summary>
        public Dictionary<Guid, JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(Guid deviceId)
        {
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions GetVideoEncoderConfigurationOptions");
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.VideoEncoderConfiguration);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<Dictionary<Guid, JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions>>(deviceOptions.OptionXml);
        }
        public JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions GetAudioEncoderConfigurationOptions(Guid deviceId, Guid encodingId)
        {
            var options = GetAudioEncoderConfigurationOptions(deviceId);
            if (options == null)
                return null;
            // As with the video encoder overload, the dictionary indexer throws
            // KeyNotFoundException when encodingId is absent from a stored record.
            return options[encodingId];
        }
        public Dictionary<Guid, JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(Guid deviceId)
        {
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions GetAudioEncoderConfigurationOptions");
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.AudioEncoderConfiguration);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<Dictionary<Guid, JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions>>(deviceOptions.OptionXml);
        }
        public JALNOBEX.Common.Types.Options.ImagingOptions GetImagingOptions(Guid deviceId, Guid sourceId)
        {
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions GetImagingOptions");
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.Imaging);
            if (deviceOptions == null)
                return null;
            var options = SerializationHelper.DataContractDeserialize<Dictionary<Guid, JALNOBEX.Common.Types.Options.ImagingOptions>>(deviceOptions.OptionXml);
            // Unlike the encoder lookups, a sourceId missing from the stored map yields null
            // instead of an exception.
            if(options.ContainsKey(sourceId))
                return options[sourceId];
            return null;
        }
        public PTZConfigurationOptions GetPTZConfigurationOptions(Guid deviceId, Guid nodeId)
        {
            var options = GetPTZConfigurationOptions(deviceId);
            // Null is returned both when no record is stored and when the record has no entry for
            // nodeId.
            if (options != null && options.ContainsKey(nodeId))
                return options[nodeId];
            return null;
        }
        public Dictionary<Guid, PTZConfigurationOptions> GetPTZConfigurationOptions(Guid deviceId)
        {
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.PTZConfiguration);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<Dictionary<Guid, PTZConfigurationOptions>>(deviceOptions.OptionXml);
        }
        #endregion

        #region relay
        /// <summary>
        /// Each relay Guid maps to an array of output options, and the whole dictionary is stored
        /// as a single Relay record per device.
        /// </summary>
        public void SetRelayOptions(Guid deviceId, Dictionary<Guid, RelayOutputOptions[]> options)
        {
            if (options == null)
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetRelayOptions");
            SetOptions(deviceId, DeviceOptionType.Relay, SerializationHelper.DataContractSerialize(options));
        }
        public RelayOutputOptions[] GetRelayOptions(Guid deviceId, Guid relayId)
        {
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.Relay);
            if (deviceOptions == null)
                return null;
            var options = SerializationHelper.DataContractDeserialize<Dictionary<Guid, RelayOutputOptions[]>>(deviceOptions.OptionXml);
            // A relayId missing from the stored map yields null, the same result as a device with
            // no relay record.
            if (options.ContainsKey(relayId))
                return options[relayId];
            return null;
        }
        #endregion

        #region Source Event Types
        /// <summary>
        /// The per-source event types are stored whole under the EventTypes kind; an empty array is
        /// still written.
        /// </summary>
        public void SetSourcesEventOptions(Guid deviceId, SourcesEventTypes[] eventTypes)
        {
            if (eventTypes == null)
                return;
            this.log.Write(Log.LogLevel.DEVELOP, "DBDeviceOptions SetDeviceEventTypes");
            SetOptions(deviceId, DeviceOptionType.EventTypes, SerializationHelper.DataContractSerialize(eventTypes));
        }

        public SourcesEventTypes[] GetSourcesEventOptions(Guid deviceId)
        {
            var deviceOptions = GetOptions(deviceId, DeviceOptionType.EventTypes);
            if (deviceOptions == null)
                return null;
            return SerializationHelper.DataContractDeserialize<SourcesEventTypes[]>(deviceOptions.OptionXml);
        }

        #endregion

        /// <summary>
        /// The device id is compared unchanged as a raw string. It must be in the lowercase
        /// hyphenated form that Guid.ToString produces, which is the form the setters store.
        /// Returns an empty array when the device has no rows.
        /// </summary>
        public JALNOBEX.NVR.Types.DeviceOptions[] GetDeviceOptions(string deviceId)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                // AsEnumerable ends the database query, so the AutoMapper conversion runs in
                // memory rather than being translated into SQL.
                var options = (from o in db.DeviceOptions
                                      where o.DeviceId == deviceId
                                      select o).AsEnumerable().Select(Mapper.Map<JALNOBEX.NVR.Types.DeviceOptions>).ToArray();            
                return options;
            }
        }
    }
}
