namespace JALNOBEX.Gateways.Providers
{
    /// <summary>
    /// One recorded track opened by IPlaybackProvider.CreatePlaybackTrack for a source token.
    /// </summary>
    public interface IPlaybackTrack
    {
    }
}
