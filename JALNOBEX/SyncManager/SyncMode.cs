/*
 * Chooses whether syncs run only on entering Operetional or on every Operetional event.
 */
namespace JALNOBEX.SyncManager
{
    public enum SyncMode
    {
        Single,
        Continuous
    }
}
