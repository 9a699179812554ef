/*
 * Drives a pan-tilt head over a serial link by building 8-byte frames: 0xA0, the slot address, two
 * command bytes, two data bytes, 0xAF, and an XOR checksum. Initialize(int, ISerialProvider) must
 * run before any command, because every frame goes out through serialProvider.Transmit with this
 * instance as sender. Presets are numeric slots, and the home position is slot 1. Most operations
 * that build no frame throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class PELCOP_PTZProvider : IPTZProvider
    {
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }

        public static Guid Id
        {
            get { return new Guid("A5130FEC-A75F-4AC8-BE24-016A267D6C10"); }
        }

        public static string Name
        {
            get { return "PELCO-P"; }
        }

        private ISerialProvider serialProvider { get; set; }
        private ILogger _log = new NullLog();
        /// <summary>
        /// The address is sent as byte 1 of every frame, and the byte cast keeps only its low 8
        /// bits.
        /// </summary>
        private int PtzSlotAddress;
        /// <summary>
        /// The pan and tilt maxima of 0x3F (63) scale Move's speeds from 0–1 up to 0–63.
        /// </summary>
        private PtzMoveOptions moveOptions = new PtzMoveOptions()
        {
            PtzContinuesMoveOptions = new PtzContinuesMoveOptions()
            {
                PanLimit = new Range<float>(0, 0x3F),
                TiltLimit = new Range<float>(0, 0x3F),
                ZoomLimit  = new Range<float>(0, 0x3F)
            }
        };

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
        /// Starting at 0x0F equals 0xA0 ^ 0xAF, so XOR-ing bytes 1–5 into it yields the XOR of
        /// bytes 0–6. For example, Stop at address 1 gives 0x0F ^ 0x01 = 0x0E.
        /// </summary>
        private void AddCheckSumAndTransmit(byte[] buff)
        {
            buff[7] = 0x0F; // constant
            for (int i = 1; i < 6; i++)
            {
                buff[7] ^= buff[i];
            }
            serialProvider.Transmit(this, buff);
        }

        #region IPTZPrvider Imp

        /// <summary>
        /// Byte 3 collects the direction flags. Every flag value is below 0x100, so the
        /// right-shifted parts leave byte 2 at 0.
        /// </summary>
        public Task Move(PtzContinuesCommand command, string profileToken = null)
        {
            byte[] buff = new byte[8];
            buff[0] = 0xA0; // const
            buff[1] = (byte) PtzSlotAddress; // PTZ Address
            buff[2] = buff[3] = 0; // BIT1 BIT0
            // Both pan and tilt flags are set whenever PanTilt is given. A positive X picks 0x02
            // and a zero or negative X picks 0x04; likewise Y picks 0x08 or 0x10.
            if (command.Speed.PanTilt != null)
            {
                var panVal = command.Speed.PanTilt.X > 0 ? 0x0002 : 0x0004;
                buff[2] |= (byte) (panVal >> 8);
                buff[3] |= (byte) (panVal);
            }

            if (command.Speed.PanTilt != null)
            {
                var tiltVal = command.Speed.PanTilt.Y > 0 ? 0x0008 : 0x0010;
                buff[2] |= (byte) (tiltVal >> 8);
                buff[3] |= (byte) (tiltVal);
            }

            // Zoom adds 0x20 for a positive X and 0x40 otherwise, and no zoom speed byte is sent.
            if (command.Speed.Zoom != null)
            {
                var zoomVal = command.Speed.Zoom.X > 0 ? 0x0020 : 0x0040;
                buff[2] |= (byte) (zoomVal >> 8);
                buff[3] |= (byte) zoomVal;
            }

            // Speeds are |value| × 63, truncated. For example, PanTilt (0.5, -0.25) at address 1
            // gives byte 3 = 0x12, bytes 4–5 = 31 and 15, and a checksum of 0x0C.
            buff[4] = (byte) (Math.Abs(command.Speed.PanTilt == null ? 0 : command.Speed.PanTilt.X) * moveOptions.PtzContinuesMoveOptions.PanLimit.Maximum); // PAN
            buff[5] = (byte) (Math.Abs(command.Speed.PanTilt == null ? 0 : command.Speed.PanTilt.Y) * moveOptions.PtzContinuesMoveOptions.TiltLimit.Maximum); // TILT
            buff[6] = 0xAF; // const

            AddCheckSumAndTransmit(buff);
            return Task.FromResult(true);
        }

        /// <summary>
        /// All command and speed bytes are zero.
        /// </summary>
        public Task Stop(string profileToken = null)
        {
            byte[] buff = new byte[8];
            buff[0] = 0xA0; // const
            buff[1] = (byte) PtzSlotAddress; // PTZ Address
            buff[2] = buff[3] = 0; // BIT1 BIT0
            buff[4] = 0; // PAN
            buff[5] = 0; // TILT
            buff[6] = 0xAF; // const
            AddCheckSumAndTransmit(buff);
            return Task.FromResult(true);
        }

        public Task AbsoluteMove(PtzAbsoluteCommand command, string profileToken = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// data needs at least three chars, which fill bytes 3–5 with the low 8 bits of each. Fewer
        /// chars throw IndexOutOfRangeException.
        /// </summary>
        public Task SendAuxiliaryCommand(char[] data, string profileToken = null)
        {
            byte[] buff = new byte[8];
            buff[0] = 0xA0; // const
            buff[1] = (byte) PtzSlotAddress; // PTZ Address
            buff[2] = 0;
            buff[3] = (byte) data[0];
            buff[4] = (byte) data[1];
            buff[5] = (byte) data[2];
            buff[6] = 0xAF; // const
            AddCheckSumAndTransmit(buff);
            return Task.FromResult(true);
        }


        /// <summary>
        /// Uses command 0x03 with the slot number in byte 5. Slots above 255 keep only their low 8
        /// bits, so 258 is sent as 2.
        /// </summary>
        internal void SetPreset(int PresetNum, string profileToken = null)
        {
            byte[] buff = new byte[8];
            buff[0] = 0xA0; // const
            buff[1] = (byte) PtzSlotAddress; // PTZ Address
            buff[2] = 0; // BIT1 BIT0
            buff[3] = 0x03;
            buff[4] = 0; // PAN
            buff[5] = (byte) PresetNum;
            buff[6] = 0xAF; // const
            AddCheckSumAndTransmit(buff);
        }

        /// <summary>
        /// Builds the same frame as SetPreset, but with command 0x07.
        /// </summary>
        internal Task GotoPreset(int PresetNum, string profileToken = null)
        {
            byte[] buff = new byte[8];
            buff[0] = 0xA0; // const
            buff[1] = (byte) PtzSlotAddress; // PTZ Address
            buff[2] = 0; // BIT1 BIT0
            buff[3] = 0x07;
            buff[4] = 0; // PAN
            buff[5] = (byte) PresetNum;
            buff[6] = 0xAF; // const
            AddCheckSumAndTransmit(buff);
            return Task.FromResult(true);
        }

        /// <summary>
        /// The token must be a decimal slot number, because int.Parse throws FormatException
        /// otherwise.
        /// </summary>
        public Task GotoPreset(string PresetToken, string profileToken = null)
        {
            return GotoPreset(int.Parse(PresetToken), null);
        }

        public Task<string> SetPreset(string PresetName, string PresetToken, string profileToken = null)
        {
            // Stores into the slot that a numeric token names, else into slot 2, and returns that
            // slot; the name is ignored.
            int UniqueNum;
            if (!int.TryParse(PresetToken, out UniqueNum))
                UniqueNum = 2;
            SetPreset(UniqueNum, null);
            return Task.FromResult(UniqueNum.ToString());
        }

        /// <summary>
        /// Home is preset slot 1, the same slot SetHomePosition stores into.
        /// </summary>
        public Task GotoHomePosition(string profileToken = null)
        {
            GotoPreset(1, null);
            return Task.FromResult(true);
        }

        public Task SetHomePosition(string profileToken = null)
        {
            SetPreset(1, null);
            return Task.FromResult(true);
        }

        /// <summary>
        /// The 0–1 ranges match Move's scaling, where 1 maps to speed 63.
        /// </summary>
        public Task<PTZConfigurationOptions> GetPTZOptions()
        {
            return Task.FromResult(new PTZConfigurationOptions()
            {
                Spaces = new PTZSpaces()
                {
                    ContinuousPanTiltSpace = new Space2DDescription()
                    {
                        XRange = new FloatRange()
                        {
                            Max = 1,
                            Min = 0
                        },
                        YRange = new FloatRange()
                        {
                            Max = 1,
                            Min = 0
                        }
                    },
                    ContinuousZoomSpace = new Space1DDescription()
                    {
                        XRange = new FloatRange()
                        {
                            Max = 1,
                            Min = 0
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
        /// Nothing is sent, and the call reports success.
        /// </summary>
        public Task RemovePreset(string PresetToken, string profileToken = null)
        {
            return Task.FromResult(true);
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

        public Task OperatePresetTour(string profileToken, string presetTourToken,
            PTZPresetTourOperation pTZPresetTourOperation)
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


        public string serialToken { get; set; }

        public Task RelativeMove(PtzRelativeCommand command, string profileToken)
        {
            throw new NotSupportedException();
        }

        public Task<PTZPresetTourOptions> GetPresetTourOptions(string profileToken, string presetTourToken)
        {
            throw new NotSupportedException();
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
