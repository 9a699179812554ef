namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// The values start at 100, so the default value 0 matches no codec.
    /// </summary>
    public enum VideoEncodingType
    {
        JPEG = 100,
        MPEG4 = 101,
        H264 = 102,
        H265 = 103,
        /// <summary>
        /// No codec known.
        /// </summary>
        UNDEFINED = 0
    }
}
