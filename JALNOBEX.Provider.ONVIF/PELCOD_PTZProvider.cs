/*
 * Drives a PTZ head over a serial line by building seven-byte Pelco-D frames. Each frame is the
 * sync byte 0xFF, the slot address, two command bytes, two data bytes, and a checksum equal to the
 * sum of bytes 1 to 5 modulo 256. Initialize(int, ISerialProvider) must run first, because it sets
 * the address and the transmitter that every frame uses. Each command passes its frame to
 * serialProvider.Transmit together with this provider instance. Presets are numeric, with preset 1
 * serving as home. Tours, status, and absolute or relative moves are not supported.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class PELCOD_PTZProvider : IPTZProvider
    {
        private ILogger _log = new NullLog();
        /// <summary>
        /// The maximum of 63 is the factor that scales a normalized speed into the frame's speed
        /// bytes. Only the pan and tilt limits are used by Move.
        /// </summary>
        private PtzMoveOptions moveOptions = new PtzMoveOptions
        {
            PtzContinuesMoveOptions = new PtzContinuesMoveOptions
            {
                PanLimit = new Range<float>(0, 63),
                TiltLimit = new Range<float>(0, 63),
                ZoomLimit = new Range<float>(0, 63),
            }
        };
        /// <summary>
        /// Written into byte 1 with a byte cast, so values above 255 wrap; for example, 257 becomes
        /// address 1.
        /// </summary>
        private int PtzSlotAddress;

        private ISerialProvider serialProvider { get; set; }
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }
        public string serialToken { get; set; }

        /// <summary>
        /// This fixed identifier is the one the factory compares against to create this provider.
        /// </summary>
        public static Guid Id { get { return new Guid("50254941-135D-4AE4-A2A8-E099EB20E008"); } }
        public static string Name { get { return "PELCO-D"; } }

        public void Initialize(int PtzSlotAddress, ISerialProvider serialProvider)
        {
            this.serialProvider = serialProvider;
            this.PtzSlotAddress = PtzSlotAddress;
        }

        public void Initialize(IConnectionChannel connectionChannel, ConnectionData connectionData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a move frame from the sign of each speed component. Direction bits go into
        /// command byte 2 (data[3]), and pan and tilt magnitudes become the two data bytes. Zoom
        /// speed only selects a direction bit and does not set a speed byte.
        /// </summary>
        public Task Move(PtzContinuesCommand command, string profileToken = null)
        {
            var data = new byte[7];
            data[0] = 0xff;
            data[1] = (byte)PtzSlotAddress;
            data[2] = 0;
            data[3] = 0;

            if (command.Speed.PanTilt != null)
            {
                // X greater than 0 selects 0x02 (right). Zero or negative selects 0x04 (left), so
                // a zero pan speed still sets the left bit.
                var PanTilt = command.Speed.PanTilt.X > 0 ? 0x02 : 0x04;
                // Every direction value is below 0x100, so shifting right by 8 gives 0. Command
                // byte 1 (data[2]) stays 0, and only data[3] changes.
                data[2] |= (byte)(PanTilt >> 8);
                data[3] |= (byte)PanTilt;
            }
            if (command.Speed.PanTilt != null)
            {
                // The tilt bit is chosen the same way: Y greater than 0 gives 0x08 (up), otherwise
                // 0x10 (down).
                var PanTilt = command.Speed.PanTilt.Y > 0 ? 0x08 : 0x10;
                data[2] |= (byte)(PanTilt >> 8);
                data[3] |= (byte)PanTilt;
            }

            if (command.Speed.Zoom != null)
            {
                // X greater than 0 gives 0x20 (zoom tele), otherwise 0x40 (zoom wide).
                var Zoom = command.Speed.Zoom.X > 0 ? 0x20 : 0x40;
                data[2] |= (byte)(Zoom >> 8);
                data[3] |= (byte)Zoom;
            }
            // The speed byte is the absolute component times 63, truncated by the byte cast. For
            // example, X = 0.5 gives 31.5, which becomes 31. The sign only sets direction, so -0.5
            // also gives 31.
            data[4] = (byte)(Math.Abs(command.Speed.PanTilt == null ? 0 : command.Speed.PanTilt.X) * moveOptions.PtzContinuesMoveOptions.PanLimit.Maximum);
            data[5] = (byte)(Math.Abs(command.Speed.PanTilt == null ? 0 : command.Speed.PanTilt.Y) * moveOptions.PtzContinuesMoveOptions.TiltLimit.Maximum);
            // For example, with address 1, command bytes 0 and 0x02, and speeds 31 and 0, the sum
            // is 1 + 0 + 2 + 31 + 0 = 34, giving a checksum of 0x22.
            data[6] = (byte)((data[1] + data[2] + data[3] + data[4] + data[5]) % 256);


            serialProvider.Transmit(this, data);
            return TaskExtension.VoidTaskResult();
        }

        /// <summary>
        /// Every command and data byte is zero, so the checksum equals the address modulo 256; for
        /// example, address 5 gives 5.
        /// </summary>
        public Task Stop(string profileToken = null)
        {
            var data = new byte[7];
            data[0] = 0xff;
            data[1] = (byte)PtzSlotAddress;
            data[2] = 0;
            data[3] = 0;
            data[4] = 0;
            data[5] = 0;
            data[6] = (byte)((data[1] + data[2] + data[3] + data[4] + data[5]) % 256);


            serialProvider.Transmit(this, data);
            return TaskExtension.VoidTaskResult();
        }

        public Task AbsoluteMove(PtzAbsoluteCommand command, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the first three characters as command byte 2 and the two data bytes, keeping only
        /// each character's low byte. Command byte 1 is always 0. Fewer than three characters
        /// throws IndexOutOfRangeException before anything is sent.
        /// </summary>
        public Task SendAuxiliaryCommand(char[] data, string profileToken = null)
        {
            var buffer = new byte[7];
            buffer[0] = 0xff;
            buffer[1] = (byte)PtzSlotAddress;
            buffer[2] = 0;
            buffer[3] = (byte)data[0];
            buffer[4] = (byte)data[1];
            buffer[5] = (byte)data[2];
            buffer[6] = (byte)((buffer[1] + buffer[2] + buffer[3] + buffer[4] + buffer[5]) % 256);


            serialProvider.Transmit(this, buffer);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Command 0x03 stores the current position as the preset whose number is in the second
        /// data byte. Numbers above 255 wrap when cast to a byte.
        /// </summary>
        internal void SetPreset(int PresetNum)
        {
            var data = new byte[7];
            data[0] = 0xff;
            data[1] = (byte)PtzSlotAddress;
            data[2] = 0;
            data[3] = 0x03;
            data[4] = 0;
            data[5] = (byte)PresetNum;
            data[6] = (byte)((data[1] + data[2] + data[3] + data[4] + data[5]) % 256);

            serialProvider.Transmit(this, data);
        }

        /// <summary>
        /// This frame matches the one SetPreset builds except that it uses command 0x07, which
        /// moves to the stored preset.
        /// </summary>
        internal void GotoPreset(int PresetNum)
        {
            var data = new byte[7];
            data[0] = 0xff;
            data[1] = (byte)PtzSlotAddress;
            data[2] = 0;
            data[3] = 0x07;
            data[4] = 0;
            data[5] = (byte)PresetNum;
            data[6] = (byte)((data[1] + data[2] + data[3] + data[4] + data[5]) % 256);

            serialProvider.Transmit(this, data);
        }

        /// <summary>
        /// int.Parse throws synchronously on a non-numeric or null token, so no frame is sent in
        /// that case.
        /// </summary>
        public Task GotoPreset(string PresetToken, string profileToken = null)
        {
            GotoPreset(int.Parse(PresetToken));
            return TaskExtension.VoidTaskResult();
        }
        /// <summary>
        /// The name is not sent. A token that does not parse falls back to preset 2. The returned
        /// token is the number actually used, so "abc" returns "2".
        /// </summary>
        public Task<string> SetPreset(string PresetName, string PresetToken, string profileToken = null)
        {
            int PresetNum;
            if (!int.TryParse(PresetToken, out PresetNum))
                PresetNum = 0x02;
            SetPreset(PresetNum);

            return Task.FromResult(PresetNum.ToString());
        }

        /// <summary>
        /// Home is simply preset 1, so calling SetPreset with token "1" also overwrites the home
        /// position.
        /// </summary>
        public Task GotoHomePosition(string profileToken = null)
        {
            GotoPreset(0x01);
            return TaskExtension.VoidTaskResult();
        }
        public Task SetHomePosition(string profileToken = null)
        {
            SetPreset(0x01);
            return TaskExtension.VoidTaskResult();
        }

        /// <summary>
        /// The 0 to 1 ranges match Move, which scales each magnitude by 63 and takes direction from
        /// the sign.
        /// </summary>
        public Task<PTZConfigurationOptions> GetPTZOptions()
        {
            return Task.FromResult(new PTZConfigurationOptions
            {
                Spaces = new PTZSpaces
                {
                    ContinuousPanTiltSpace = new Space2DDescription
                    {
                        XRange = new FloatRange
                        {
                            Max = 1.0f,
                            Min = 0.0f
                        },
                        YRange = new FloatRange
                        {
                            Max = 1.0f,
                            Min = 0.0f
                        }
                    },
                    ContinuousZoomSpace = new Space1DDescription
                    {
                        XRange = new FloatRange
                        {
                            Max = 1.0f,
                            Min = 0.0f
                        }
                    }
                }
            });
        }

        public Task<PTZPreset[]> GetPTZPresets(string profileToken = null)
        {
            return null;
        }

        /// <summary>
        /// Sends no frame and completes immediately.
        /// </summary>
        public Task RemovePreset(string PresetToken, string profileToken = null)
        {
            return TaskExtension.VoidTaskResult();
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
        /// The serial provider passed in at Initialize is not disposed here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
