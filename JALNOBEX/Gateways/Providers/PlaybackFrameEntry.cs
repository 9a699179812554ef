namespace JALNOBEX.Gateways.Providers
{
    /// <summary>
    /// Points at one recorded frame that IPlaybackProvider.ReadFrame reads back.
    /// </summary>
    public class PlaybackFrameEntry
    {
    }
}
