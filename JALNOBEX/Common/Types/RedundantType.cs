/*
 * Redundancy marker: None is 0, the default, and Redundant is 1.
 */
namespace JALNOBEX.Common.Types
{
    public enum RedundantType
    {
        None = 0,
        Redundant = 1
    }
}
