/*
 * Result codes for closing, reading and writing files; WriteRes separates full, open and general
 * IO, buffer and busy outcomes.
 */
namespace JALNOBEX.Recording.Common.Files
{


    public enum CloseRes
    {
        Success,
        Busy,
        Failed
    }

    public enum ReadRes
    {
        Success,
        Busy,
        NotFound,
        Failed
    }

    public enum WriteRes
    {
        Success,
        Busy,
        Full,
        OpenIOError,
        IOError,
        Failed,
        WrittenBuffer,
        BufferError
    }
}
