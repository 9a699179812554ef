namespace JALNOBEX.NVR.Types
{
    // https://tools.ietf.org/html/rfc3339
    public class PTZPresetTourStartingCondition
    {
        // A signed integer that indicates how many times the preset tour should run. If absent the preset tour will run until an application explicitly stops the preset tour. If the Direction field is set to Backward the first run begins at the last preset tour spot and the last run ends with the first preset tour spot.
        public int? RecurringTime { get; set; }
        // A string value indicating how long it takes for the preset tour to complete, all the runs included. If absent the preset tour will run until an application explicitly stops the preset tour.
        public string RecurringDuration { get; set; }
        // The direction in which the preset tour will run. If it is set to Forward the preset tour run starts at the StartingPreset and runs down the list of PresetTourSpots. If it is set to Backward the preset tour run starts from the last PresetTourSpot and runs up the list, ending with the StartingPreset.
        public PTZPresetTourDirection? Direction { get; set; }
    }
}
