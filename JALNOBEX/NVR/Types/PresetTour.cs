/*
 * A preset tour as the device reports it: name, token, status, auto-start flag, starting condition
 * and spots.
 */
namespace JALNOBEX.NVR.Types
{
    public class PresetTour
    {
        public string Name { get; set; }
        public PTZPresetTourStatus Status { get; set; }
        public bool AutoStart { get; set; }
        public PTZPresetTourStartingCondition StartingCondition { get; set; }
        public PTZPresetTourSpot[] TourSpots { get; set; }
        public string Token { get; set; }
    }
}
