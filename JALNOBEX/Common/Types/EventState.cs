/*
 * Event states in which every named value after None is a separate bit, from 1 up to 16777216,
 * though the enum has no Flags attribute. None carries both ignore attributes.
 */
namespace JALNOBEX.Common.Types
{
    using JALNOBEX.WebApi.Converters;


    public enum EventState
    {
        [RequestIgnore, ResponseIgnore]
        None = 0,
        Off = 1,
        On = 2,
        /// <summary>
        /// Offline, Online, Syncing and Ready share their numbers with the same names in
        /// DeviceStates.
        /// </summary>
        Offline = 4,
        Online = 8,
        Syncing = 32,
        Ready = 64,
        Active = 128,
        Inactive = 256,
        Started = 512,
        Stopped = 1024,
        Done = 2048,
        Other = 4096,
        Triggered = 8192,
        Cleared = 16384,
        Going = 32768,
        Fault = 65536,
        Clear = 131072,
        Set = 262144,
        Change = 524288,
        Enabled = 1048576,
        Disabled = 2097152,
        Connected = 4194304,
        Disconnected = 8388608,
        End = 16777216
    }
}
