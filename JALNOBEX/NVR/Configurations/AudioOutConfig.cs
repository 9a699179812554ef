/*
 * Reads and writes a device's audio output and audio decoder configurations, and keeps the local
 * database and the device in step. Getters read from the database classes. The two options queries
 * instead ask the device provider, and they return null after logging any failure. Setters write
 * to the database first, raise the configuration-change event, then queue the change under the
 * config id on the user queue. SyncDB and SyncDevice compare each configuration referenced by the
 * device's stored profiles with the device's list. On a mismatch SyncDB overwrites the stored copy
 * with the device copy, while SyncDevice queues a set operation for the stored config on the sync
 * queue.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Configurations.SyncMechanisem;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using EndPoint = JALNOBEX.Common.Types.EndPoint;
using AudioDecoderConfiguration = JALNOBEX.NVR.Types.AudioDecoderConfiguration;
using AudioOutput = JALNOBEX.NVR.Types.AudioOutput;
using AudioOutputConfiguration = JALNOBEX.NVR.Types.AudioOutputConfiguration;

namespace JALNOBEX.NVR.Configurations
{
    /// <summary>
    /// Takes the device id, logger, endpoint and device-provider access from BaseConfig, and adds
    /// the shared operation queue supplied by the caller.
    /// </summary>
    public class AudioOutConfig : BaseConfig
    {
        /// <summary>
        /// Shared by both sync routines to load the device's profiles; the other methods create
        /// their own data-access objects on each call.
        /// </summary>
        private readonly DBProfile dbProfile = new DBProfile();
        /// <summary>
        /// Takes two kinds of entries: user changes from the setters go to the user queue, and
        /// mismatches found by SyncDevice go to the sync queue.
        /// </summary>
        private SyncOperationQueue syncOperationQueue;

        public AudioOutConfig(Guid deviceId,
                              SyncOperationQueue syncOperationQueue,
                              Func<Task<DeviceHandler>> getHandler,
                              JALNOBEX.Common.Types.ConnectionData connectionData)
            : base(deviceId, getHandler, connectionData)
        {
            this.syncOperationQueue = syncOperationQueue;
        }

        #region Audio Output

        public AudioOutput[] GetAudioOutputs()
        {
            log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioOutputs device={0}", endPoint);

            return new DBAudioOutput().GetAudioOutputs(this.deviceId);
        }

        /// <summary>
        /// sourceToken must be a GUID string, or Guid.Parse throws FormatException before any
        /// lookup; an unknown id throws ConfigurationException instead of returning null.
        /// </summary>
        public AudioOutput GetAudioOutput(string sourceToken)
        {
            var output = new DBAudioOutput().GetAudioOutput(Guid.Parse(sourceToken));
            if (output == null)
            {
                throw new ConfigurationException($"AudioOutput {sourceToken} was not found");
            }

            return output;
        }

        #endregion Audio Output

        #region Audio Decoding

        public AudioDecoderConfiguration[] GetAudioDecoderConfigurations()
        {
            log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioDecoderConfigurations device={0}", endPoint);

            return new DBAudioDecoderConfiguration().GetAudioDecoderConfigurations(deviceId.ToString());
        }

        /// <summary>
        /// Unlike the list getter, this rewrites the single record so that Name carries the stored
        /// token and Token becomes the record's Id as a string; a record with Token "Decoder1" and
        /// Id g comes back with Name "Decoder1" and Token g.ToString(). An unknown id returns null.
        /// </summary>
        public AudioDecoderConfiguration GetAudioDecoderConfiguration(Guid id)
        {
            log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioDecoderConfiguration Id={0}", id);

            var resAudioDecoder = new DBAudioDecoderConfiguration().GetAudioDecoderConfiguration(id);
            if (resAudioDecoder != null)
            {
                // Name must be copied before Token is overwritten, or the stored token would be
                // lost.
                resAudioDecoder.Name = resAudioDecoder.Token;
                resAudioDecoder.Token = resAudioDecoder.Id.ToString();
            }
            return resAudioDecoder;
        }

        #endregion Audio Decoding

        #region Audio Output Configuration

        public AudioOutputConfiguration[] GetAudioOutputConfigurations()
        {
            log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioOutputConfigurations deviceId={0}", deviceId);

            return new DBAudioOutputConfiguration().GetAudioOutputConfigurations(this.deviceId.ToString());
        }

        public AudioOutputConfiguration GetAudioOutputConfiguration(Guid id)
        {
            log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioOutputConfiguration deviceId={0}", deviceId);

            return new DBAudioOutputConfiguration().GetAudioOutputConfiguration(id);
        }

        /// <summary>
        /// The owning audio output is found through config.OutputId, not configId; configId is only
        /// used in the log, in the error text and as the key of the queued operation.
        /// </summary>
        public void SetAudioOutputConfiguration(Guid configId, AudioOutputConfiguration config)
        {
            try
            {
                log.Write(LogLevel.DBG, "ConfigurationMgrEngine - SetAudioOutputConfiguration configId={0}", configId);
                var audioOutput = new DBAudioOutput().GetAudioOutput(config.OutputId);
                if (audioOutput == null)
                {
                    // This ArgumentException is not an OperationFaultException, so the general
                    // catch below logs it and rethrows it unchanged.
                    throw new ArgumentException(string.Format("Cannot find configId - {0}", configId));
                }

                // User writes pass false here, while the sync path passes true when it stores a
                // device copy.
                new JALNOBEX.NVR.DAL.Configuration.DBAudioOutputConfiguration().SetAudioOutputConfiguration(config, audioOutput.DeviceId, false);

                // Listeners run once the database holds the new values but before the operation is
                // queued.
                InvokeOnConfigurationChange();

                // These copy the owning output's device id and token onto the caller's object
                // after the write, so they play no part in what was just stored.
                config.DeviceId = audioOutput.DeviceId;
                config.Token = audioOutput.Token;
                syncOperationQueue.AddOpertionToUserQueue(configId, OperationType.SetAudioOutputConfiguration, null);
            }
            catch (JALNOBEX.WCF.Common.OperationFaultException)
            {
                // The OperationFaultException is replaced by a ConfigurationException that does
                // not carry the original; any other exception is logged and rethrown as is.
                log.Write(LogLevel.ERR, "SetAudioOutputConfiguration on configId {0} - Failed", configId);
                throw new ConfigurationException("SetAudioOutputConfiguration - Failed, ComunicationFaultException");
            }
            catch (Exception e)
            {
                log.Write(e);
                throw;
            }
        }

        #endregion Audio Output Configuration

        #region Audio Decoding Configuration

        /// <summary>
        /// Unlike the output setter, configId identifies the decoder record itself; its stored
        /// Token is copied onto config before the write, so the record keeps its token whatever the
        /// caller sent.
        /// </summary>
        public void SetAudioDecoderConfiguration(Guid configId, AudioDecoderConfiguration config)
        {
            try
            {
                log.Write(LogLevel.DBG, "ConfigurationMgrEngine - SetAudioDecoderConfiguration configId={0}", configId);
                var profile = new DBProfile();

                var dBAudioDecoderConfiguration = new DBAudioDecoderConfiguration();
                var audioDecoder = dBAudioDecoderConfiguration.GetAudioDecoderConfiguration(configId);
                if (audioDecoder == null)
                {
                    throw new ArgumentException(string.Format("Cannot find configId - {0}", configId));
                }

                config.Token = audioDecoder.Token;
                // Called on the same data-access instance that did the lookup, with false marking
                // a user write.
                dBAudioDecoderConfiguration.SetAudioDecoderConfiguration(config, audioDecoder.DeviceId, false);

                InvokeOnConfigurationChange();

                config.DeviceId = audioDecoder.DeviceId;
                config.Token = audioDecoder.Token;

                // Queued only after the database write and the change event have succeeded; any
                // exception before this line means nothing is queued.
                syncOperationQueue.AddOpertionToUserQueue(configId, OperationType.SetAudioDecoderConfiguration, null);
            }
            catch (JALNOBEX.WCF.Common.OperationFaultException)
            {
                log.Write(LogLevel.ERR, "SetAudioDecoderConfiguration on configId {0} - Failed", configId);
                throw new ConfigurationException("SetAudioDecoderConfiguration - Failed, ComunicationFaultException");
            }
            catch (Exception e)
            {
                log.Write(e);
                throw;
            }
        }

        #endregion Audio Decoding Configuration

        #region Audio Options

        /// <summary>
        /// Asks the device directly rather than the database. Any failure, including a null
        /// provider, is logged and ends in a null result, so callers must handle null.
        /// </summary>
        public async Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configToken,
                                                                                              string profileToken)
        {
            try
            {
                log.Write(LogLevel.DBG, "ConfigurationMgrEngine - GetAudioOutputConfigurationOptions deviceId={0}", deviceId);
                return await (await GetDeviceProvider()).GetAudioOutputConfigurationOptions(
                    configToken, profileToken);
            }
            catch (JALNOBEX.WCF.Common.OperationFaultException)
            {
                log.Write(LogLevel.ERR,
                          "GetAudioOutputConfigurationOptions on deviceId {0} - Failed",
                          deviceId);
            }
            catch (Exception e)
            {
                log.Write(e);
            }
            return null;
        }

        /// <summary>
        /// Works like the output options query: the device is asked live, and any exception is
        /// logged and yields null.
        /// </summary>
        public async Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configToken,
                                                                                                string profileToken)
        {
            try
            {
                log.Write(LogLevel.DBG, "ConfigurationMgrEngine -GetAudioDecoderConfigurationOptions  deviceId={0}", deviceId);
                return await (await GetDeviceProvider()).GetAudioDecoderConfigurationOptions(
                    configToken, profileToken);
            }
            catch (JALNOBEX.WCF.Common.OperationFaultException)
            {
                log.Write(LogLevel.ERR,
                          "GetAudioDecoderConfigurationOptions on deviceId {0} - Failed",
                          deviceId);
            }
            catch (Exception e)
            {
                log.Write(e);
            }
            return null;
        }

        #endregion Audio Options

        /// <summary>
        /// Treats the database as authoritative: differing configs are queued for the device.
        /// Outputs are fully synced before decoders start.
        /// </summary>
        public override async Task SyncDevice()
        {
            await SyncAudioSource(isDeviceSourceOfTruth: false);
            await SyncAudioDecoder(isDeviceSourceOfTruth: false);
        }

        /// <summary>
        /// Treats the device as authoritative: stored configs that differ are overwritten with the
        /// device's copy, outputs first.
        /// </summary>
        public override async Task SyncDB()
        {
            await SyncAudioSource(isDeviceSourceOfTruth: true);
            await SyncAudioDecoder(isDeviceSourceOfTruth: true);
        }

        /// <summary>
        /// Despite its name, this syncs audio output configurations. Only configurations attached
        /// to at least one stored profile are checked, and device configurations that no profile
        /// references are ignored.
        /// </summary>
        private async Task SyncAudioSource(bool isDeviceSourceOfTruth)
        {
            var allProfiles = dbProfile.GetAsProfiles(this.deviceId);
            // Distinct uses the configuration type's own equality, so profiles sharing a
            // configuration collapse into one entry only as far as that equality treats them as
            // equal.
            var dbAudioSources =
                allProfiles
                    .Where(x => x.AudioOutputConfiguration != null)
                    .Select(p => p.AudioOutputConfiguration)
                    .Distinct();

            // With no stored configurations the device is not contacted at all.
            if (!dbAudioSources.Any()) return;

            AudioOutputConfiguration[] deviceAudioSources;
            try
            {
                // A null filter asks the device for all of its output configurations.
                deviceAudioSources = await (await GetDeviceProvider()).GetAudioOutputConfigurations(null);

                // An empty device answer is logged at debug level rather than as an error, and it
                // ends the sync with nothing stored or queued.
                if (deviceAudioSources == null || !deviceAudioSources.Any())
                    throw new ConfigEmptyException("Device return 0 AudioOutputConfiguration deviceId:" + deviceId);
            }

            catch (Exception e)
            {
                log.Write(e is ConfigEmptyException ? LogLevel.DBG : LogLevel.ERR, "AudioOutConfig - Sync Audio Out Source Config, Error {0} deviceId:{1}", e.Message, deviceId);
                return;
            }

            foreach (var dbSource in dbAudioSources)
            {
                try
                {
                    // Stored and device configs are matched by Token alone; an unmatched stored
                    // config is logged and skipped, and the loop goes on.
                    var deviceConfig = deviceAudioSources.FirstOrDefault(x => x.Token == dbSource.Token);

                    if (deviceConfig == null) throw new Exception("Canot find AudioSourceConfiguration in Device, sourceConfigToken:" + dbSource.Token);

                    var diff = String.Empty;
                    // The named properties are passed as exclusions so that database-side identity
                    // fields do not count as differences; diff receives the difference text for
                    // the log.
                    if (!deviceConfig.AreObjectsEqual(dbSource, ref diff, "DeviceId", "Id", "OutputId", "OutputUuid"))
                    {
                        log.Write(LogLevel.ERR, "AudioOutConfig - Sync Audio Out, {0} deviceId:{1}, sourceId:{2}", diff, deviceId, dbSource.Id);
                        // The device copy is stored under this device with the true flag used by
                        // sync writes; otherwise the stored config's Id is queued on the sync
                        // queue.
                        if (isDeviceSourceOfTruth)
                            new JALNOBEX.NVR.DAL.Configuration.DBAudioOutputConfiguration().SetAudioOutputConfiguration(deviceConfig, this.deviceId, true);
                        else
                            syncOperationQueue.AddOpertionToSyncMechanisemQueue(dbSource.Id, OperationType.SetAudioOutputConfiguration, null);
                    }

                }
                catch (Exception e)
                {
                    // Catching inside the loop keeps one bad entry from stopping the rest.
                    log.Write(LogLevel.ERR, "AudioOutConfig - Sync Audio Out, Error {0} deviceId:{1}", e.Message, deviceId);
                }
            }
        }

        /// <summary>
        /// Same flow as the output sync, but only DeviceId and Id are excluded from the comparison.
        /// </summary>
        private async Task SyncAudioDecoder(bool isDeviceSourceOfTruth)
        {
            var allProfiles = dbProfile.GetAsProfiles(this.deviceId);
            var dbAudioSources =
                allProfiles
                    .Where(x => x.AudioDecoderConfiguration != null)
                    .Select(p => p.AudioDecoderConfiguration)
                    .Distinct();

            if (!dbAudioSources.Any()) return;

            AudioDecoderConfiguration[] deviceAudioSources;
            try
            {
                deviceAudioSources = await (await GetDeviceProvider()).GetAudioDecoderConfigurations(null);

                if (deviceAudioSources == null || !deviceAudioSources.Any())
                    throw new ConfigEmptyException("Device return 0 Audio Decoders deviceId:" + deviceId);
            }

            catch (Exception e)
            {
                log.Write(e is ConfigEmptyException ? LogLevel.DBG : LogLevel.ERR, "AudioOutConfig - Sync Audio Decoders, Error {0} deviceId:{1}", e.Message, deviceId);
                return;
            }

            foreach (var dbSource in dbAudioSources)
            {
                try
                {
                    var deviceConfig = deviceAudioSources.FirstOrDefault(x => x.Token == dbSource.Token);

                    // A stored decoder missing from the device is only logged below; nothing is
                    // queued or stored for it.
                    if (deviceConfig == null) throw new Exception("Canot find AudioDecoder in Device, DecoderToken:" + dbSource.Token);

                    var diff = String.Empty;
                    if (!deviceConfig.AreObjectsEqual(dbSource, ref diff, "DeviceId", "Id"))
                    {
                        log.Write(LogLevel.ERR, "AudioOutConfig - Sync Decoders, {0} deviceId:{1}, encoderId:{2}", diff, deviceId, dbSource.Id);
                        // True stores the device copy under this device; false queues the stored
                        // decoder's Id on the sync queue.
                        if (isDeviceSourceOfTruth)
                            new JALNOBEX.NVR.DAL.Configuration.DBAudioDecoderConfiguration().SetAudioDecoderConfiguration(deviceConfig, this.deviceId, true);
                        else
                            syncOperationQueue.AddOpertionToSyncMechanisemQueue(dbSource.Id, OperationType.SetAudioDecoderConfiguration, null);
                    }
                }
                catch (Exception e)
                {
                    log.Write(LogLevel.ERR, "AudioOutConfig - Sync AudioDecoder , Error {0} deviceId:{1}", e.Message, deviceId);
                }
            }
        }
    }
}
