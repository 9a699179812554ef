/*
 * Focus commands: Move has the value 0 and Stop has 1.
 */
namespace JALNOBEX.NVR.Types
{
    public enum FocusCommanType
    {
        Move,
        Stop,
    }
}
