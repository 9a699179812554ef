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
        Metadata = 3,
        /// <summary>
        /// Names the RTSP stream code uses: camera video, camera audio and the audio back channel.
        /// </summary>
        VIDEO = InVideo,
        AUDIO = InAudio,
        AUDIO_BACK = OutAudio
    }
}
