/*
 * Direction, operation and state of a PTZ preset tour, each starting at 0.
 */
namespace JALNOBEX.NVR.Types
{
    public enum PTZPresetTourDirection : long
    {
        Forward = 0,
        Backward
    }

    public enum PTZPresetTourOperation : long
    {
        Stop = 0,
        Start,
        Pause
    }

    public enum PTZPresetTourState : long
    {
        Idle = 0,
        Touring,
        Paused
    }
}
