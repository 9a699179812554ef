namespace JALNOBEX.Provider.MultipartStream
{
    /// <summary>
    /// JPEG markers the MJPEG parser reads: start of image, application data, quantization and
    /// Huffman tables, frame and scan starts, restart interval and comment.
    /// </summary>
    public enum MarkerType
    {
        None,
        SOI,
        APP,
        APP1,
        APP2,
        DQT,
        SOF0,
        SOF2,
        DHT,
        SOS,
        DRI,
        COM
    }
}
