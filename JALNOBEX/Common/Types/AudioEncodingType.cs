namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// The long values are fixed wire values that must not be renumbered.
    /// </summary>
    public enum AudioEncodingType : long
    {
        PCMU = 0L,
        PCMA = 1L,
        G726 = 2L,
        AAC = 3L,
        /// <summary>
        /// Uncompressed linear PCM (RTP L16).
        /// </summary>
        PCM = 4L
    }
}
