namespace JALNOBEX.NVR.Types
{
    public class PTZPresetTourStatus
    {
        // Indicates the PTZ preset tour state. Can be either “idle” in it's idle state, “touring” in the preset tour is active or “paused” if the preset tour has been paused.
        public PTZPresetTourState State { get; set; }
        // A reference to the PTZ preset tour spots that describes the preset tour spot currently being approached. If the preset tour is not touring any preset tour spot, this element will not appear in the message.
        public PTZPresetTourSpot CurrentTourSpot { get; set; }
    }
}
