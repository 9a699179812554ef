/*
 * Enums for channel capability flags, for image reverse and flip modes, and for digital I/O type,
 * mode and idle state.
 */
using System;
using JALNOBEX.Common.Converters.Json;

namespace JALNOBEX.NVR.Types
{
    [Flags]
    [FlagsArray]
    public enum eCapabilities : long
    {
        InStream = 1,
        OutStream = 2,
        Events = 4,
        Device = 8,
        PTZ = 16,
        Serial = 32
    }

    public enum ReverseMode : long
    {
        OFF = 0,
        ON,
        AUTO,
        Extended
    }


    public enum EFlipMode : long
    {
        OFF = 0,
        ON,
        Extended
    }

    public enum DigitalIOType
    {
        DigitalInput,
        Relay
    }

    public enum DigitalIOMode
    {
        /// <summary>
        /// Monostable is 0, so a default DigitalIOMode value is Monostable, not the first member
        /// listed.
        /// </summary>
        Bistable = 1,
        Monostable = 0
    }

    public enum IOIdleState
    {
        None = 0,
        Closed = 1,
        Open = 2
    }
}
