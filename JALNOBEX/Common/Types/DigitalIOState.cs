/*
 * Long-backed digital I/O state; InActive is 0, the default.
 */
namespace JALNOBEX.Common.Types
{
    public enum DigitalIOState : long
    {
        InActive = 0,
        Active = 1
    }
}
