/*
 * Search progress states in order: Idle, Queued, Searching, Completed.
 */
namespace JALNOBEX.Common.Types
{
    public enum SearchState
    {
        Idle,
        Queued,
        Searching,
        Completed
    }
}
