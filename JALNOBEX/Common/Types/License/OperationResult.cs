/*
 * License operation outcome; Failure is 0, so a default value reads as Failure.
 */
namespace JALNOBEX.Common.Types.License
{
    public enum OperationResult
    {
        Failure,
        Complete,
        Redundant
    }
}
