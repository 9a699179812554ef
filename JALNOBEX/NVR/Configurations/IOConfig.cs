/*
 * Keeps a device's digital inputs and relay outputs in the database in step with what the device
 * reports, and passes settings, state and configuration changes on to the device. Reads start from
 * stored records, copy live values from the device provider onto them by matching Token, then hand
 * the device list to FindNewIOs, which stores any item with an unknown token and announces it.
 * SyncDevice and SyncDB both run the relay read and then SyncDigitalInputs, which also records
 * whether the device supports input idle states. Setters look up a stored record by id to get the
 * token the device provider expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;
using JALNOBEX.WCF.Common;
using DigitalIO = JALNOBEX.NVR.Types.DigitalIO;

namespace JALNOBEX.NVR.Configurations
{
    public class IOConfig : BaseConfig
    {
        /// <summary>
        /// Created in the constructor; used for device-change, new-source and removal
        /// notifications.
        /// </summary>
        private NotificationPublisher notificationPublisher;
        /// <summary>
        /// Shared database accessor for most methods; the relay setters and DeleteAll create their
        /// own instance instead.
        /// </summary>
        private readonly DBDigitalIO dbIO = new DBDigitalIO();

        public IOConfig(Guid deviceId, Func<Task<DeviceHandler>> handler, ConnectionData connectionData) : base(deviceId, handler, connectionData)
        {
            this.notificationPublisher = new NotificationPublisher();
        }

        /// <summary>
        /// Merges stored inputs with the device's list. Example: stored tokens A and B, device
        /// reports A and C: A takes the device's idle state, B is logged and kept with its stored
        /// values, C is saved by FindNewIOs and appended, so the result is A, B, C.
        /// </summary>
        public async Task<DigitalInput[]> GetDigitalInputs()
        {
            var existsInputs = dbIO.GetDigitalInputs(deviceId.ToString());
            var allOutPuts = new List<DigitalInput>();

            if (existsInputs != null && existsInputs.Any())
            {
                allOutPuts.AddRange(existsInputs);
            }

            DigitalInput[] deviceIOs = null;
            try
            {
                // GetDeviceProvider is itself asynchronous, so the provider is awaited before its
                // call is awaited.
                deviceIOs = await (await GetDeviceProvider()).GetDigitalInputsAsync();
                // A null reply or an exception from the device yields an empty array, even when
                // the database holds inputs.
                if (deviceIOs == null)
                {
                    return new DigitalInput[0];
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, string.Format("IOConfig - GetDigitalInputs, Error to get digital inputs from device {0} ex:{1}", endPoint, ex.Message));
                return new DigitalInput[0];
            }

            // Updates the stored objects in place, so the returned elements carry the device's
            // current idle state.
            foreach (var inputs in allOutPuts)
            {
                var devIO = deviceIOs.FirstOrDefault(x => x.Token == inputs.Token);
                if (devIO == null)
                {
                    log.Write(LogLevel.ERROR, string.Format("IOConfig - GetDigitalInputs, Error digital inputs dont exist in device {0} relayId:{1}", endPoint, inputs.Id));
                    continue;
                }

                inputs.IdleState = devIO.IdleState;
            }

            // The list passed in still contains unmatched stored inputs, so none of them is saved
            // a second time.
            var newInputs = await FindNewIOs(allOutPuts, deviceIOs, SourceType.DigitalInput);
            // The device returned DigitalInput objects, so each stored new item casts back to
            // DigitalInput.
            var newDigitalInputs = newInputs?.Select(x => (DigitalInput)x);
            if (newDigitalInputs != null)
            {
                allOutPuts.AddRange(newDigitalInputs);
            }

            return allOutPuts.ToArray();
        }

        /// <summary>
        /// Reads the database only, without contacting the device; returns null when there is no
        /// stored list.
        /// </summary>
        public DigitalIO[] GetDigitalInputsWithoutState()
        {
            var existsInputs = dbIO.GetDigitalIOs(deviceId.ToString());
            if (existsInputs == null)
            {
                return null;
            }

            return existsInputs.Where(x => x.Type == DigitalIOType.DigitalInput).ToArray();
        }

        /// <summary>
        /// Stored relays only; Settings are not fetched from the device here.
        /// </summary>
        public Relay[] GetRelayOutputsWithoutSettings()
        {
            return dbIO.GetRelaysOuts(deviceId.ToString());
        }

        /// <summary>
        /// Same merge as GetDigitalInputs, but copies each relay's Settings from the device and
        /// returns an empty array when the device call fails or returns null.
        /// </summary>
        public async Task<Relay[]> GetRelayOutputs()
        {
            var existsOuts = dbIO.GetRelaysOuts(deviceId.ToString());

            var allOutPuts = new List<Relay>();

            if (existsOuts != null && existsOuts.Any())
            {
                allOutPuts.AddRange(existsOuts);
            }

            Relay[] deviceRelays = null;
            try
            {
                deviceRelays = await (await GetDeviceProvider()).GetRelayOutputsAsync();
                if (deviceRelays == null)
                {
                    return new Relay[0];
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "IOConfig - GetRelayOutputs, Error to get relays from device, deviceId:{0} ex:{1}", deviceId, ex.Message);
                return new Relay[0];
            }

            foreach (var output in allOutPuts)
            {
                var devRelay = deviceRelays.FirstOrDefault(x => x.Token == output.Token);
                if (devRelay == null)
                {
                    log.Write(LogLevel.ERROR, "IOConfig - GetRelayOutputs, Error relay dont exist in device, deviceId:{0} relayId:{1}", deviceId, output.Id);
                    continue;
                }

                output.Settings = devRelay.Settings;
            }

            var newRealys = await FindNewIOs(allOutPuts, deviceRelays, SourceType.RelayOutput);
            var newRelayIO = newRealys?.Select(x => (Relay)x);
            if (newRelayIO != null)
            {
                allOutPuts.AddRange(newRelayIO);
            }

            return allOutPuts.ToArray();
        }

        /// <summary>
        /// An item counts as new when no element of allIos has its token. The device's own object
        /// is then given this device's id and the id returned by SetDigitalIO, and it is returned
        /// as is. A null device list returns an empty array without saving anything.
        /// </summary>
        private async Task<DigitalIO[]> FindNewIOs(IEnumerable<DigitalIO> allIos, DigitalIO[] deviceIo, SourceType source)
        {
            var changeDevice = false;
            var newIos = new List<DigitalIO>();

            if (deviceIo == null)
            {
                return newIos.ToArray();
            }

            foreach (var devRealy in deviceIo)
            {
                if (allIos.Any(x => x.Token == devRealy.Token))
                {
                    continue;
                }

                log.Write(LogLevel.ERROR, "IOConfig - GetRelayOutputs, New relay was found, deviceId:{0} relay token:{1}", deviceId, devRealy.Token);

                devRealy.DeviceId = deviceId;
                devRealy.Id = dbIO.SetDigitalIO(devRealy);
                changeDevice = true;

                newIos.Add(devRealy);
            }

            // Notifications are sent once after the loop, not per item: first the device-change
            // notice, then the new-source announcement with every new item.
            if (changeDevice)
            {
                notificationPublisher.NotifyDeviceChange(deviceId);
                await NotifyNewSources(newIos.ToArray(), source);
            }

            return newIos.ToArray();
        }

        /// <summary>
        /// Resolves configId to a stored record with GetConfig and sends its token with the
        /// settings. A missing record raises ArgumentException; it and any provider failure are
        /// logged and rethrown to the caller.
        /// </summary>
        public async Task SetRelayOutputSettingsAsync(Guid configId, IOSettings settings)
        {
            log.Write(LogLevel.DEBUG, "ConfigurationMgrEngine - SetRelayOutputSettings configId={0}", configId);

            var dbIo = new DBDigitalIO();
            var io = dbIo.GetConfig(configId);

            try
            {
                if (io == null)
                {
                    throw new ArgumentException(string.Format("ConfigurationMgrEngine - SetRelayOutputSettings configId={0} Failed, cannot find ID", configId));
                }

                var provider = await GetDeviceProvider();
                await provider.SetRelayOutputSettingsAsync(io.Token, settings);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "IOConfig - SetRelayOutputSettingsAsync, Error set relay state fail deviceId:{0} ex:{1}", deviceId, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Resolves configId with GetDigitalIO and sends the new state for that token. A missing
        /// record raises ConfigurationException; all failures are logged and rethrown.
        /// </summary>
        public async Task SetRelayOutputStateAsync(Guid configId, DigitalIOState digitalIOState)
        {
            var dbIo = new DBDigitalIO();
            var config = dbIo.GetDigitalIO(configId);

            try
            {
                if (config == null)
                {
                    throw new ConfigurationException("SetRelayOutputStateAsync, Cannot find config:" + configId);
                }

                var provider = await GetDeviceProvider();
                await provider.SetRelayOutputStateAsync(config.Token, digitalIOState);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "IOConfig - SetRelayOutputStateAsync, Error set relay state fail deviceId:{0} ex:{1}", deviceId, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Any exception, including the one raised when no relay is stored under relayId and its
        /// Token is read, is logged as a warning and the method returns null instead of throwing.
        /// </summary>
        public async Task<RelayOutputOptions[]> GetRelayOutputOptions(Guid relayId)
        {
            RelayOutputOptions[] options = null;

            try
            {
                var io = dbIO.GetRelayOut(relayId);

                options = await (await GetDeviceProvider()).GetRelayOutputOptionsAsync(io.Token);
                if (options != null && options.Any())
                {
                    // Stamps each option with the database relay id so callers can tie it back to
                    // the stored relay rather than to the device token.
                    options.ForEach(x => x.RelayId = relayId);
                }
            }
            catch (Exception ex)
            {
                log.Warn(string.Format("IOConfig - GetRelayOutputOptions, Error deviceId:{0} relayId:{1} ex:{2}", deviceId, relayId, ex.Message));
            }

            return options;
        }

        /// <summary>
        /// A missing record raises a ResourceNotFound fault. When the device record lacks the
        /// idle-state flag (set by SyncDigitalInputs), empty options are returned without
        /// contacting the device.
        /// </summary>
        public async Task<DigitalInputOptions> GetDigitalInputConfigurationOptions(Guid digitalInputId)
        {
            var io = this.dbIO.GetDigitalIO(digitalInputId);
            if (io == null)
            {
                throw new OperationFaultException(string.Format("IOConfig - GetDigitalInputConfigurationOptions, Error digital intput {0} not exist.", digitalInputId), ErrorCodes.ResourceNotFound);
            }

            var dbDevice = new DBDevice();
            var dev = dbDevice.GetDevice(deviceId);
            if (!dev.Properties.HasFlag(DeviceProperties.DigitalInputIdleStateSupported))
            {
                return new DigitalInputOptions();
            }

            return await (await GetDeviceProvider()).GetDigitalInputConfigurationOptions(io.Token);
        }

        /// <summary>
        /// The relay list is discarded; the call is made so that new relays are stored and
        /// announced.
        /// </summary>
        public async override Task SyncDevice()
        {
            // get all outputs realays from device
            await GetRelayOutputs();
            // get all digital inputs from device
            await SyncDigitalInputs();
        }

        /// <summary>
        /// Saves device inputs whose token is not stored, then, if the device is not yet marked as
        /// supporting idle states, asks the device and sets the flag when it offers any idle state.
        /// One device-change notice follows if either step changed something. Every exception is
        /// logged and not rethrown.
        /// </summary>
        private async Task SyncDigitalInputs()
        {
            try
            {
                var devInputs = await (await GetDeviceProvider()).GetDigitalInputsAsync();
                // An empty or missing device list returns here, so the idle-state check below is
                // also skipped.
                if (devInputs == null || !devInputs.Any())
                {
                    return;
                }

                var inputs = this.GetDigitalInputsWithoutState();
                var newInput = false;
                var newInputes = new List<DigitalIO>();
                foreach (var devInput in devInputs)
                {
                    if (inputs != null && inputs.Any(x => x.Token == devInput.Token))
                    {
                        continue;
                    }

                    log.Write(LogLevel.ERROR, "IOConfig - SyncDigitalInputs, New digital intput was found, deviceId:{0} input token:{1}", deviceId, devInput.Token);

                    devInput.DeviceId = deviceId;
                    devInput.Id = dbIO.SetDigitalIO(devInput);
                    newInput = true;

                    newInputes.Add(devInput);
                }

                // check device idle state support
                bool deviceChanged = false;
                DBDevice dbDevice = new DBDevice();
                var dev = dbDevice.GetDevice(deviceId);
                if (!dev.Properties.HasFlag(DeviceProperties.DigitalInputIdleStateSupported))
                {
                    // Passes null as the token rather than one stored input's token.
                    var ops = await (await GetDeviceProvider()).GetDigitalInputConfigurationOptions(null);
                    if (ops.IdleState != null && ops.IdleState.Any())
                    {
                        log.Write(LogLevel.INFO, $"IOConfig - SyncDigitalInputs, New configuration, DigitaliInput supports idle state {endPoint}.");

                        // Once set and saved, this flag is never cleared here, so the query above
                        // runs only until support is first found.
                        dev.Properties |= DeviceProperties.DigitalInputIdleStateSupported;
                        dbDevice.SetDevice(dev);

                        deviceChanged = true;
                    }
                }

                // Unlike FindNewIOs, the device-change notice is deferred so one notice covers
                // both new inputs and the flag change.
                if (newInput)
                {
                    await NotifyNewSources(newInputes.ToArray(), SourceType.DigitalInput);
                    
                    deviceChanged = true;
                }

                if (deviceChanged)
                {
                    notificationPublisher.NotifyDeviceChange(deviceId);
                }
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERROR, "IOConfig - SyncDigitalInputs, Error deviceId:{0} ex:{1}", deviceId, ex.Message);
            }
        }

        /// <summary>
        /// Runs the same two steps, in the same order, as SyncDevice.
        /// </summary>
        public async override Task SyncDB()
        {
            // Get relay outputs
            await GetRelayOutputs();
            // Get all digital inputs
            await SyncDigitalInputs();
        }

        /// <summary>
        /// Publishes one removal notification per stored input or relay of this device; no database
        /// record is deleted here.
        /// </summary>
        internal void DeleteAll()
        {
            var ios = new DBDigitalIO().GetDigitalIOs(deviceId.ToString());
            foreach (var io in ios)
            {
                notificationPublisher.NotifyDigitalIORemoved(io);
            }
        }

        /// <summary>
        /// Fills in each input's token from the stored input with the same Id, then sends the whole
        /// array to the device in one call. Example: ids 1 and 9 with only 1 stored: input 1 gets
        /// its token, then id 9 raises a ResourceNotFound fault and nothing is sent.
        /// </summary>
        public async Task SetDigitalInputConfigurations(DigitalInput[] digitalInputs)
        {
            var dbInputs = this.dbIO.GetDigitalInputs(deviceId.ToString());

            foreach (var input in digitalInputs)
            {
                var token = dbInputs.FirstOrDefault(x => x.Id == input.Id)?.Token;
                if (string.IsNullOrEmpty(token))
                {
                    throw new OperationFaultException(string.Format("IOConfig - GetDigitalInputConfigurationOptions, Error digital intput {0} not exist.", input.Id), ErrorCodes.ResourceNotFound);
                }

                input.Token = token;
            }

            await (await GetDeviceProvider()).SetDigitalInputConfigurations(digitalInputs);
        }
    }
}
