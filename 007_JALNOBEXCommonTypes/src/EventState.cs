namespace JALNOBEX.Common.Types
{
    using JALNOBEX.WebApi.Converters;


    /// <summary>
    /// The values are bit positions shared with DeviceStates. None is hidden from the API.
    /// </summary>
    public enum EventState
    {
        [RequestIgnore, ResponseIgnore]
        None = 0,
        Off = 1,
        On = 2,
        Offline = 4,
        Online = 8,
        Syncing = 32,
        Ready = 64
    }
}
