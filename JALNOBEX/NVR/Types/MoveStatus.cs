/*
 * Movement state: UNKNOWN is 0, so it is the default value.
 */
namespace JALNOBEX.NVR.Types
{
    public enum MoveStatus
    {
        UNKNOWN,
        IDLE,
        MOVING
    }
}
