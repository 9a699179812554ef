/*
 * Maps the gateway's PTZ interface onto ONVIF PTZ service calls made through a DeviceWCFClient.
 * Initialize(IConnectionChannel, ConnectionData) must run first, because it stores the client that
 * every later call uses. Each operation goes through WcfClient.PtzDispatchAsync with a label
 * describing it. Query methods assign the ONVIF response to a local inside the dispatched lambda,
 * then convert it to the NVR common types after the await. Conversions from common to ONVIF types
 * go the other way before dispatch. Serial-slot initialization is not supported.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Extensions.Onvif;
using JALNOBEX.Onvif.Contract;
using JALNOBEX.Onvif.Contract.PTZ;
using JALNOBEX.Onvif.Contract.Types;
using MoveStatus = JALNOBEX.NVR.Types.MoveStatus;
using PTZPreset = JALNOBEX.NVR.Types.PTZPreset;
using PTZPresetTourOperation = JALNOBEX.NVR.Types.PTZPresetTourOperation;
using PTZPresetTourOptions = JALNOBEX.NVR.Types.PTZPresetTourOptions;
using PTZStatus = JALNOBEX.NVR.Types.PTZStatus;
using PresetTour = JALNOBEX.NVR.Types.PresetTour;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF
{
    public class ONVIF_PTZProvider : IPTZProvider
    {
        /// <summary>
        /// Unlike the serial providers, the logger here has a public getter. It defaults to NullLog
        /// so Initialize can log before a logger is assigned.
        /// </summary>
        public ILogger log { get; set; } = new NullLog();
        private string nodeToken;
        private ConnectionData connectionData;
        /// <summary>
        /// Stays null until Initialize assigns it, so every PTZ call depends on Initialize having
        /// run.
        /// </summary>
        private DeviceWCFClient WcfClient;

        /// <summary>
        /// This is the shared ONVIF identifier. The factory does not compare against it, because
        /// ONVIF is its fallback for any Id.
        /// </summary>
        public static Guid Id { get { return ProviderIdentifier.Onvif; } }
        public static string Name { get { return "ONVIF"; } }
        public string serialToken { get; set; }

        public void Initialize(IConnectionChannel connectionChannel, ConnectionData connectionData)
        {
            log.Write(LogLevel.Trace, "ONVIF_PTZProvider Initialization...");
            this.connectionData = connectionData;
            // This is a direct cast, so a channel of any other type fails here with
            // InvalidCastException instead of on the first PTZ call.
            WcfClient = (DeviceWCFClient)connectionChannel;

            log.Write(LogLevel.Trace, "ONVIF_PTZProvider on device {0} is ready", connectionData.EndPoint);
        }

        public void Initialize(int PtzSlotAddress, ISerialProvider serialProvider)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Tries a continuous move with the command's timeout first. If the device faults with
        /// subcode TimeoutNotSupported, it repeats the move with a null timeout. Any other fault is
        /// rethrown unchanged. A successful first attempt returns before the retry.
        /// </summary>
        public async Task Move(PtzContinuesCommand command, string profileToken = null)
        {
            // The speed vector is expressed in the generic velocity pan-tilt space.
            var speed = ((PtzBaseCommand)command).ToSpeed("http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace");
            try
            {
                await WcfClient.PtzDispatchAsync(async client =>
                    await client.ContinuousMove(new ContinuousMoveRequest(profileToken, speed, command.TimeOut)), "Move PTZ");
                return;
            }
            catch (OperationFaultException operationFault)
            {
                // This is an exact, case-sensitive match on the fault subcode. A differently cased
                // subcode is rethrown rather than retried.
                if (!string.Equals(operationFault.SubCode, "TimeoutNotSupported"))
                    throw;
            }
            // The retry uses the same profile and speed and omits only the timeout.
            await WcfClient.PtzDispatchAsync(async client =>
                await client.ContinuousMove(new ContinuousMoveRequest(profileToken, speed, null)), "Move PTZ no timeout");
        }

        /// <summary>
        /// Both the speed and the target position are converted with the same space URI before
        /// dispatch.
        /// </summary>
        public Task AbsoluteMove(PtzAbsoluteCommand command, string profileToken = null)
        {
            var speed = ((PtzBaseCommand)command).ToSpeed("http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace");
            var position = command.Position._ToOnvif("http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace");

            return WcfClient.PtzDispatchAsync(async client =>
                    await client.AbsoluteMove(profileToken, position, speed), "AbsoluteMove");
        }

        /// <summary>
        /// Converts the command's Distance, not a position, so the device moves by an offset from
        /// where it currently is.
        /// </summary>
        public Task RelativeMove(PtzRelativeCommand command, string profileToken)
        {
            var speed = ((PtzBaseCommand)command).ToSpeed("http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace");
            var position = command.Distance._ToOnvif("http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace");

            return WcfClient.PtzDispatchAsync(async client =>
                    await client.RelativeMove(profileToken, position, speed), "RelativeMove");
        }

        /// <summary>
        /// Returns the ONVIF options converted to the common type. The conversion runs on whatever
        /// value the lambda assigned, which is still null if no response was stored.
        /// </summary>
        public async Task<PTZPresetTourOptions> GetPresetTourOptions(string profileToken, string presetTourToken)
        {
            Onvif.Contract.Types.PTZPresetTourOptions options = null;
            await WcfClient.PtzDispatchAsync(async client =>
                options = await client.GetPresetTourOptions(profileToken, presetTourToken), "GetPresetTourOptions");
            return options.ToCommonType();
        }

        /// <summary>
        /// The character array is sent as a single string. Unlike most methods here, profileToken
        /// has no default value.
        /// </summary>
        public Task SendAuxiliaryCommand(char[] data, string profileToken)
        {
            return WcfClient.PtzDispatchAsync(async dispatcher =>
                await dispatcher.SendAuxiliaryCommand(profileToken, new string(data)), "SendAuxiliaryCommand");

        }

        /// <summary>
        /// Passes null as the speed argument, so no speed is taken from the caller.
        /// </summary>
        public Task GotoPreset(string PresetToken, string profileToken = null)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.GotoPreset(profileToken, PresetToken, null), "GotoPreset");
        }

        public Task GotoHomePosition(string profileToken = null)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.GotoHomePosition(profileToken, null), "GotoHomePosition");
        }

        /// <summary>
        /// When PresetToken is supplied, it is sent along with the name. The method returns the
        /// token from the device's response, or null if no response object was stored.
        /// </summary>
        public async Task<string> SetPreset(string PresetName, string PresetToken, string profileToken = null)
        {
            SetPresetResponse res = null;
            await WcfClient.PtzDispatchAsync(async client =>
                res = await client.SetPreset(new SetPresetRequest(profileToken, PresetName, PresetToken)), "SetPreset");

            return res?.PresetToken;
        }

        public Task SetHomePosition(string profileToken = null)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.SetHomePosition(profileToken), "SetHomePosition");
        }

        /// <summary>
        /// The two true flags ask the device to stop both pan-tilt and zoom.
        /// </summary>
        public Task Stop(string profileToken)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.Stop(profileToken, true, true), "Stop PTZ");
        }

        /// <summary>
        /// Returns null, not an empty array, when there is no response or its Preset list is null.
        /// An empty list gives an empty array. Only each preset's name and token are copied; any
        /// stored position is dropped.
        /// </summary>
        public async Task<PTZPreset[]> GetPTZPresets(string profileToken = null)
        {
            var presetInfo = new System.Collections.Generic.List<PTZPreset>();

            GetPresetsResponse1 presets = null;
            await WcfClient.PtzDispatchAsync(async client =>
                presets = await client.GetPresets(new GetPresetsRequest1(profileToken)), "GetPTZPresets");
            if (presets?.Preset == null)
                return null;

            foreach (var s in presets.Preset)
            {
                presetInfo.Add(new PTZPreset
                {
                    PresetName = s.Name,
                    PresetToken = s.token
                });
            }
            return presetInfo.ToArray();
        }

        public Task RemovePreset(string PresetToken, string profileToken = null)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.RemovePreset(profileToken, PresetToken), "RemovePreset");
        }

        public async Task<PresetTour[]> GetPresetTours(string profileToken)
        {
            GetPresetToursResponse res = null;
            await WcfClient.PtzDispatchAsync(async client =>
                res = await client.GetPresetTours(new GetPresetToursRequest(profileToken)), "GetPresetTours");

            // A null response passes null into ToCommonType, so the result on a missing response
            // depends on that extension.
            return (res?.PresetTour).ToCommonType();
        }

        public async Task<PresetTour> GetPresetTour(string profileToken, string presetTourToken)
        {
            Onvif.Contract.Types.PresetTour onvifTour = null;
            await WcfClient.PtzDispatchAsync(async client =>
                onvifTour = await client.GetPresetTour(profileToken, presetTourToken), "GetPresetTour");

            return onvifTour.ToCommonType();
        }

        /// <summary>
        /// Returns the token the device assigned to the new tour, or null if the lambda never
        /// stored one.
        /// </summary>
        public async Task<string> CreatePresetTour(string profileToken)
        {
            string token = null;
            await WcfClient.PtzDispatchAsync(async client =>
                token = await client.CreatePresetTour(profileToken), "CreatePresetTour");
            return token;
        }

        /// <summary>
        /// The tour is converted before dispatch, and this method is not async. A conversion error
        /// is therefore thrown synchronously and no request is sent.
        /// </summary>
        public Task ModifyPresetTour(string ProfileToken, JALNOBEX.NVR.Types.PresetTour PresetTour)
        {
            Onvif.Contract.Types.PresetTour onvifTour = PresetTour.ToOnvif();
            return WcfClient.PtzDispatchAsync(async client =>
                await client.ModifyPresetTour(ProfileToken, onvifTour), "ModifyPresetTour");
        }

        public Task OperatePresetTour(string profileToken, string presetTourToken, PTZPresetTourOperation operation)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.OperatePresetTour(profileToken, presetTourToken, operation.ToOnvif()), "OperatePresetTour");
        }

        public Task RemovePresetTour(string profileToken, string presetTourToken)
        {
            return WcfClient.PtzDispatchAsync(async client =>
                await client.RemovePresetTour(profileToken, presetTourToken), "RemovePresetTour");
        }

        /// <summary>
        /// Returns null when no status was received. Otherwise it copies the position and error
        /// text and maps the move states.
        /// </summary>
        public async Task<PTZStatus> GetStatus(string profileToken)
        {
            Onvif.Contract.Types.PTZStatus status = null;
            await WcfClient.PtzDispatchAsync(async client =>
                status = await client.GetStatus(profileToken), "GetStatus");
            if (status == null)
                return null;

            // Both PanTiltStatus and ZoomStatus fall back to UNKNOWN when MoveStatus is missing or
            // its PanTiltSpecified flag is false.
            return new PTZStatus
            {
                Position = status.Position.ToCommonType(),
                Error = status.Error,

                PanTiltStatus = status.MoveStatus != null && status.MoveStatus.PanTiltSpecified ? ToCommon(status.MoveStatus.PanTilt) : MoveStatus.UNKNOWN,
                ZoomStatus = status.MoveStatus != null && status.MoveStatus.PanTiltSpecified ? ToCommon(status.MoveStatus.Zoom) : MoveStatus.UNKNOWN
            };
        }

        /// <summary>
        /// Maps the three ONVIF move states one to one. Any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private MoveStatus ToCommon(Onvif.Contract.Types.MoveStatus pTZMoveStatus)
        {
            switch (pTZMoveStatus)
            {
                case Onvif.Contract.Types.MoveStatus.IDLE: return MoveStatus.IDLE;
                case Onvif.Contract.Types.MoveStatus.MOVING: return MoveStatus.MOVING;
                case Onvif.Contract.Types.MoveStatus.UNKNOWN: return MoveStatus.UNKNOWN;
                default: throw new ArgumentOutOfRangeException(nameof(pTZMoveStatus));
            }
        }

        /// <summary>
        /// Leaves the WCF client untouched, so its lifetime stays with whoever supplied the
        /// channel.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
