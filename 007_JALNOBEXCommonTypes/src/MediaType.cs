namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Unknown is -1, so the default value 0 is InVideo, not Unknown.
    /// </summary>
    public enum MediaType
    {
        Unknown = -1,
        InVideo = 0,
        InAudio = 1,
        OutAudio = 2,
        Metadata = 3
    }
}
