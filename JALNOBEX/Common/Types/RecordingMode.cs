namespace JALNOBEX.Common.Types
{
    using JALNOBEX.WebApi.Converters;


    /// <summary>
    /// None is hidden from the API.
    /// </summary>
    public enum RecordingMode : long
    {
        [ResponseIgnore, RequestIgnore]
        None = 0,
        Continues = 1,
        Event = 2,
        Boost = 3,
        /// <summary>
        /// Modes the recording task knows that no recording settings select yet.
        /// </summary>
        PreAlarmSaving = 4,
        EventSaving = 5
    }
}
