/*
 * Declares callbacks for the start and end of recording events.
 */
namespace JALNOBEX.Recording.Manager
{
    public interface IRecordingEventRecipient
    {
        void onStartEvent();
        void onEndEvent();
    }
}
