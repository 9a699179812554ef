/*
 * Codec profile numbers as longs; 5 to 7 are unused, and High is 8.
 */
namespace JALNOBEX.Common.Types
{
    public enum EncodingProfiles : long
    {
        None = 0,
        Baseline = 1,
        Main = 2,
        Main10 = 3,
        Extended = 4,
        High = 8,
        Simple = 9,
        AdvancedSimple = 10,
        Main12 = 11,
        Rext = 12
    }
}
