/*
 * Recording lifecycle states with explicit values from 0 to 5.
 */
namespace JALNOBEX.NVR.Types
{
    public enum RecordingStatus : long
    {
        Initiated = 0,
        Recording = 1,
        Stopped = 2,
        Removing = 3,
        Removed = 4,
        Unknown = 5
    }
}
