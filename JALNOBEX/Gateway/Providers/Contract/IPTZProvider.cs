/*
 * Contract for pan-tilt-zoom control of a camera. The Initialize overload that is called decides
 * the route: either a device connection channel, or a serial provider at a numeric slot address.
 * Callers then issue continuous, absolute or relative moves and stops, manage presets, the home
 * position and preset tours, and query status. Most movement and preset members take an optional
 * profile token that defaults to null, while the tour, status and relative-move members require
 * one.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface IPTZProvider : IDisposable
    {
        ILogger log { set; }

        string serialToken { get; set; }

        void Initialize(IConnectionChannel connectionChannel, ConnectionData connectionData);

        /// <summary>
        /// This serial overload pairs the provider with an ISerialProvider, which moves raw bytes
        /// through Transmit and onReceivedData.
        /// </summary>
        void Initialize(Int32 PtzSlotAddress, ISerialProvider serialProvider);

        Task Move(PtzContinuesCommand command, string profileToken = null);

        Task AbsoluteMove(PtzAbsoluteCommand command, string profileToken = null);

        Task SendAuxiliaryCommand(char[] data, string profileToken = null);

        Task<PTZPreset[]> GetPTZPresets(string profileToken = null);

        Task GotoPreset(string PresetToken, string profileToken = null);

        Task<string> SetPreset(string PresetName, string PresetToken, string profileToken = null);

        Task RemovePreset(string PresetToken, string profileToken = null);

        Task GotoHomePosition(string profileToken = null);

        Task SetHomePosition(string profileToken = null);

        Task Stop(string profileToken = null);

        Task<PresetTour[]> GetPresetTours(string profileToken);

        Task<PresetTour> GetPresetTour(string profileToken, string presetTourToken);

        Task<string> CreatePresetTour(string profileToken);

        Task ModifyPresetTour(string profileToken, PresetTour presetTour);

        Task OperatePresetTour(string profileToken, string presetTourToken, PTZPresetTourOperation pTZPresetTourOperation);

        Task RemovePresetTour(string profileToken, string presetTourToken);

        Task<PTZStatus> GetStatus(string profileToken);

        Task RelativeMove(PtzRelativeCommand command, string profileToken);

        Task<PTZPresetTourOptions> GetPresetTourOptions(string profileToken, string presetTourToken);
    }
}
