/*
 * Long-backed resolution names; Unknown is 0, followed by CIF, VGA and D1.
 */
namespace JALNOBEX.Common.Types
{
    public enum VideoResolutionType : long
    {
        Unknown = 0,
        CIF = 1,
        VGA = 2,
        D1 = 3
    }
}
