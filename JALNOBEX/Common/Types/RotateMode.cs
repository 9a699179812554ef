/*
 * Long-backed rotation setting: OFF is 0, ON is 1 and AUTO is 2.
 */
namespace JALNOBEX.Common.Types
{
    public enum RotateMode : long
    {
        OFF = 0,
        ON = 1,
        AUTO = 2
    }
}
