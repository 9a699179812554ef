/*
 * Names the three kinds of change to a cached item: added, altered or removed.
 */
namespace JALNOBEX.NVR.DAL.Configuration.Caching
{
    public enum ChangeType
    {
        New,
        Change,
        Remove
    }
}
