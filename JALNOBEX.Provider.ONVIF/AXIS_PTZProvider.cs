/*
 * Implements the PTZ provider contract without supporting any operation: both Initialize overloads
 * and every PTZ method throw NotSupportedException, and Dispose does nothing. Only the logger and
 * serialToken properties hold state, and no method here reads either of them. Callers that receive
 * this provider must be prepared to catch NotSupportedException from any PTZ call.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class AXIS_PTZProvider : IPTZProvider
    {
        /// <summary>
        /// Starts as a NullLog so the field is never null before a logger is assigned. Setting the
        /// property to null replaces this default.
        /// </summary>
        private ILogger _log = new NullLog();

        /// <summary>
        /// The getter is private, so outside code can assign a logger but cannot read it back.
        /// </summary>
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }
        /// <summary>
        /// The interface requires this property. It is stored here but never read in this class.
        /// </summary>
        public string serialToken { get; set; }

        /// <summary>
        /// Throws instead of storing the channel, so no connection is ever set up for this
        /// provider.
        /// </summary>
        public void Initialize(IConnectionChannel connectionChannel, ConnectionData connectionData)
        {
            throw new NotSupportedException();
        }

        public void Initialize(int PtzSlotAddress, ISerialProvider serialProvider)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These methods are not async, so the exception is thrown at the call site before any Task
        /// exists. A caller that only awaits the returned task still sees it at the call.
        /// </summary>
        public Task<PTZConfigurationOptions> GetPTZOptions()
        {
            throw new NotSupportedException();
        }

        public Task<PTZPreset[]> GetPTZPresets(string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task Move(PtzContinuesCommand command, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task AbsoluteMove(PtzAbsoluteCommand command, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task SendAuxiliaryCommand(char[] data, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task GotoPreset(string PresetToken, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task GotoHomePosition(string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task<string> SetPreset(string PresetName, string PresetToken, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task SetHomePosition(string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task Stop(string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task RemovePreset(string PresetToken, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        public Task<PresetTour[]> GetPresetTours(string profileToken)
        {
            throw new NotSupportedException();
        }

        public Task<string> CreatePresetTour(string profileToken)
        {
            throw new NotSupportedException();
        }

        public Task ModifyPresetTour(string profileToken, PresetTour presetTour)
        {
            throw new NotSupportedException();
        }

        public Task OperatePresetTour(string profileToken, string presetTourToken, PTZPresetTourOperation pTZPresetTourOperation)
        {
            throw new NotSupportedException();
        }

        public Task RemovePresetTour(string profileToken, string presetTourToken)
        {
            throw new NotSupportedException();
        }

        public Task<PresetTour> GetPresetTour(string profileToken, string presetTourToken)
        {
            throw new NotSupportedException();
        }

        public Task<PTZStatus> GetStatus(string profileToken)
        {
            throw new NotSupportedException();
        }

        public Task RelativeMove(PtzRelativeCommand command, string profileToken)
        {
            throw new NotSupportedException();
        }

        public Task<PTZPresetTourOptions> GetPresetTourOptions(string profileToken, string presetTourToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nothing is acquired by this class, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
