/*
 * Describes which services a device reports as supported, with their versions, and numbers every
 * service kind as a long.
 */
namespace JALNOBEX.NVR.Types
{
    public interface ISuportedServices
    {
        bool IsMediaSupported { get; }
        bool IsImagingSupported { get; }
        bool IsPtzSupported { get; }
        bool IsIoSupported { get; }
        bool IsEventsSupported { get; }
        JALNOBEX.Common.Types.ServiceVersion[] Versions { get; }
    }

    /// <summary>
    /// Each value is fixed explicitly from 0 to 13, so stored numbers keep their meaning even if
    /// members are reordered.
    /// </summary>
    public enum ServiceEnum: long
    {
        DeviceService = 0,
        DeviceIOService = 1,
        MediaService = 2,
        Media2Service = 3,
        ImagingService = 4,
        ReceiverService = 5,
        RecordingService = 6,
        ReplayService = 7,
        SearchService = 8,
        EventService = 9,
        PTZService = 10,
        RuleService = 11,
        AnalyticsService = 12,
        ScheduleService = 13
    }
}
