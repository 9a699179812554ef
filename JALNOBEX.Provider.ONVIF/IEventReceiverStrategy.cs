namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Common type of the event receiver strategies, pull-based and push-based.
    /// </summary>
    public interface IEventReceiverStrategy
    {
    }
}
