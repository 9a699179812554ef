/*
 * Keeps one device's audio input setup, meaning its audio sources, audio source configurations,
 * audio encoder configurations and encoder options, in step between the device and the stored
 * records, for the deviceId held by BaseConfig. Read methods go straight to the DB* store classes.
 * Public setters write the stored record as not synced and then queue a user operation on the
 * shared syncOperationQueue. SyncDevice and SyncDB run the same steps in the same order: sources,
 * then source configurations, then encoders with their options, then a notice for any new sources.
 * Their only difference is the flag that decides whether device values overwrite the store or
 * mismatches are queued so stored values get pushed to the device. ApplyTo rewrites given
 * configurations onto this device's stored records, matched by Token.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.WCF.Common;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Common.Types;
using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;
using AudioSource = JALNOBEX.NVR.Types.AudioSource;
using AudioSourceConfiguration = JALNOBEX.NVR.Types.AudioSourceConfiguration;

namespace JALNOBEX.NVR.Configurations
{
    public class AudioInConfig: BaseConfig
    {
        /// <summary>
        /// Shared queue for user operations and sync-mechanism operations. The setters and the
        /// mismatch branches call it with ?. so that a null queue just skips queuing.
        /// </summary>
        private readonly SyncOperationQueue syncOperationQueue;
        /// <summary>
        /// Supplies the device's profiles. Sync compares the device's configurations against the
        /// ones referenced by these profiles, not against every stored row.
        /// </summary>
        private readonly DBProfile dbProfile = new DBProfile();
        private readonly NotificationPublisher notificationPublisher = new NotificationPublisher();


        /// <summary>
        /// Device id, handler factory and connection data go to BaseConfig. Only the queue is kept
        /// here, and it may be null.
        /// </summary>
        public AudioInConfig(Guid deviceId, SyncOperationQueue syncOperationQueue, Func<Task<DeviceHandler>> getHandler, ConnectionData connectionData) :
            base(deviceId, getHandler, connectionData)
        {
            this.syncOperationQueue = syncOperationQueue;
        }

        #region GETs
        /// <summary>
        /// Gets the audio source identified by the given id.
        /// </summary>
        /// <param name="sourceId">The identifier.</param>
        /// <exception cref="ConfigurationException"></exception>
        /// <returns></returns>
        public AudioSource GetAudioSource(Guid sourceId)
        {
            // Throws instead of returning null, so callers such as the public
            // SetAudioSourceConfiguration and the source ApplyTo can read .Token from the result
            // without a check.
            var audioSource = new DBAudioSource().GetAudioSource(sourceId);
            if (audioSource == null)
            {
                throw new ConfigurationException($"AudioSource {sourceId} was not found");
            }
            return audioSource;
        }

        /// <summary>
        /// Gets the audio sources of the device.
        /// </summary>
        /// <returns></returns>
        public AudioSource[] GetAudioSources()
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioSources deviceId={0}", deviceId);
            return new DBAudioSource().GetAudioSources(deviceId);
        }

        /// <summary>
        /// Gets the audio source configurations.
        /// </summary>
        /// <returns></returns>
        public AudioSourceConfiguration[] GetAudioSourceConfigurations()
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioSourceConfigurations deviceId={0}", deviceId);
            // The store is queried with the device id as a string here, unlike GetAudioSources,
            // which takes the Guid.
            return new DBAudioSource().GetDeviceAudioSourceConfigurations(deviceId.ToString());
        }

        public AudioSourceConfiguration GetAudioSourceConfiguration(Guid id)
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioSourceConfiguration Id={0}", id);
            // May return null. The private SetAudioSourceConfiguration relies on that to detect an
            // unknown configId.
            return new DBAudioSource().GetAudioSourceConfiguration(id);
        }

        public AudioEncoderConfiguration GetAudioEncoderConfiguration(Guid id)
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioEncoderConfiguration Id={0}", id);
            // May return null. GetAudioEncoderConfigurationFromDevice checks for that before using
            // the Token.
            return new DBAudioEncoderConfiguration().GetAudioEncoderConfiguration(id);
        }

        /// <summary>
        /// Gets the audio encoder configurations.
        /// </summary>
        /// <returns></returns>
        public AudioEncoderConfiguration[] GetAudioEncoderConfigurations()
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioEncoderConfigurations deviceId={0}", deviceId);
            return new DBAudioEncoderConfiguration().GetAudioEncoderConfigurations(deviceId.ToString());
        }
        #endregion

        #region SETs and UPDATEs/DELETEs
        public void SetAudioSourceConfiguration(Guid configId, AudioSourceConfiguration config)
        {
            try
            {
                log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - SetAudioSourceConfiguration configId={0}", configId);
                // Resolves SourceToken from SourceId before anything is written, so an unknown
                // SourceId throws ConfigurationException and leaves the store untouched.
                var source = GetAudioSource(config.SourceId);
                config.SourceToken = source.Token;
                // Writes with isSynced false, so the record stays marked as not synced until a
                // later sync finds the device matching and marks it synced.
                SetAudioSourceConfiguration(configId, config, false);
                InvokeOnConfigurationChange();

                // Queued under config.Id, not configId. The private overload only overwrites
                // DeviceId, so this is whatever Id the caller put in config.
                syncOperationQueue?.AddOpertionToUserQueue(config.Id, OperationType.SetAudioSourceConfiguration);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "ConfigurationMgrEngine - error: {0}", ex.Message);
                // Errors are logged here and then rethrown unchanged. Errors from the private
                // overload arrive already wrapped in a plain Exception.
                throw;
            }
        }

        public void SetAudioEncoderConfiguration(Guid configId, AudioEncoderConfiguration config)
        {
            try
            {
                log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - {0} configId={1}", "SetAudioEncoderConfiguration", configId);
                // The private overload copies Token, DeviceId and Id from the stored record into
                // config. As a result, config.Id in the next line is the stored record's Id for
                // configId.
                SetAudioEncoderConfiguration(configId, config, false);

                syncOperationQueue?.AddOpertionToUserQueue(config.Id, OperationType.SetAudioEncoderConfiguration);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "ConfigurationMgrEngine - error: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the audio encoder configuration options.
        /// </summary>
        /// <param name="encoderId">The encoder identifier.</param>
        /// <returns></returns>
        public AudioEncoderConfigurationOptions GetAudioEncoderConfigurationOptions(Guid encoderId)
        {
            // Returns null on every failure, both device faults and other exceptions. Callers must
            // treat null as "options unavailable", not as "no options".
            try
            {
                log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioEncoderConfigurationOptions deviceId={0}", deviceId);
                return new DBDeviceOptions().GetAudioEncoderConfigurationOptions(deviceId, encoderId);
            }
            catch (OperationFaultException ex)
            {
                log.Write(LogLevel.ERROR, "GetAudioEncoderConfigurationOptions on deviceId {0} - Failed", deviceId);
            }
            catch (Exception ex)
            {
                log.Write(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the audio source configuration options.
        /// </summary>
        /// <returns></returns>
        public AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions()
        {
            try
            {
                log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - GetAudioSourceConfigurationOptions deviceId={0}", deviceId);
                var options = new DBDeviceOptions().GetAudioSourceConfigurationOptions(deviceId);
                // The stored options hold device source tokens. This block swaps each one for the
                // matching stored source Id as a string.
                if (options != null && options.InputTokensAvailable != null)
                {
                    var dbAudioSource = new DBAudioSource();
                    // Each token yields one string. A token with no stored source becomes
                    // string.Empty, so for example ["a","zz"] with only "a" known gives [idOfA,
                    // ""]. The one dbAudioSource instance is shared by the parallel calls.
                    options.InputTokensAvailable = ArrayUtils.ParallelConvert<string, string>(options.InputTokensAvailable, sourceToken =>
                    {
                        var sourceId = dbAudioSource.FindAudioSourceId(sourceToken, deviceId);
                        if (sourceId.HasValue)
                        {
                            return sourceId.ToString();
                        }
                        else
                        {
                            log.Write(LogLevel.ERROR, "GetAudioSourceConfigurationOptions - Error cannot find AudioSource with token:{0} in device:{1}", sourceToken, deviceId);
                            return string.Empty;
                        }
                    });
                }
                return options;
            }
            catch (OperationFaultException ex)
            {
                log.Write(LogLevel.ERROR, "GetAudioSourceConfigurationOptions on deviceId {0} - Failed", deviceId);
            }
            catch (Exception ex)
            {
                log.Write(ex);
            }
            return null;
        }
        #endregion

        #region Sync Device

        /// <summary>
        /// Device-to-store direction with the flag false: stored configurations win, and mismatches
        /// are queued to be pushed to the device. New sources are announced only after both
        /// configuration passes finish, and only when at least one was found.
        /// </summary>
        public override async Task SyncDevice()
        {
            // Sources are synced first, so sources the device reports but the store lacks get
            // records before the configuration passes run.
            var newSources = await SyncSources();
            await SyncAudioSourceConfiguration(false);
            await SyncAudioEncoder(false);
            if (newSources.Any())
            {
                await NotifyNewSources(newSources, SourceType.AudioSource);
            }
        }

        /// <summary>
        /// Inserts device sources whose Token has no stored match and returns only those new ones.
        /// Existing stored sources are never updated or removed here. Any exception ends the loop,
        /// and the sources inserted so far are still returned.
        /// </summary>
        private async Task<AudioSource[]> SyncSources()
        {
            var newSources = new List<AudioSource>();
            try
            {
                var deviceProvider = await GetDeviceProvider();
                // A missing provider or a null list from the device counts as "nothing new" rather
                // than an error.
                if (deviceProvider == null)
                {
                    return newSources.ToArray();
                }
                var devSources = await deviceProvider.GetAudioSources();
                if (devSources == null)
                {
                    return newSources.ToArray();
                }
                var db = new DBAudioSource();
                var dbSources = GetAudioSources();
                foreach (var source in devSources)
                {
                    // When the stored list is null, every device source counts as new and gets
                    // inserted.
                    if (dbSources?.FirstOrDefault(x => x.Token == source.Token) == null)
                    {
                        log.Write(LogLevel.ERROR, $"AudioConfig - SyncSources, Find new Audio Source, token:{source.Token} deviceId:{deviceId}");

                        // The Id comes from the store's insert. DeviceId is then set so that
                        // NotifyNewSources receives complete objects.
                        source.Id = db.SetAudioSource(source, deviceId);
                        source.DeviceId = deviceId;
                        newSources.Add(source);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "AudioConfig - SyncSources, Error {0} deviceId:{1}", ex.Message, deviceId);
            }
            return newSources.ToArray();
        }

        /// <summary>
        /// Same steps as SyncDevice but with the flag true, so device values overwrite stored
        /// configurations instead of being queued back to the device.
        /// </summary>
        public override async Task SyncDB()
        {
            var newSources = await SyncSources();
            await SyncAudioSourceConfiguration(true);
            await SyncAudioEncoder(true);
            if (newSources.Any())
            {
                await NotifyNewSources(newSources, SourceType.AudioSource);
            }
        }

        /// <summary>
        /// Reconciles device encoders with encoders referenced by profiles, then refreshes each
        /// encoder's stored options. An empty or failed device read returns before any store
        /// change, logging DEBUG for an empty list and ERROR otherwise.
        /// </summary>
        private async Task SyncAudioEncoder(bool isDeviceSourceOfTruth)
        {
            var profiles = dbProfile.GetAsProfiles(deviceId);
            // Only encoders attached to a profile take part in comparison. Encoders known only in
            // the full stored list are treated as detached.
            var asAudioEncoders = profiles.Where(x => x.AudioEncoderConfiguration != null).Select(p => p.AudioEncoderConfiguration).Distinct();
            var dbAudioEncoders = GetAudioEncoderConfigurations();

            AudioEncoderConfiguration[] deviceAudioEncoders = null;
            try
            {
                var deviceProvider = await GetDeviceProvider();
                // A null provider makes this line throw NullReferenceException, which the catch
                // logs as ERROR before returning.
                deviceAudioEncoders = await deviceProvider.GetAudioEncoderConfigurations();
                if (deviceAudioEncoders == null || !deviceAudioEncoders.Any())
                {
                    throw new ConfigEmptyException("Device return 0 Audio Encoders deviceId:" + deviceId);
                }
            }
            catch (Exception exc)
            {
                log.Write(exc is ConfigEmptyException ? LogLevel.DEBUG : LogLevel.ERROR, "AudioInConfig - Sync Audio Encoders, Error {0} deviceId:{1}", exc.Message, deviceId);
                return;
            }

            var db = new DBAudioEncoderConfiguration();
            var notSyncConfigs = await db.GetNotSyncConfigs(deviceId);
            // Ids of stored encoders currently flagged as not synced. When the device matches one
            // of them, it is flipped back to synced below.
            var notSyncConfigsHash = new HashSet<Guid>(notSyncConfigs);
            var dbOptions = new DBDeviceOptions();
            var encoderOptions = dbOptions.GetAudioEncoderConfigurationOptions(deviceId);
            // A working copy of all stored options keyed by encoder Id. It starts empty when
            // nothing is stored.
            ConcurrentDictionary<Guid, AudioEncoderConfigurationOptions> concOptions = encoderOptions == null ?
                new ConcurrentDictionary<Guid, AudioEncoderConfigurationOptions>() :
                new ConcurrentDictionary<Guid, AudioEncoderConfigurationOptions>(encoderOptions);
            var updateOtions = false;
            foreach (var devEncoder in deviceAudioEncoders)
            {
                try
                {
                    var dbEncoder = asAudioEncoders.FirstOrDefault(x => x.Token == devEncoder.Token);
                    if (dbEncoder == null)
                    {
                        // Found in the store but in no profile: the encoder is skipped entirely,
                        // including the options refresh.
                        if (dbAudioEncoders.Any(x => x.Token == devEncoder.Token))
                        {
                            // if the encoder exist in the DB we will have it in the profile or its a detached encoder..., if detached skip it
                            continue;
                        }
                        log.Write(LogLevel.ERROR, $"AudioInConfig - SyncAudioEncoder, Find new Audio Encoder, token:{devEncoder.Token} deviceId:{deviceId}");
                        dbEncoder = devEncoder;
                        // A brand new encoder is inserted as already synced. The device object
                        // then becomes dbEncoder, so it carries the returned Id into the options
                        // step below.
                        dbEncoder.Id = db.SetAudioEncoderConfiguration(devEncoder, deviceId, true);
                        dbEncoder.DeviceId = deviceId;
                    }
                    else
                    {
                        string diffrences = string.Empty;
                        // DeviceId, Id and Name are excluded from the comparison. A name-only
                        // difference therefore neither counts as a mismatch nor prevents the
                        // synced-state reset.
                        var props = new[] { nameof(AudioEncoderConfiguration.DeviceId), nameof(AudioEncoderConfiguration.Id), nameof(AudioEncoderConfiguration.Name) };
                        if (!ObjectsCompares.AreObjectsEqual(devEncoder, dbEncoder, ref diffrences, props))
                        {
                            log.Write(LogLevel.ERROR, "AudioInConfig - SyncAudioEncoder, {0} deviceId:{1}, encoderId:{2}", diffrences, deviceId, dbEncoder.Id);
                            if (isDeviceSourceOfTruth)
                            {
                                var dbAudioEncoder = new DBAudioEncoderConfiguration();
                                // The device values are written under the stored Id, so the
                                // existing record is overwritten rather than a second one
                                // inserted.
                                devEncoder.Id = dbEncoder.Id;
                                dbAudioEncoder.SetAudioEncoderConfiguration(devEncoder, deviceId, true);
                            }
                            else
                            {
                                // The device is not overwritten here. The stored values are queued
                                // so the sync mechanism can push them to the device.
                                syncOperationQueue?.AddOpertionToSyncMechanisemQueue(dbEncoder.Id, OperationType.SetAudioEncoderConfiguration);
                            }
                        }
                        else if (notSyncConfigsHash.Contains(dbEncoder.Id))
                        {
                            // The device now matches a record flagged as not synced, so the record
                            // is marked synced and its mismatch error is cleared.
                            db.SetConfigSyncState(dbEncoder.Id, true);
                            syncOperationQueue.RemoveMismatchError(dbEncoder.Id);
                        }
                    }

                    AudioEncoderConfigurationOptions currentOption = null;
                    concOptions.TryGetValue(dbEncoder.Id, out currentOption);
                    // Runs for new and matched encoders alike. A null result means there is
                    // nothing new to store for this encoder.
                    var newOption = await TryGetNewOptions(dbEncoder.Token, currentOption);
                    if (newOption != null)
                    {
                        concOptions[dbEncoder.Id] = newOption;
                        updateOtions = true;
                    }

                }
                catch (Exception ex)
                {
                    // Failures are caught per encoder, so one bad encoder does not stop the rest
                    // of the loop.
                    log.Write(LogLevel.ERROR, "AudioInConfig - Sync AudioEncoder , Error {0} deviceId:{1}", ex.Message, deviceId);
                }
            }
            // The store is written only if at least one encoder got new options. When it is, the
            // whole map is written, untouched entries included.
            if (updateOtions)
            {
                dbOptions.SetAudioEncoderConfigurationOptions(deviceId, new Dictionary<Guid, AudioEncoderConfigurationOptions>(concOptions));
            }
        }

        /// <summary>
        /// Returns the device options when none are stored, which may itself be null, and null when
        /// the stored and device options are equal. It returns the device options when they differ,
        /// and null on any error, so stored options are kept. Example: stored S with the device
        /// returning nothing throws, is logged, and leaves S in place.
        /// </summary>
        private async Task<AudioEncoderConfigurationOptions> TryGetNewOptions(string encodingToken, AudioEncoderConfigurationOptions oldEncoderOption)
        {
            try
            {
                // The provider is fetched again for each encoder. A null provider lands in the
                // catch and yields null.
                var optionsFromDevice = await (await GetDeviceProvider()).GetAudioEncoderConfigurationOptions(encodingToken, null);
                if (oldEncoderOption == null)
                {
                    return optionsFromDevice;
                }
                if (optionsFromDevice == null)
                {
                    throw new Exception("Device didn't return options");
                }
                var diffrences = string.Empty;
                if (ObjectsCompares.AreObjectsEqual(oldEncoderOption, optionsFromDevice, ref diffrences))
                {
                    return null;
                }
                log.Write(LogLevel.ERROR, $"AudioInConfig - TryGetNewOptions, Audio Encoder Option in DB is different from option in device {diffrences} deviceId:{deviceId} encodingToken:{encodingToken}");
                return optionsFromDevice;
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, $"AudioInConfig - TryGetNewOptions, Error getting GetAudioEncoderConfigurationOptions deviceId:{deviceId} encodingToken:{encodingToken} ex:{ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Same reconciliation as SyncAudioEncoder, applied to source configurations against those
        /// referenced by profiles. It has no options step.
        /// </summary>
        private async Task SyncAudioSourceConfiguration(bool isDeviceSourceOfTruth)
        {
            var profiles = dbProfile.GetAsProfiles(deviceId);
            var asAudioSources = profiles.Where(x => x.AudioSourceConfiguration != null).Select(p => p.AudioSourceConfiguration).Distinct();
            var dbAudioSources = GetAudioSourceConfigurations();
            AudioSourceConfiguration[] deviceAudioSources;
            try
            {
                var deviceProvider = await GetDeviceProvider();
                deviceAudioSources = await deviceProvider.GetAudioSourceConfigurations();
                if (deviceAudioSources == null || !deviceAudioSources.Any())
                {
                    throw new ConfigEmptyException("Device return 0 AudioSourceConfigurations deviceId:" + deviceId);
                }
            }
            catch (Exception exc)
            {
                log.Write(exc is ConfigEmptyException ? LogLevel.DEBUG : LogLevel.ERROR, "AudioInConfig - Sync AudioSourceConfigurations, Error {0} deviceId:{1}", exc.Message, deviceId);
                return;
            }

            var db = new DBAudioSource();
            var notSyncConfigs = await db.GetNotSyncConfigs(deviceId);
            var notSyncConfigsHash = new HashSet<Guid>(notSyncConfigs);
            foreach (var devSource in deviceAudioSources)
            {
                try
                {
                    // Matching is by Token only. DeviceId, Id, SourceId and Name are ignored in
                    // the comparison below, so a config moved to another source does not count as
                    // a mismatch.
                    var dbSource = asAudioSources.FirstOrDefault(x => x.Token == devSource.Token);
                    if (dbSource == null)
                    {
                        // Stored but in no profile counts as detached and is left alone.
                        if (dbAudioSources.Any(x => x.Token == devSource.Token))
                        {
                            // if the source exist in the DB we will have it in the profile or its a detached source..., if detached skip it
                            continue;
                        }
                        log.Write(LogLevel.ERROR, $"AudioInConfig - SyncAudioSourceConfiguration, Find new Audio Encoder, token:{devSource.Token} deviceId:{deviceId}");
                        // A new configuration is inserted as synced. No Id is read back here,
                        // since nothing later in this iteration uses it.
                        db.SetAudioSourceConfiguration(devSource, deviceId, true);
                    }
                    else
                    {
                        string diffrences = string.Empty;
                        var props = new[] { nameof(AudioSourceConfiguration.DeviceId), nameof(AudioSourceConfiguration.Id), nameof(AudioSourceConfiguration.SourceId), nameof(AudioSourceConfiguration.Name) };
                        if (!ObjectsCompares.AreObjectsEqual(devSource, dbSource, ref diffrences, props))
                        {
                            log.Write(LogLevel.ERROR, "AudioInConfig - Sync AudioSourceConfiguration, {0} deviceId:{1}, encoderId:{2}", diffrences, deviceId, dbSource.Id);
                            if (isDeviceSourceOfTruth)
                            {
                                var dbAudioSource = new DBAudioSource();
                                // Reusing the stored Id makes the write update the profile's
                                // record rather than add a new one.
                                devSource.Id = dbSource.Id;
                                dbAudioSource.SetAudioSourceConfiguration(devSource, deviceId, true);
                            }
                            else
                            {
                                // Stored values win: the configuration is queued for pushing to
                                // the device.
                                syncOperationQueue?.AddOpertionToSyncMechanisemQueue(dbSource.Id, OperationType.SetAudioSourceConfiguration);
                            }
                        }
                        else if (notSyncConfigsHash.Contains(dbSource.Id))
                        {
                            // Equal to the device while flagged as not synced, so the record is
                            // marked synced and its mismatch error is cleared.
                            db.SetConfigSyncState(dbSource.Id, true);
                            syncOperationQueue.RemoveMismatchError(dbSource.Id);
                        }

                    }
                }
                catch (Exception ex)
                {
                    log.Write(LogLevel.ERROR, "AudioInConfig - Sync AudioSourceConfiguration , Error {0} deviceId:{1}", ex.Message, deviceId);
                }
            }
        }

        /// <summary>
        /// Checks that configId exists, then writes config with only DeviceId overwritten. Every
        /// other field, Id included, is stored as the caller supplied it.
        /// </summary>
        private AudioSourceConfiguration SetAudioSourceConfiguration(Guid configId, AudioSourceConfiguration config, bool isSynced)
        {
            try
            {
                var audioSourceConfig = new DBAudioSource();
                var dbConfig = GetAudioSourceConfiguration(configId);
                if (dbConfig == null)
                {
                    throw new ArgumentException("Cannot find AudioSourceConfiguration, sourceId:" + configId);
                }
                config.DeviceId = deviceId;
                audioSourceConfig.SetAudioSourceConfiguration(config, deviceId, isSynced);
                InvokeOnConfigurationChange();
                return config;

            }
            catch (Exception ex)
            {
                // Every failure, the not-found ArgumentException included, is rethrown as a plain
                // Exception carrying only the message. Callers cannot catch the original exception
                // type.
                throw new Exception(string.Format("DBSynchronize - Fail {0} encoderId={1} error: {2}", "SetAudioSourceConfiguration", configId, ex.Message));
            }
        }

        private AudioEncoderConfiguration SetAudioEncoderConfiguration(Guid configId, AudioEncoderConfiguration config, bool isSynced)
        {
            try
            {
                var audioEncoderConfig = new DBAudioEncoderConfiguration();
                var dbEncoder = audioEncoderConfig.GetAudioEncoderConfiguration(configId);
                if (dbEncoder == null)
                {
                    throw new ArgumentException($"Cannot find configId - {configId}");
                }
                // Token, DeviceId and Id are forced from the stored record, so a caller cannot
                // retarget the encoder or move it to another device.
                config.Token = dbEncoder.Token;
                config.DeviceId = dbEncoder.DeviceId;
                config.Id = dbEncoder.Id;
                // Written under the stored record's DeviceId, not this instance's deviceId.
                audioEncoderConfig.SetAudioEncoderConfiguration(config, dbEncoder.DeviceId, isSynced);
                InvokeOnConfigurationChange();
                return config;
            }
            catch (Exception ex)
            {
                // Same wrapping as the source overload: the original exception type is replaced by
                // Exception.
                throw new Exception(string.Format("DBSynchronize - Fail {0} encoderId={1} error: {2}", "SetAudioEncoderConfiguration", configId, ex.Message));
            }
        }
        #endregion

        #region ApplyTo

        public void SetProtocolType(Guid sourceId, CommunicationProtocol protocol)
        {
            new DBAudioSource().SetProtocolType(sourceId, protocol);
        }

        /// <summary>
        /// configurationToken must be a stored encoder Id in Guid form. Guid.Parse throws on
        /// anything else. The stored record's Token is then used to ask the device, and the
        /// device's copy is returned without being stored.
        /// </summary>
        public async Task<AudioEncoderConfiguration> GetAudioEncoderConfigurationFromDevice(string configurationToken)
        {
            try
            {
                // The handler is obtained before the store lookup, so a handler failure is
                // reported even when the Id is unknown.
                var deviceHandler = await GetHandler();

                var config = GetAudioEncoderConfiguration(Guid.Parse(configurationToken));
                if (config == null)
                {
                    throw new Exception(string.Format("GetAudioEncoderConfigurationFromDevice configuartion is not found in DB:{0}", configurationToken));
                }

                var deviceConfig = await deviceHandler.DeviceProvider.GetAudioEncoderConfiguration(config.Token);
                if (deviceConfig == null)
                {
                    throw new OperationFaultException($"GetAudioEncoderConfiguration failed token:{configurationToken}", ErrorCodes.DeviceError);
                }
                return deviceConfig;
            }
            catch (Exception ex)
            {
                // Every failure, including a bad Guid, a missing record and the inner
                // OperationFaultException, leaves as OperationFaultException with DeviceError.
                throw new OperationFaultException($"GetAudioEncoderConfiguration failed token:{ex}", ErrorCodes.DeviceError);
            }
        }

        /// <summary>
        /// Sets the protocol, then the encoders, then the source configurations. All of it is
        /// written to the store with isSynced false and nothing is queued to the device. The
        /// returned task is already complete because all of the work runs synchronously.
        /// </summary>
        public Task ApplyTo(Guid targetSource, AudioEncoderConfiguration[] sourceEncoders, AudioSourceConfiguration[] sourceConfigs, CommunicationProtocol protocol)
        {
            SetProtocolType(targetSource, protocol);
            ApplyTo(sourceEncoders);
            return ApplyTo(targetSource, sourceConfigs);
        }

        private Task ApplyTo(Guid targetSource, AudioSourceConfiguration[] sourceConfigs)
        {
            var audioSourceConfig = new DBAudioSource();
            if (sourceConfigs == null)
            {
                return Task.CompletedTask;
            }

            // every config that copy to this audio source, should be set to this device and with the supplied target source
            foreach (var config in sourceConfigs)
            {
                // Get the source config token for the given device id
                var sourceConfig = audioSourceConfig.GetAudioSourceConfiguration(deviceId, config.Token);
                config.Id = sourceConfig.Id;
                config.DeviceId = deviceId;
                config.SourceId = targetSource;
                // Looked up once per config. An unknown targetSource throws ConfigurationException
                // partway through the loop.
                config.SourceToken = GetAudioSource(targetSource).Token;
                audioSourceConfig.SetAudioSourceConfiguration(config, deviceId, false);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Like the source overload, each encoder is matched by Token. Only Id and DeviceId are
        /// replaced, and all other fields are written as given.
        /// </summary>
        private void ApplyTo(AudioEncoderConfiguration[] sourceEncoders)
        {
            var audioEncoderConfig = new DBAudioEncoderConfiguration();
            if (sourceEncoders == null)
            {
                return;
            }

            foreach (var config in sourceEncoders)
            {
                // Get the source config token for the given device id
                var sourceConfig = audioEncoderConfig.GetAudioEncoderConfiguration(deviceId, config.Token);
                config.Id = sourceConfig.Id;
                config.DeviceId = deviceId;
                audioEncoderConfig.SetAudioEncoderConfiguration(config, deviceId, false);
            }
        }

        #endregion
    }    
}
