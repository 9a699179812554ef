namespace JALNOBEX.NVR.Types
{
    public class PTZPresetTourSpot
    {
        /// <summary>
        /// One of the Home, preset-token or position detail classes.
        /// </summary>
        public IPTZPresetTourPresetDetail PresetDetail { get; set; }
        public PTZVector Speed { get; set; }
        //string value indicating the dwell time for the preset
        public string StayTime { get; set; }
    }
}
