/*
 * Connection states that StateMonitor receives and maps to device state.
 */
namespace JALNOBEX.SyncManager
{
    public enum MonitorState
    {
        Offline,
        Online,
        Operetional,
    }
}
